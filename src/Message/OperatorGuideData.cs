using Welbetor.IA.daltaRix.ChronusENG.DataModel;
using System;
using System.Xml.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Message
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Operator-guide table; same shape as AnnunciatorData but without a table-level alarm status.
    /// </summary>
    public class OperatorGuideData
    {
        private uint maximumElementNumber;
        private string stationName = String.Empty;
        private List<OperatorGuideElement> elements = new List<OperatorGuideElement>();

        [XmlIgnore]
        private OperatorGuideElement defaultValue;

        /// <summary>
        /// Parameterless for XmlSerializer; MaximumElementNumber stays 0 until read from XML.
        /// </summary>
        internal OperatorGuideData()
        {
            InitDefaultValue();
        }

        public OperatorGuideData(uint maximumElementNumber)
        {
            // Zero is the only rejected value, so at least one element is required.
            if (maximumElementNumber < 1)
            {
                throw new ArgumentException("The specified element number for Operator Guide Data is invalid.", "maximumElementNumber");
            }

            this.maximumElementNumber = maximumElementNumber;

            InitDefaultValue();
        }

        private void InitDefaultValue()
        {
            // "%OG" is used both as the default element's number and as the alarm model name.
            DefaultValue = new OperatorGuideElement("%OG");
            DefaultValue.Alarm = new DataModel.AlarmAttribute.Alarm();

            //Set Alarm
            DefaultValue.Alarm.TagID = 0;
            DefaultValue.Alarm.Model = "%OG";
            // Unlike annunciator defaults, the alarm status is empty and there is no
            // TAG_MARK_COLOR attribute.
            DefaultValue.Alarm.AlarmStatus = "";
            List<DataModel.AlarmProfile.AlarmAttribute> attributes = DefaultValue.Alarm.AlarmAttributes;
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute("DETECTION", "Enable"));
            // Empty profile ID and revision "0" mark the default as using no alarm profile.
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute("ALARM_PROFILE_ID", ""));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute("ALARM_PROFILE_REVISION", "0"));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute("ALARM_PRIORITY", "(NONE)"));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute("ALARM_USER", "(NONE)"));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute("PURPOSE", "(NONE)"));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute("CONSEQUENCE", "(NONE)"));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute("TIME_TO_RESPOND", "(NONE)"));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute("GUIDANCE", "(NONE)"));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute("AUTO_CLEAR", "(NONE)"));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute("MONITORING_DENIED_USER", "(NONE)"));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute("MONITORING_DENIED_USER_G", "(NONE)"));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute("ACKNOWLEDGEMENT_DENIED_USER", "(NONE)"));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute("ACKNOWLEDGEMENT_DENIED_USER_G", "(NONE)"));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute("MANUAL_RESET_PERMITTED_USER", "(NONE)"));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute("MANUAL_RESET_PERMITTED_USER_G", "(NONE)"));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute("MANUAL_RESET_DENIED_USER", "(NONE)"));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute("MANUAL_RESET_DENIED_USER_G", "(NONE)"));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute("ALARM_GROUP", "(NONE)"));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute("SHELVING", "(NONE)"));
        }

        [XmlAttribute]
        public uint MaximumElementNumber
        {
            get
            {
                return maximumElementNumber;
            }

            set
            {
                maximumElementNumber = value;
            }
        }

        public string StationName
        {
            get
            {
                return this.stationName;
            }

            set
            {
                stationName = value;
            }
        }

        [XmlIgnore]
        public OperatorGuideElement DefaultValue
        {
            get
            {
                return defaultValue;
            }

            set
            {
                defaultValue = value;
            }
        }

        /// <summary>
        /// Get-only so XmlSerializer fills the existing list when reading.
        /// </summary>
        public List<OperatorGuideElement> Elements
        {
            get
            {
                return elements;
            }
        }
    }
}
