/*
 * Holds one alarm setpoint record for XmlSerializer: Model and AlarmStatus map to XML attributes
 * and the other values to child elements. AlarmsReader.GetAlarmSetpointInfo looks a record up by
 * comparing Model and AlarmStatus exactly with the requested values.
 */
using System.Xml.Serialization;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.TP;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.AlarmAttribute
{
	public class AlarmSetpointInfo
	{
        /// <summary>
        /// The string fields start empty rather than null, so a record whose XML lacks Model or
        /// AlarmStatus can still be compared in the lookup without throwing.
        /// </summary>
        private string model = string.Empty;
        private string alarmStatus = string.Empty;
        private string dataItem = string.Empty;
        private string rangeType = string.Empty;

        [XmlAttribute(DataType = "string")]
        public string Model
        {
            get { return this.model; }
            set { this.model = value; }
        }

        [XmlAttribute(DataType = "string")]
        public string AlarmStatus
        {
            get { return this.alarmStatus; }
            set { this.alarmStatus = value; }
        }

        [XmlElement(DataType = "string")]
        public string DataItem
        {
            get { return this.dataItem; }
            set { this.dataItem = value; }
        }

        [XmlElement(DataType = "unsignedByte")]
        public byte DataType { get; set; }

        [XmlElement(DataType = "unsignedByte")]
        public byte DataSize { get; set; }

        [XmlElement(DataType = "string")]
        public string RangeType
        {
            get { return rangeType; }
            set { this.rangeType = value; }
        }

        /// <summary>
        /// Usage has only a getter, so XmlSerializer neither writes nor reads it, and it is always
        /// AlarmSetpoint.
        /// </summary>
        public TuningParameterUsage Usage { get { return TuningParameterUsage.AlarmSetpoint; } }
    }
}
