/*
 * Holds a list of printout message rows together with a maximum element number written as an XML
 * attribute, and a DefaultValue row. The public constructor refuses a maximum of 0, while the
 * internal one and the property setter accept any value. SetPrintoutMessages swaps in the caller's
 * list object itself.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Message
{
  /// <summary>
  /// Print-Out Message データのクラスです。
  /// </summary>
  #region Using pragma warning disable CA1065
#pragma warning disable CA1065
  #endregion

  [Serializable]
  #region Using pragma warning restore CA1065
#pragma warning restore CA1065
  #endregion

  [XmlInclude(typeof(PrintoutMessage))]
  public class PrintoutMessageData
  {
    #region Filed

    private uint maximumElementNumber;
    private List<PrintoutMessage> printoutMessages = new List<PrintoutMessage>();
    #endregion

    #region コンストラクタ

    /// <summary>
    /// 既定の初期化子を利用する<see cref="PrintoutMessageData"/> クラスの新しいインスタンスを初期化します。
    /// </summary>
    internal PrintoutMessageData()
    {
      // The maximum stays 0 here, because only the public constructor checks it.
      this.DefaultValue = new PrintoutMessage();
    }

    /// <summary>
    /// 既定の初期化子を利用する<see cref="PrintoutMessageData"/> クラスの新しいインスタンスを初期化します。
    /// </summary>
    /// <param name="maximumElementNumber">エレメントナンバー</param>
    /// <exception cref="ArgumentException">エレメントナンバーが1未満の場合</exception>
    public PrintoutMessageData(uint maximumElementNumber)
    {
      // Since the type is unsigned, only 0 fails this check; a value of 1 is accepted.
      if (maximumElementNumber < 1u)
      {
        throw new ArgumentException("The specified element number for PrintoutMessage Data is invalid.", "maximumElementNumber");
      }

      this.maximumElementNumber = maximumElementNumber;
      this.DefaultValue = new PrintoutMessage();
    }
    #endregion

    /// <summary>
    /// メッセージリストを取得します。
    /// </summary>
    public List<PrintoutMessage> PrintoutMessages
    {
      // With no XmlElement attribute, this get-only list is written as a PrintoutMessages element
      // holding PrintoutMessage children, and on reading it is filled in place.
      get
      {
        return this.printoutMessages;
      }
    }

    /// <summary>
    /// エレメント ナンバーを取得/設定します。
    /// </summary>
    [XmlAttribute]
    public uint MaximumElementNumber
    {
      get
      {
        return this.maximumElementNumber;
      }

      set
      {
        this.maximumElementNumber = value;
      }
    }

    /// <summary>
    /// 項目名の規定値を取得/設定します。
    /// </summary>
    public PrintoutMessage DefaultValue { get; set; }

    /// <summary>
    /// メッセージリストを設定します。
    /// </summary>
    /// <param name="inputList">Print-Out Message インスタンスのリスト</param>
    public void SetPrintoutMessages(List<PrintoutMessage> inputList)
    {
      // マッピング用にメッセージを格納
      this.printoutMessages = inputList;
    }
  }
}
