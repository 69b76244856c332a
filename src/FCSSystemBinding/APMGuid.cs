/*
 * Holds one APM GUID as text plus an auto-assign flag, which XmlSerializer writes as the ID and
 * AutoAssign attributes. Every path that stores the GUID upper-cases it, so the text that is read
 * and serialized is in upper case.
 */
using System;
using System.Xml.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.FCSSystemBinding
{
  /// <summary>
  /// APMのガイドと自動バインドのON/OFF情報を格納する
  /// </summary>
  public class APMGuid
  {
    private string strGuid;
    private bool autoAssign;

    #region プロパティ
    /// <summary>
    /// APM 1ブロック分のGUID
    /// </summary>
    [XmlAttribute(AttributeName = "ID", DataType = "string")]
    public string StrGuid
    {
      get
      {
        return this.strGuid.ToUpper();
      }

      set
      {
        // The value is stored upper-cased, so setting "ab12-cd" reads back as "AB12-CD" and is
        // written that way in the ID attribute.
        this.strGuid = value;
        this.strGuid = this.strGuid.ToUpper();
      }
    }

    /// <summary>
    /// 自動バインドの有無
    /// </summary>
    [XmlAttribute(AttributeName = "AutoAssign", DataType = "boolean")]
    public bool AutoAssign
    {
      get { return this.autoAssign; }
      set { this.autoAssign = value; }
    }
    #endregion

    #region コンストラクタ
    /// <summary>
    /// 初期化コンストラクタ
    /// </summary>
    public APMGuid()
    {
      this.strGuid = string.Empty;
      this.autoAssign = false;
    }

    /// <summary>
    /// GUID単体を指定して、APM情報を生成する
    /// </summary>
    /// <param name="guid">APM 1ブロック分のGUID</param>
    /// <param name="isAutoAssign">自動バインドの有無</param>
    public APMGuid(Guid guid, bool isAutoAssign)
    {
      // Guid.ToString() gives the 36-character hyphenated form in lower case; upper-casing it
      // matches what the StrGuid setter stores.
      this.strGuid = guid.ToString().ToUpper();
      this.autoAssign = isAutoAssign;
    }
    #endregion
  }
}
