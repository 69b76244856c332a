/*
 * Models one tuning parameter. TuningParameterReader reads these by deserializing a List of
 * TuningParameter from a file or stream with an XmlSerializer. The identifying values are XML
 * attributes, while UsageEditable, Value and ValueEditable are child elements. Usage has no XML
 * attribute, so by default it is also serialized as an element.
 */
using System.Xml.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.TP
{
    public class TuningParameter
    {
        private int tagID;
        private string tagName;
        private string model;
        private string dataItem;
        private byte dataType;
        private byte dataSize;
        private string rangeType;
        /// <summary>
        /// Starts at the default value of TuningParameterUsage until a setter or the deserializer
        /// assigns it.
        /// </summary>
        private TuningParameterUsage usage;
        /// <summary>
        /// Both editable flags default to true. If the XML leaves out the UsageEditable or
        /// ValueEditable element, the flag stays true.
        /// </summary>
        private bool usageEditable = true;
        /// <summary>
        /// Value starts empty rather than null. An instance built with either constructor therefore
        /// has a non-null Value until something assigns null.
        /// </summary>
        private string tpValue = string.Empty;
        private bool valueEditable = true;

        /// <summary>
        /// Creates an instance whose fields keep only their initializers. This construction is
        /// limited to the declaring assembly.
        /// </summary>
        internal TuningParameter()
        {
        }

        /// <summary>
        /// Sets the seven identifying values only. Usage, Value and both editable flags keep their
        /// field defaults.
        /// </summary>
        public TuningParameter(int tagID, string tagName, string model, string dataItem, byte dataType, byte dataSize, string rangeType)
        {
            this.tagID = tagID;
            this.tagName = tagName;
            this.model = model;
            this.dataItem = dataItem;
            this.dataType = dataType;
            this.dataSize = dataSize;
            this.rangeType = rangeType;
        }

        /// <summary>
        /// The DataType strings used in this class are XML Schema type names: int, string,
        /// unsignedByte and boolean.
        /// </summary>
        [XmlAttribute(DataType = "int")]
        public int TagID
        {
            get { return this.tagID; }
            set { this.tagID = value; }
        }

        [XmlAttribute(DataType = "string")]
        public string TagName
        {
            get { return this.tagName; }
            set { this.tagName = value; }
        }

        [XmlAttribute(DataType = "string")]
        public string Model
        {
            get { return this.model; }
            set { this.model = value; }
        }

        [XmlAttribute(DataType = "string")]
        public string DataItem
        {
            get { return this.dataItem; }
            set { this.dataItem = value; }
        }

        /// <summary>
        /// unsignedByte matches the C# byte type, so DataType and DataSize hold values from 0 to
        /// 255.
        /// </summary>
        [XmlAttribute(DataType = "unsignedByte")]
        public byte DataType
        {
            get { return this.dataType; }
            set { this.dataType = value; }
        }

        [XmlAttribute(DataType = "unsignedByte")]
        public byte DataSize
        {
            get { return this.dataSize; }
            set { this.dataSize = value; }
        }

        [XmlAttribute(DataType = "string")]
        public string RangeType
        {
            get { return this.rangeType; }
            set { this.rangeType = value; }
        }

        public TuningParameterUsage Usage
        {
            get { return this.usage; }
            set { this.usage = value; }
        }

        [XmlElement(DataType = "boolean")]
        public bool UsageEditable
        {
            get { return this.usageEditable; }
            set { this.usageEditable = value; }
        }

        [XmlElement(DataType = "string")]
        public string Value
        {
            get { return this.tpValue; }
            set { this.tpValue = value; }
        }

        [XmlElement(DataType = "boolean")]
        public bool ValueEditable
        {
            get { return this.valueEditable; }
            set { this.valueEditable = value; }
        }
    }
}
