/*
 * Holds a list of signal events, a maximum element number written as an XML attribute, and a
 * DefaultValue event. The public constructor requires a maximum of at least 1, while the internal
 * constructor and the property setter do no check. SetSignalEvents replaces the list with the
 * caller's own list object.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Message
{
  /// <summary>
  /// Signal-Event Message データのクラスです。
  /// </summary>
  #region Using pragma warning disable CA1065
#pragma warning disable CA1065
  #endregion

  [Serializable]
  #region Using pragma warning restore CA1065
#pragma warning restore CA1065
  #endregion
  [XmlInclude(typeof(SignalEvent))]
  public class SignalEventData
  {
    #region Filed

    private uint maximumElementNumber;
    private List<SignalEvent> signalEvents = new List<SignalEvent>();
    #endregion

    #region コンストラクタ

    /// <summary>
    /// 既定の初期化子を利用する<see cref="SignalEventData"/> クラスの新しいインスタンスを初期化します。
    /// </summary>
    internal SignalEventData()
    {
      // The maximum is left at 0 here, because only the public constructor validates it.
      this.DefaultValue = new SignalEvent();
    }

    /// <summary>
    /// 既定の初期化子を利用する<see cref="SignalEventData"/> クラスの新しいインスタンスを初期化します。
    /// </summary>
    /// <param name="maximumElementNumber">エレメントナンバー</param>
    /// <exception cref="ArgumentException">エレメントナンバーが1未満の場合</exception>
    public SignalEventData(uint maximumElementNumber)
    {
      // The type is unsigned, so 0 is the only value this check rejects.
      if (maximumElementNumber < 1u)
      {
        throw new ArgumentException("The specified element number for SignalEvent Data is invalid.", "maximumElementNumber");
      }

      this.maximumElementNumber = maximumElementNumber;
      this.DefaultValue = new SignalEvent();
    }
    #endregion

    /// <summary>
    /// メッセージのリストを取得します。
    /// </summary>
    public List<SignalEvent> SignalEvents
    {
      // Having no XmlElement attribute, this get-only list is written as a SignalEvents element
      // with SignalEvent children, and on deserialization it is filled in place.
      get
      {
        return this.signalEvents;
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
    public SignalEvent DefaultValue { get; set; }

    /// <summary>
    /// リストを設定します。
    /// </summary>
    /// <param name="inputList">Signal-Event Message Data インスタンスのリスト</param>
    public void SetSignalEvents(List<SignalEvent> inputList)
    {
      // マッピング用にSignal-Event Message Data を格納
      this.signalEvents = inputList;
    }
  }
}
