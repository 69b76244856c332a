/*
 * One entry of a tuning parameter settings XML file. TuningParameterReader groups entries by Model
 * and detects duplicates by DataItem.
 */
using System.Xml.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.TP
{
    public class TuningParameterSetting
    {
        [XmlAttribute(DataType = "string")]
        public string Model
        {
            get;
            set;
        }

        [XmlAttribute(DataType = "string")]
        public string DataItem
        {
            get;
            set;
        }

        [XmlAttribute]
        public TuningParameterType Type
        {
            get;
            set;
        }
    }
}
