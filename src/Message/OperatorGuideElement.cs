/*
 * Holds one operator guide message element: its number, message, color, target window and label as
 * XML fields, plus an Alarm that carries further named attributes. The string indexer routes five
 * fixed names to those properties and sends every other name to the alarm's attribute list. On a
 * write, the indexer creates the alarm if it is missing. The public constructor and the indexer
 * both set up a new alarm with tag ID 0, model "%OG" and an empty status. IsOGDataEqual compares
 * the four text fields and, unless told to skip it, the element number; alarm attributes are not
 * compared.
 */
using System;
using System.Xml.Serialization;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.AlarmAttribute;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.AlarmProfile;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Message
{
  /// <summary>
  /// Alarm Guide Message の要素を保持するクラスです。
  /// </summary>
  public class OperatorGuideElement
  {
    /// <summary>
    /// 固定タグID(不要なタグID)
    /// </summary>
    internal const int FIXED_TAG_ID = 0;

    /// <summary>
    /// デフォルトタグ名称(指定なし)
    /// </summary>
    internal const string DEFAULT_TAG_NAME = "";

    /// <summary>
    /// 固定アラームモデル名(アラームガイドだとわかる名前)
    /// </summary>
    internal const string FIXED_ALARM_MODEL_NAME = "%OG";

    /// <summary>
    /// デフォルトのアラームステータス名(指定なし)
    /// </summary>
    public const string DEFAULT_ALARM_STATUS_NAME = "";

    /// <summary>
    /// エレメントナンバーの属性名「ElementNumber」
    /// </summary>
    public const string ELEMENT_ATTRIBUTE_ATTR = "ElementNumber";

    /// <summary>
    /// Messageの名称「Message」
    /// </summary>
    public const string MESSAGE_ATTRIBUTE_NAME = "Message";

    /// <summary>
    /// Colorの属性名「Color」
    /// </summary>
    public const string COLOR_ATTRIBUTE_NAME = "Color";

    /// <summary>
    /// Related Window Nameの属性名「RelatedWindowName」
    /// </summary>
    public const string RELATED_WINDOW_ATTRIBUTE_NAME = "RelatedWindowName";

    /// <summary>
    /// Labelの属性名「Label」
    /// </summary>
    public const string LABEL_ATTRIBUTE_NAME = "Label";

    #region Filed

    /// <summary>
    /// Stays null after the internal parameterless constructor until the indexer setter creates it
    /// or the Alarm property is assigned.
    /// </summary>
    private Alarm alarm;
    private string elementNumber = string.Empty;
    private string message = string.Empty;
    /// <summary>
    /// Color starts as "W" while the other text fields start empty, so two new elements with the
    /// same number compare equal in IsOGDataEqual.
    /// </summary>
    private string color = "W";
    private string relatedWindowName = string.Empty;
    private string label = string.Empty;
    #endregion Field

    #region コンストラクタ

    /// <summary>
    /// 既定の初期化子を利用するOperatorGuideElementクラスの新しいインスタンスを初期化します。
    /// アクセッサーのみで使われることを想定しています。
    /// </summary>
    internal OperatorGuideElement()
    {
    }

    /// <summary>
    /// 要素の番号を指定したOperatorGuideElementクラスの新しいインスタンスを初期化します。
    /// </summary>
    /// <param name="elementNumber">要素の番号</param>
    /// <exception cref="ArgumentException">指定した要素の番号が不正です。</exception>
    public OperatorGuideElement(string elementNumber)
    {
      // Null or empty numbers are rejected here, but the ElementNumber setter does no such check.
      if (string.IsNullOrEmpty(elementNumber))
      {
        throw new ArgumentException("The specified element number for Operator Guide Message is invalid.", "elementNumber");
      }

      this.elementNumber = elementNumber;
      // The alarm gets fixed tag ID 0, model "%OG" and an empty status; the indexer setter repeats
      // these same three steps whenever it has to create an alarm.
      this.alarm = new Alarm();
      this.alarm.TagID = OperatorGuideElement.FIXED_TAG_ID;
      this.alarm.Model = OperatorGuideElement.FIXED_ALARM_MODEL_NAME;
      this.alarm.AlarmStatus = OperatorGuideElement.DEFAULT_ALARM_STATUS_NAME;
    }
    #endregion

    /// <summary>
    /// エレメントナンバーを取得/設定します。
    /// </summary>
    [XmlAttribute(AttributeName = "number", DataType = "string")]
    public string ElementNumber
    {
      get { return this.elementNumber; }
      set { this.elementNumber = value; }
    }

    /// <summary>
    /// メッセージを取得/設定します。
    /// </summary>
    [XmlElement(ElementName = "Message")]
    public string Message
    {
      get { return this.message; }
      set { this.message = value; }
    }

    /// <summary>
    /// 色を取得/設定します。
    /// </summary>
    [XmlElement(ElementName = "Color")]
    public string Color
    {
      get { return this.color; }
      set { this.color = value; }
    }

    /// <summary>
    /// 表示対象ウィンドウを取得/設定します。
    /// </summary>
    [XmlElement(ElementName = "Window")]
    public string RelatedWindowName
    {
      get { return this.relatedWindowName; }
      set { this.relatedWindowName = value; }
    }

    /// <summary>
    /// ラベルを取得/設定します。
    /// </summary>
    [XmlElement(ElementName = "Label")]
    public string Label
    {
      get { return this.label; }
      set { this.label = value; }
    }

    /// <summary>
    /// アラームを取得/設定します。
    /// </summary>
    public Alarm Alarm
    {
      get { return this.alarm; }
      set { this.alarm = value; }
    }

    /// <summary>
    /// 指定したメッセージ要素属性名の値を取得/設定します。
    /// </summary>
    /// <param name="attributeName">メッセージ要素属性名</param>
    /// <returns>属性名に対応した値</returns>
    public object this[string attributeName]
    {
      get
      {
        // Names match exactly and case-sensitively: "ElementNumber", "Message", "Color",
        // "RelatedWindowName" and "Label" read the properties, and any other name, such as
        // "ALARM_PROFILE_ID", is looked up in the alarm's attributes.
        switch (attributeName)
        {
          case OperatorGuideElement.ELEMENT_ATTRIBUTE_ATTR:
            return this.ElementNumber;
          case OperatorGuideElement.MESSAGE_ATTRIBUTE_NAME:
            return this.Message;
          case OperatorGuideElement.COLOR_ATTRIBUTE_NAME:
            return this.Color;
          case OperatorGuideElement.RELATED_WINDOW_ATTRIBUTE_NAME:
            return this.RelatedWindowName;
          case OperatorGuideElement.LABEL_ATTRIBUTE_NAME:
            return this.Label;
          default:
            // When there is no alarm, or the alarm has no attribute with this name, control falls
            // through to the final return of null.
            if (this.alarm != null)
            {
              AlarmProfile.AlarmAttribute attribute = this.alarm[attributeName];
              if (attribute != null)
              {
                return attribute.Value;
              }
            }

            break;
        }

        return null;
      }

      set
      {
        // A null value becomes an empty string, so a fixed property receives "" and an alarm
        // attribute stores "" instead of null.
        if (value == null)
        {
          value = string.Empty;
        }

        switch (attributeName)
        {
          case OperatorGuideElement.ELEMENT_ATTRIBUTE_ATTR:
            // Each fixed name converts the value with ToString and returns before the alarm is
            // touched, so setting one of them never creates an alarm.
            this.ElementNumber = value.ToString();
            return;
          case OperatorGuideElement.MESSAGE_ATTRIBUTE_NAME:
            this.Message = value.ToString();
            return;
          case OperatorGuideElement.COLOR_ATTRIBUTE_NAME:
            this.Color = value.ToString();
            return;
          case OperatorGuideElement.RELATED_WINDOW_ATTRIBUTE_NAME:
            this.RelatedWindowName = value.ToString();
            return;
          case OperatorGuideElement.LABEL_ATTRIBUTE_NAME:
            this.Label = value.ToString();
            return;
        }

        // Only names outside the fixed five reach this point; an element without an alarm gets one
        // with the same defaults as the public constructor.
        if (this.alarm == null)
        {
          this.alarm = new Alarm();
          this.alarm.TagID = OperatorGuideElement.FIXED_TAG_ID;
          this.alarm.Model = OperatorGuideElement.FIXED_ALARM_MODEL_NAME;
          this.alarm.AlarmStatus = OperatorGuideElement.DEFAULT_ALARM_STATUS_NAME;
        }

        // An attribute found under this name is overwritten in place; otherwise a new attribute
        // with this name and value is appended to the alarm's list.
        AlarmProfile.AlarmAttribute attribute = this.alarm[attributeName];
        if (attribute != null)
        {
          attribute.Value = value;
        }
        else
        {
          this.alarm.AlarmAttributes.Add(new AlarmProfile.AlarmAttribute(attributeName, value));
        }
      }
    }

    /// <summary>
    /// オペレーターガイドデータが他のデータと等しいかを取得します。
    /// </summary>
    /// <param name="other">検査対象のオブジェクト</param>
    /// <param name="ignoreElementNumber">IDを無視するための値</param>
    /// <returns>オペレータガイドデータが等しい場合はtrue, 等しくない場合はfalse</returns>
    public bool IsOGDataEqual(OperatorGuideElement other, bool ignoreElementNumber = false)
    {
      if (other == null)
      {
        return false;
      }

      // With ignoreElementNumber set to true, elements "1" and "2" that have the same message,
      // color, window and label compare equal.
      if (!ignoreElementNumber && this.ElementNumber != other.ElementNumber)
      {
        return false;
      }

      // ElementNumber以外が等しいかのチェック
      if (string.Equals(this.Message, other.Message) &&
          string.Equals(this.Color, other.Color) &&
          string.Equals(this.RelatedWindowName, other.RelatedWindowName) &&
          string.Equals(this.Label, other.Label))
      {
        // This is reached only when all four text fields match under string.Equals, which is
        // ordinal and case-sensitive and treats two nulls as equal.
        return true;
      }

      return false;
    }
  }
}
