/*
 * Holds the layout part of a design information file: its chapters, which XmlSerializer writes as
 * repeated TOCNode elements directly under LayoutData with no wrapper element. GetEnumerator lets
 * callers loop over the layout with foreach, and Add and Remove pass through to the chapter list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Document;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ModuleContent
{
    /// <summary>
    /// レイアウトデータ。
    /// </summary>
    [XmlRoot(ElementName = "LayoutData")]
    public class DesignInformationLayoutData
    {
        /// <summary>
        /// 章データ。
        /// </summary>
        [XmlElement(ElementName = "TOCNode")]
        public List<TOCNode> Chapters { get; private set; }

        /// <summary>
        /// DesignInformationLayoutDataクラスのコンストラクタ。
        /// </summary>
        public DesignInformationLayoutData()
        {
            // Because the setter is private, XmlSerializer cannot assign a new list, so it relies
            // on this list existing and appends the chapters it reads.
            this.Chapters = new List<TOCNode>();
        }

        /// <summary>
        /// 章リストを反復処理する列挙子を返す
        /// </summary>
        /// <returns>章リストの列挙子</returns>
        public IEnumerator<TOCNode> GetEnumerator()
        {
            return this.Chapters.GetEnumerator();
        }

        /// <summary>
        /// 章リストに項目を追加します
        /// </summary>
        /// <param name="item">追加する章</param>
        public void Add(TOCNode item)
        {
            this.Chapters.Add(item);
        }

        /// <summary>
        /// 章リストから指定された項目の最初の出現を削除する
        /// </summary>
        /// <param name="item">章リストから削除する項目</param>
        /// <returns>削除された場合はtrue、見つからない場合はfalse</returns>
        public bool Remove(TOCNode item)
        {
            // Removes only the first chapter equal to item under TOCNode's equality, and returns
            // false when none matches.
            return this.Chapters.Remove(item);
        }
    }
}
