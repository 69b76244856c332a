/*
 * Describes one drawing for XML: its number, display width and height and an upper-cased group ID
 * as attributes, plus a list of APM entries written as repeated APM elements. The parameterless
 * constructor sets every number to zero; the other takes the drawing number and defaults the size
 * to 1024 by 686. Both start with an empty group ID and an empty APM list, which the get-only
 * property exposes for in-place additions.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.FCSSystemBinding
{
  /// <summary>
  /// Drawing情報をを格納する
  /// </summary>
  public class AssignedInDrawingItem
  {
    private int drawingNumber;
    private int drawingSizeX;
    private int drawingSizeY;
    private string groupID;
    private List<APMGuid> apmGuidList;
    #region プロパティ
    /// <summary>
    /// DrawingNumber
    /// </summary>
    [XmlAttribute(AttributeName = "Number", DataType = "int")]
    public int DrawingNumber
    {
      get { return this.drawingNumber; }
      set { this.drawingNumber = value; }
    }

    /// <summary>
    /// DrawingSizeX
    /// </summary>
    [XmlAttribute(AttributeName = "DrawingSizeX", DataType = "int")]
    public int DrawingSizeX
    {
      get { return this.drawingSizeX; }
      set { this.drawingSizeX = value; }
    }

    /// <summary>
    /// DrawingSizeY
    /// </summary>
    [XmlAttribute(AttributeName = "DrawingSizeY", DataType = "int")]
    public int DrawingSizeY
    {
      get { return this.drawingSizeY; }
      set { this.drawingSizeY = value; }
    }

    /// <summary>
    /// グループID
    /// </summary>
    [XmlAttribute(AttributeName = "GroupID", DataType = "string")]
    public string GroupID
    {
      get
      {
        return this.groupID.ToUpper();
      }

      set
      {
        // Stored upper-cased, so a group ID set as "g1" is read and serialized as "G1".
        this.groupID = value;
        this.groupID = this.groupID.ToUpper();
      }
    }

    /// <summary>
    /// APM情報
    /// </summary>
    [XmlElement(ElementName = "APM")]
    public List<APMGuid> ApmGuidList
    {
      // There is no setter: the list made in the constructor is the one that callers and
      // XmlSerializer add to.
      get { return this.apmGuidList; }
    }
    #endregion

    /// <summary>
    /// 初期化コンストラクタ
    /// </summary>
    public AssignedInDrawingItem()
    {
      this.drawingNumber = 0;
      this.drawingSizeX = 0;
      this.drawingSizeY = 0;
      this.groupID = string.Empty;
      this.apmGuidList = new List<APMGuid>();
    }

    /// <summary>
    /// Drawing番号を指定して、コンストラクタ
    /// </summary>
    /// <param name="drawingNumber">Drawing番号</param>
    /// <param name="sizeX">Drawing表示幅</param>
    /// <param name="sizeY">Drawing表示高さ</param>
    public AssignedInDrawingItem(int drawingNumber, int sizeX = 1024, int sizeY = 686)
    {
      this.drawingNumber = drawingNumber;
      this.drawingSizeX = sizeX;
      this.drawingSizeY = sizeY;
      this.groupID = string.Empty;
      this.apmGuidList = new List<APMGuid>();
    }
  }

}
