/*
 * Wraps a list of drawing entries that XmlSerializer writes as repeated Drawing elements. The list
 * is created in the constructor and has only a getter, so callers and the deserializer add to it
 * in place.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.FCSSystemBinding
{
  /// <summary>
  /// Assigned In Drawingの情報を格納する
  /// </summary>
  public class AssignedInDrawing
  {
    private List<AssignedInDrawingItem> assignedInDrawingItems;

    #region プロパティ
    /// <summary>
    /// Drawingリスト
    /// </summary>
    [XmlElement(ElementName = "Drawing")]
    public List<AssignedInDrawingItem> AssignedInDrawingItems
    {
      get { return assignedInDrawingItems; }
    }
    #endregion

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public AssignedInDrawing()
    {
      assignedInDrawingItems = new List<AssignedInDrawingItem>();
    }
  }

}
