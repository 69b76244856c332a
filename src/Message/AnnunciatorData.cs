using Welbetor.IA.daltaRix.ChronusENG.DataModel;
using System;
using System.Xml.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Message
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Annunciator table saved as XML. DefaultValue holds the attribute set a new element starts
    /// from and is not written to the file.
    /// </summary>
    public class AnnunciatorData
    {
        private uint maximumElementNumber;
        private string stationName = String.Empty;
        private string alarmStatus = AnnunciatorElement.DEFAULT_ALARM_STATUS_NAME;
        private List<AnnunciatorElement> elements = new List<AnnunciatorElement>();

        [XmlIgnore]
        private AnnunciatorElement defaultValue;

        /// <summary>
        /// Used by XmlSerializer, which needs a parameterless constructor; MaximumElementNumber
        /// stays 0 until the XML attribute sets it.
        /// </summary>
        internal AnnunciatorData()
        {
            InitDefaultValue();
        }

        public AnnunciatorData(uint maximumElementNumber)
        {
            // Zero is the only uint below 1, so a table must allow at least one element.
            if (maximumElementNumber < 1)
            {
                throw new ArgumentException("The specified element number for Annunciator Data is invalid.", "maximumElementNumber");
            }

            this.maximumElementNumber = maximumElementNumber;

            // Defaults are built after the size check, so an invalid size throws before any
            // default element is made.
            InitDefaultValue();
        }

        private void InitDefaultValue()
        {
            // The model name doubles as the element number here, since AnnunciatorElement rejects
            // a null or empty number.
            DefaultValue = new AnnunciatorElement(AnnunciatorElement.FIXED_ALARM_MODEL_NAME);
            // A fresh Alarm replaces the one the element constructor built, so the default starts
            // with an empty attribute list.
            DefaultValue.Alarm = new DataModel.AlarmAttribute.Alarm();

            //Set Alarm
            DefaultValue.Alarm.TagID = AnnunciatorElement.FIXED_TAG_ID;
            DefaultValue.Alarm.Model = AnnunciatorElement.FIXED_ALARM_MODEL_NAME;
            DefaultValue.Alarm.AlarmStatus = AnnunciatorElement.DEFAULT_ALARM_STATUS_NAME;
            List<DataModel.AlarmProfile.AlarmAttribute> attributes = DefaultValue.Alarm.AlarmAttributes;
            // Each attribute is added once, in this order; ALARM_PROFILE_ID stays empty and
            // revision "0", so ReadUsedAlarmProfiles skips an element that still has these
            // defaults.
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute("DETECTION", "Enable"));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute("ALARM_PROFILE_ID", ""));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute("ALARM_PROFILE_REVISION", "0"));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute("ALARM_PRIORITY", "(NONE)"));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute("TAG_MARK_COLOR", "(NONE)"));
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

        public string AlarmStatus
        {
            get
            {
                return alarmStatus;
            }

            set
            {
                alarmStatus = value;
            }
        }

        [XmlIgnore]
        public AnnunciatorElement DefaultValue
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
        /// Get-only: XmlSerializer fills the existing list on read, so the list instance is never
        /// replaced.
        /// </summary>
        public List<AnnunciatorElement> Elements
        {
            get
            {
                return elements;
            }
        }
    }
}
