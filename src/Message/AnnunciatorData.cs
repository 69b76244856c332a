/*
 * Holds the annunciator message settings for one station: a capacity limit, a station name, an
 * alarm status string and a list of elements. It also keeps a prebuilt default element that
 * carries a full set of default alarm attributes. Both constructors call InitDefaultValue, so
 * DefaultValue is filled however the object is created. DefaultValue is excluded from XML, so
 * after a file is read it holds what construction built, not anything stored in the file. Elements
 * has only a getter, so entries are added to the one list created with the object.
 */
using Welbetor.IA.daltaRix.ChronusENG.DataModel;
using System;
using System.Xml.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Message
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    public class AnnunciatorData
    {
        /// <summary>
        /// The public constructor requires at least 1 here. The parameterless constructor leaves it
        /// at 0, and the property setter accepts any uint, including 0.
        /// </summary>
        private uint maximumElementNumber;
        private string stationName = String.Empty;
        /// <summary>
        /// Starts with the same default status name that InitDefaultValue gives the default
        /// element's Alarm.
        /// </summary>
        private string alarmStatus = AnnunciatorElement.DEFAULT_ALARM_STATUS_NAME;
        /// <summary>
        /// Created once and never replaced, so Elements never returns null.
        /// </summary>
        private List<AnnunciatorElement> elements = new List<AnnunciatorElement>();

        [XmlIgnore]
        private AnnunciatorElement defaultValue;

        /// <summary>
        /// Skips the capacity check, so MaximumElementNumber stays 0 until it is set.
        /// </summary>
        internal AnnunciatorData()
        {
            InitDefaultValue();
        }

        /// <summary>
        /// For a uint, only 0 fails this check. For example, new AnnunciatorData(0) throws an
        /// ArgumentException naming maximumElementNumber, while new AnnunciatorData(1) is accepted.
        /// </summary>
        public AnnunciatorData(uint maximumElementNumber)
        {
            if (maximumElementNumber < 1)
            {
                throw new ArgumentException("The specified element number for Annunciator Data is invalid.", "maximumElementNumber");
            }

            this.maximumElementNumber = maximumElementNumber;

            InitDefaultValue();
        }

        /// <summary>
        /// Builds a fresh default element whose element number is the fixed model name. It then
        /// gives that element a new Alarm, so the Alarm that the element constructor made, along
        /// with the TagName it copied, is not kept. The tag id, model and status are set first, and
        /// then the attribute defaults are appended in the order of the calls below.
        /// </summary>
        private void InitDefaultValue()
        {
            DefaultValue = new AnnunciatorElement(AnnunciatorElement.FIXED_ALARM_MODEL_NAME);
            DefaultValue.Alarm = new DataModel.AlarmAttribute.Alarm();

            //Set Alarm
            DefaultValue.Alarm.TagID = AnnunciatorElement.FIXED_TAG_ID;
            DefaultValue.Alarm.Model = AnnunciatorElement.FIXED_ALARM_MODEL_NAME;
            DefaultValue.Alarm.AlarmStatus = AnnunciatorElement.DEFAULT_ALARM_STATUS_NAME;
            List<DataModel.AlarmProfile.AlarmAttribute> attributes = DefaultValue.Alarm.AlarmAttributes;
            // Twenty-one name/default pairs are added. This set includes the tag mark color
            // attribute, which the operator guide default set leaves out.
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute(AlarmMessageConstants.DETECTION_ATTR_NAME, AlarmMessageConstants.DETECTION_DEFAULT));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute(AlarmMessageConstants.ALARM_PROFILE_ID_KEY_ATTR_NAME, AlarmMessageConstants.ALARM_PROFILE_ID_KEY_DEFAULT));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute(AlarmMessageConstants.ALARM_PROFILE_REV_ATTR_NAME, AlarmMessageConstants.ALARM_PROFILE_REV_DEFAULT));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute(AlarmMessageConstants.ALARM_PRIORITY_ATTR_NAME, AlarmMessageConstants.ALARM_PRIORITY_DEFAULT));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute(AlarmMessageConstants.TAG_MARK_COLOR_ATTR_NAME, AlarmMessageConstants.TAG_MARK_COLOR_DEFAULT));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute(AlarmMessageConstants.ALARM_USER_ATTR_NAME, AlarmMessageConstants.ALARM_USER_DEFAULT));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute(AlarmMessageConstants.PURPOSE_ATTR_NAME, AlarmMessageConstants.PURPOSE_DEFAULT));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute(AlarmMessageConstants.CONSEQUENCE_ATTR_NAME, AlarmMessageConstants.CONSEQUENCE_DEFAULT));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute(AlarmMessageConstants.TIME_TO_RESPOND_ATTR_NAME, AlarmMessageConstants.TIME_TO_RESPOND_DEFAULT));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute(AlarmMessageConstants.GUIDANCE_ATTR_NAME, AlarmMessageConstants.GUIDANCE_DEFAULT));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute(AlarmMessageConstants.AUTO_CLEAR_ATTR_NAME, AlarmMessageConstants.AUTO_CLEAR_DEFAULT));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute(AlarmMessageConstants.MONITORING_DENIED_USER_ATTR_NAME, AlarmMessageConstants.MONITORING_DENIED_USER_DEFAULT));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute(AlarmMessageConstants.MONITORING_DENIED_USER_G_ATTR_NAME, AlarmMessageConstants.MONITORING_DENIED_USER_G_DEFAULT));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute(AlarmMessageConstants.ACKNOWLEDGEMENT_DENIED_USER_ATTR_NAME, AlarmMessageConstants.ACKNOWLEDGEMENT_DENIED_USER_DEFAULT));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute(AlarmMessageConstants.ACKNOWLEDGEMENT_DENIED_USER_G_ATTR_NAME, AlarmMessageConstants.ACKNOWLEDGEMENT_DENIED_USER_G_DEFAULT));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute(AlarmMessageConstants.MANUAL_RESET_PERMITTED_USER_ATTR_NAME, AlarmMessageConstants.MANUAL_RESET_PERMITTED_USER_DEFAULT));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute(AlarmMessageConstants.MANUAL_RESET_PERMITTED_USER_G_ATTR_NAME, AlarmMessageConstants.MANUAL_RESET_PERMITTED_USER_G_DEFAULT));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute(AlarmMessageConstants.MANUAL_RESET_DENIED_USER_ATTR_NAME, AlarmMessageConstants.MANUAL_RESET_DENIED_USER_DEFAULT));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute(AlarmMessageConstants.MANUAL_RESET_DENIED_USER_G_ATTR_NAME, AlarmMessageConstants.MANUAL_RESET_DENIED_USER_G_DEFAULT));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute(AlarmMessageConstants.ALARM_GROUP_ATTR_NAME, AlarmMessageConstants.ALARM_GROUP_DEFAULT));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute(AlarmMessageConstants.SHELVING_ATTR_NAME, AlarmMessageConstants.SHELVING_DEFAULT));
        }

        /// <summary>
        /// Written as an XML attribute on the root element rather than as a child element.
        /// </summary>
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

        /// <summary>
        /// Has no XML attribute, so it is written as a child element by its property name. Null is
        /// accepted.
        /// </summary>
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

        /// <summary>
        /// Stored apart from DefaultValue.Alarm.AlarmStatus. Changing this value does not change
        /// the default element's status.
        /// </summary>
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

        /// <summary>
        /// Not written to or read from XML. After deserialization it holds the element that
        /// InitDefaultValue built.
        /// </summary>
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
        /// Has no setter, so any replacement of the element collection has to be done through the
        /// returned list.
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
