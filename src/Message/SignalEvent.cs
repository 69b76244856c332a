/*
 * Holds one signal event row: an integer element number and string destination tag name, comment,
 * signal name, parameter 2 and label, each written as an XML attribute. The Header constants name
 * the columns, and the read-only indexer maps them to the backing fields. An unknown name makes
 * the indexer throw ArgumentException. The constructor sets the number to 0 and every string to
 * empty. The class carries the Serializable attribute, with warning CA1065 switched off only
 * around it.
 */
using System;
using System.Xml.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Message
{
  /// <summary>
  /// Signal Event Descriptor File の<see cref="SignalEvent"/> 情報を保持するクラスです。
  /// </summary>
  #region Using pragma warning disable CA1065
#pragma warning disable CA1065
  #endregion

  [Serializable]
  #region Using pragma warning restore CA1065
#pragma warning restore CA1065
  #endregion

  public class SignalEvent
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
    /// タグ名の見出し
    /// </summary>
    public const string HeaderTagName = "DestinationTagName";

    /// <summary>
    /// コメントの見出し
    /// </summary>
    public const string HeaderComment = "Comment";

    /// <summary>
    /// シグナル名の見出し
    /// </summary>
    public const string HeaderSignalName = "SignalName";

    /// <summary>
    /// パラメータ2の見出し
    /// </summary>
    public const string HeaderParameter2 = "Parameter2";

    /// <summary>
    /// ラベルの見出し
    /// </summary>
    public const string HeaderLabel = "Label";

    #region Fileds

    private int elementNumber;
    private string destinationTagName;
    private string comment;
    private string signalName;
    private string parameter2;
    private string label;
    #endregion

    /// <summary>
    /// エレメントナンバーを取得または設定します
    /// </summary>
    [XmlAttribute]
    public int ElementNumber
    {
      // A bare XmlAttribute uses the property name, so the tag name is written as
      // DestinationTagName, the same text as HeaderTagName.
      get { return this.elementNumber; }
      set { this.elementNumber = value; }
    }

    /// <summary>
    /// シグナルを取得または設定します。
    /// </summary>
    [XmlAttribute]
    public string SignalName
    {
      get
      {
        return this.signalName;
      }

      set
      {
        this.signalName = value;
      }
    }

    /// <summary>
    /// タグ名を取得または設定します。
    /// </summary>
    [XmlAttribute]
    public string DestinationTagName
    {
      get
      {
        return this.destinationTagName;
      }

      set
      {
        this.destinationTagName = value;
      }
    }

    /// <summary>
    /// パラメータ2を取得または設定します。
    /// </summary>
    [XmlAttribute]
    public string Parameter2
    {
      get
      {
        return this.parameter2;
      }

      set
      {
        this.parameter2 = value;
      }
    }

    /// <summary>
    /// コメントを取得または設定します。
    /// </summary>
    [XmlAttribute]
    public string Comment
    {
      get
      {
        return this.comment;
      }

      set
      {
        this.comment = value;
      }
    }

    /// <summary>
    /// ラベルを取得または設定します。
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
    /// 指定したイベント要素見出し名の値を取得します。
    /// </summary>
    /// <param name="key">イベント要素見出し名</param>
    /// <returns>属性名に対応した値</returns>
    /// <exception cref="ArgumentException"> <paramref name="key"/> が見つからない場合</exception>
    public object this[string key]
    {
      get
      {
        // Keys match exactly and case-sensitively: "DestinationTagName" returns the tag name,
        // while "FcsName" from HeaderFCS has no case and throws.
        switch (key)
        {
          case HeaderElementNumber:
            // The number comes back boxed as an int, and every other column comes back as a
            // string.
            return this.elementNumber;
          case HeaderComment:
            return this.comment;
          case HeaderTagName:
            return this.destinationTagName;
          case HeaderSignalName:
            return this.signalName;
          case HeaderParameter2:
            return this.parameter2;
          case HeaderLabel:
            return this.label;
          default:
            // The exception is created with neither a message nor a parameter name.
            throw new ArgumentException();
        }
      }
    }

    #region コンストラクタ

    /// <summary>
    /// 既定の初期化子を利用して、<see cref="SignalEvent"/>クラスの新しいインスタンスを初期化します。
    /// </summary>
    public SignalEvent()
    {
      // Because every string starts empty, the indexer returns "" rather than null for a new event
      // until a property is set to null.
      this.elementNumber = 0;
      this.comment = string.Empty;
      this.destinationTagName = string.Empty;
      this.signalName = string.Empty;
      this.parameter2 = string.Empty;
      this.label = string.Empty;
    }
    #endregion
  }
}
