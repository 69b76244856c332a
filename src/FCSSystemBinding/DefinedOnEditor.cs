/*
 * Keeps a list of editor-defined APM items, serialized as repeated APM elements, in which Add
 * allows at most one item per ID, compared ignoring case. Add drops an existing item with a
 * matching ID and then appends the new one, while Delete removes the first item whose ID matches.
 * The list overloads apply these one item at a time in list order. Clone builds a new instance
 * from each item's own Clone.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.FCSSystemBinding
{
  /// <summary>
  /// Defined on Editorで1ブロック分のAPM情報を格納する
  /// </summary>
  public class DefinedOnEditor : ICloneable
  {
    private List<DefinedOnEditorItem> definedOnEditorItemList;

    /// <summary>
    /// APM情報
    /// </summary>
    [XmlElement(ElementName = "APM")]
    public List<DefinedOnEditorItem> DefinedOnEditorItemList
    {
      get { return definedOnEditorItemList; }
    }

    /// <summary>
    /// 初期化コンストラクタ
    /// </summary>
    public DefinedOnEditor()
    {
      this.definedOnEditorItemList = new List<DefinedOnEditorItem>();
    }

    /// <summary>
    /// クローン
    /// </summary>
    /// <returns>クローン化されたインスタンス</returns>
    public object Clone()
    {
      DefinedOnEditor definedOnEditor = new DefinedOnEditor();
      foreach (DefinedOnEditorItem DOEItem in this.definedOnEditorItemList)
      {
        // The new list holds what each item's Clone returns, not the original item objects.
        DefinedOnEditorItem clonedDOEItem = DOEItem.Clone() as DefinedOnEditorItem;
        definedOnEditor.definedOnEditorItemList.Add(clonedDOEItem);
      }

      return definedOnEditor;
    }

    /// <summary>
    /// APM IDベースで追加する
    /// </summary>
    /// <param name="item">Defined on Editor情報の1Drawing1ブロック分のAPM</param>
    public void Add(DefinedOnEditorItem item)
    {
      if (item != null)
      {
        foreach (var currentItem in this.definedOnEditorItemList)
        {
          // 一致するものを見つけたら、削除する
          if (item.ID.Equals(currentItem.ID, StringComparison.OrdinalIgnoreCase))
          {
            this.definedOnEditorItemList.Remove(currentItem);
            // Leaving the loop right after Remove is required, because continuing a foreach over a
            // List that has changed throws InvalidOperationException.
            break;
          }
        }

        // Example: with items A and B in the list, adding an item with ID "a" removes A and
        // appends the new item, giving B followed by the new item.
        this.definedOnEditorItemList.Add(item);
      }
    }

    /// <summary>
    /// リストの情報をベースに追加する
    /// </summary>
    /// <param name="itemList">Defined on Editor情報の1Drawing1ブロック分のAPMリスト</param>
    public void Add(List<DefinedOnEditorItem> itemList)
    {
      foreach (var item in itemList)
      {
        // Later items in itemList replace earlier ones with the same ID, so the last one wins.
        Add(item);
      }
    }

    /// <summary>
    /// 削除
    /// </summary>
    /// <param name="item">Defined on Editor情報の1Drawing1ブロック分のAPM</param>
    public void Delete(DefinedOnEditorItem item)
    {
      if (item != null)
      {
        foreach (var currentItem in this.definedOnEditorItemList)
        {
          // 一致するものを見つけたら、削除する
          if (item.ID.Equals(currentItem.ID, StringComparison.OrdinalIgnoreCase))
          {
            this.definedOnEditorItemList.Remove(currentItem);
            return;
          }
        }
      }
    }

    /// <summary>
    /// 削除
    /// </summary>
    /// <param name="itemList">Defined on Editor情報の1Drawing1ブロック分のAPMリスト</param>
    public void Delete(List<DefinedOnEditorItem> itemList)
    {
      foreach (var item in itemList)
      {
        Delete(item);
      }
    }
  }
}
