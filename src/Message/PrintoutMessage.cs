/*
 * Holds one printout message row: an integer element number, plus a message, a label and three
 * pairs of value and number format, all strings. XmlSerializer writes each of these as an
 * attribute. The Header constants give the column names, and the read-only indexer maps those
 * names to the backing fields, throwing ArgumentException for any other name. The constructor sets
 * the number to 0 and every string to empty, so a new row holds no null text. The class carries
 * the Serializable attribute, with analyzer warning CA1065 switched off only around that
 * attribute.
 */
using System;
using System.Xml.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Message
{
  /// <summary>
  /// Printout Message Data のメッセージ情報を保持するクラスです。
  /// </summary>
  #region Using pragma warning disable CA1065
#pragma warning disable CA1065
  #endregion

  [Serializable]
  #region Using pragma warning restore CA1065
#pragma warning restore CA1065
  #endregion

  public class PrintoutMessage
  {
    /// <summary>
    /// FCS名の見出し
    /// </summary>
    public const string HeaderFCS = "FcsName";

    /// <summary>
    /// エレメントナンバーの見出し
    /// </summary>
    public const string HeaderElementNumber = "ElementNumber";

    /// <summary>
    /// メッセージの見出し
    /// </summary>
    public const string HeaderMessage = "Message";

    /// <summary>
    /// 値1の見出し
    /// </summary>
    public const string HeaderData1 = "Data1";

    /// <summary>
    /// 値2の見出し
    /// </summary>
    public const string HeaderData2 = "Data2";

    /// <summary>
    /// 値3の見出し
    /// </summary>
    public const string HeaderData3 = "Data3";

    /// <summary>
    /// 数値フォーマット1の見出し
    /// </summary>
    public const string HeaderFormat1 = "Format1";

    /// <summary>
    /// 数値フォーマット2の見出し
    /// </summary>
    public const string HeaderFormat2 = "Format2";

    /// <summary>
    /// 数値フォーマット3の見出し
    /// </summary>
    public const string HeaderFormat3 = "Format3";

    /// <summary>
    /// ソート順の見出し
    /// </summary>
    public const string HeaderLabel = "Label";

    #region Fileds

    /// <summary>
    /// Kept as a signed int, while PrintoutMessageData bounds the numbers through a uint
    /// MaximumElementNumber.
    /// </summary>
    private int elementNumber;
    private string message;
    private string data1;
    private string format1;
    private string data2;
    private string format2;
    private string data3;
    private string format3;
    private string label;
    #endregion

    #region Properties

    /// <summary>
    /// エレメント ナンバーを取得または設定します。
    /// </summary>
    [XmlAttribute]
    public int ElementNumber
    {
      // A bare XmlAttribute uses the property name, so this value is written as ElementNumber="…"
      // and each other property here is written under its own name.
      get
      {
        return this.elementNumber;
      }

      set
      {
        this.elementNumber = value;
      }
    }

    /// <summary>
    /// メッセージを取得または設定します。
    /// </summary>
    [XmlAttribute]
    public string Message
    {
      get
      {
        return this.message;
      }

      set
      {
        this.message = value;
      }
    }

    /// <summary>
    /// 値1を取得または設定します。
    /// </summary>
    [XmlAttribute]
    public string Data1
    {
      get
      {
        return this.data1;
      }

      set
      {
        this.data1 = value;
      }
    }

    /// <summary>
    /// 数値フォーマット1を取得または設定します。
    /// </summary>
    [XmlAttribute]
    public string Format1
    {
      get
      {
        return this.format1;
      }

      set
      {
        this.format1 = value;
      }
    }

    /// <summary>
    /// 値2を取得または設定します。
    /// </summary>
    [XmlAttribute]
    public string Data2
    {
      get
      {
        return this.data2;
      }

      set
      {
        this.data2 = value;
      }
    }

    /// <summary>
    /// 数値フォーマット2を取得または設定します。
    /// </summary>
    [XmlAttribute]
    public string Format2
    {
      get
      {
        return this.format2;
      }

      set
      {
        this.format2 = value;
      }
    }

    /// <summary>
    /// 値3を取得または設定します。
    /// </summary>
    [XmlAttribute]
    public string Data3
    {
      get
      {
        return this.data3;
      }

      set
      {
        this.data3 = value;
      }
    }

    /// <summary>
    /// 数値フォーマット3を取得または設定します。
    /// </summary>
    [XmlAttribute]
    public string Format3
    {
      get
      {
        return this.format3;
      }

      set
      {
        this.format3 = value;
      }
    }

    /// <summary>
    /// ソート順を取得または設定します。
    /// </summary>
    [XmlAttribute]
    public string Label
    {
      get
      {
        return this.label;
      }

      set
      {
        this.label = value;
      }
    }

    /// <summary>
    /// 指定したメッセージ要素見出し名の値を取得します。
    /// </summary>
    /// <param name="key">メッセージ要素見出し名</param>
    /// <returns>属性名に対応した値</returns>
    /// <exception cref="ArgumentException"> <paramref name="key"/> が見つからない場合</exception>
    public object this[string key]
    {
      get
      {
        // Keys match exactly and case-sensitively against the Header texts; HeaderFCS ("FcsName")
        // has no case here, so it throws like any unknown key.
        switch (key)
        {
          case HeaderElementNumber:
            // The number comes back boxed as an int, while every other column comes back as a
            // string.
            return this.elementNumber;
          case HeaderMessage:
            return this.message;
          case HeaderData1:
            return this.data1;
          case HeaderFormat1:
            return this.format1;
          case HeaderData2:
            return this.data2;
          case HeaderFormat2:
            return this.format2;
          case HeaderData3:
            return this.data3;
          case HeaderFormat3:
            return this.format3;
          case HeaderLabel:
            return this.label;
          default:
            // The exception is created with neither a message nor a parameter name.
            throw new ArgumentException();
        }
      }
    }
    #endregion

    /// <summary>
    /// 既定の初期化子を利用して、<see cref="PrintoutMessage"/>クラスの新しいインスタンスを初期化します。
    /// </summary>
    public PrintoutMessage()
    {
      // Because every string starts empty, a new row serializes every attribute, and the indexer
      // returns "" rather than null until a property is set to null.
      this.elementNumber = 0;
      this.message = string.Empty;
      this.data1 = string.Empty;
      this.format1 = string.Empty;
      this.data2 = string.Empty;
      this.format2 = string.Empty;
      this.data3 = string.Empty;
      this.format3 = string.Empty;
      this.label = string.Empty;
    }
  }
}
