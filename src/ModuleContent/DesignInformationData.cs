/*
 * Gives the XmlSerializer shape of a design information file: a root DesignInformationData element
 * holding narrative data, layout data and the time the control logic was last modified.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Document;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ModuleContent
{
    /// <summary>
    /// 設計情報ファイル。
    /// </summary>
    [XmlRoot(ElementName = "DesignInformationData")]
    public class DesignInformationData
    {
        /// <summary>
        /// 記述的なデータ。
        /// </summary>
        [XmlElement(ElementName = "NarrativeData")]
        public NarrativeData NarrativeData
        {
            get;
            set;
        }

        /// <summary>
        /// レイアウトデータ。
        /// </summary>
        [XmlElement(ElementName = "LayoutData")]
        public DesignInformationLayoutData LayoutData
        {
            get;
            set;
        }

        /// <summary>
        /// 制御ロジックの修正日時。
        /// </summary>
        [XmlElement(ElementName = "ControlLogicModifiedDateTime")]
        public DateTime ControlLogicModifiedDateTime
        {
            // DateTime is a value type, so when this element is absent the property stays at
            // DateTime.MinValue.
            get;
            set;
        }

        /// <summary>
        /// DesignInformationDataクラスのコンストラクタ。
        /// </summary>
        public DesignInformationData()
        {
            // XmlSerializer runs this constructor, so both child objects exist even when the file
            // omits their elements.
            this.NarrativeData = new NarrativeData();
            this.LayoutData = new DesignInformationLayoutData();
        }
    }
}
