/*
 * Holds the operator guide message settings for one station: a capacity limit, a station name and
 * a list of elements. It also keeps a prebuilt default element that carries default alarm
 * attributes. Unlike AnnunciatorData, it has no AlarmStatus property, and its default attribute
 * set is one entry shorter. Both constructors call InitDefaultValue. DefaultValue is excluded from
 * XML, so after a file is read it holds what construction built.
 */
using Welbetor.IA.daltaRix.ChronusENG.DataModel;
using System;
using System.Xml.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Message
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    public class OperatorGuideData
    {
        /// <summary>
        /// The public constructor requires at least 1 here. The parameterless constructor leaves it
        /// at 0, and the setter accepts any value.
        /// </summary>
        private uint maximumElementNumber;
        private string stationName = String.Empty;
        /// <summary>
        /// Created once and never replaced, so Elements never returns null.
        /// </summary>
        private List<OperatorGuideElement> elements = new List<OperatorGuideElement>();

        [XmlIgnore]
        private OperatorGuideElement defaultValue;

        /// <summary>
        /// Skips the capacity check, so MaximumElementNumber stays 0 until it is set.
        /// </summary>
        internal OperatorGuideData()
        {
            InitDefaultValue();
        }

        /// <summary>
        /// For a uint, only 0 fails this check. For example, new OperatorGuideData(0) throws an
        /// ArgumentException naming maximumElementNumber.
        /// </summary>
        public OperatorGuideData(uint maximumElementNumber)
        {
            if (maximumElementNumber < 1)
            {
                throw new ArgumentException("The specified element number for Operator Guide Data is invalid.", "maximumElementNumber");
            }

            this.maximumElementNumber = maximumElementNumber;

            InitDefaultValue();
        }

        /// <summary>
        /// Builds the default element, gives it a new Alarm so that nothing from the element
        /// constructor's alarm setup carries over, sets the tag id, model and status, and appends
        /// the attribute defaults in call order.
        /// </summary>
        private void InitDefaultValue()
        {
            // The model name doubles as the default element's number.
            DefaultValue = new OperatorGuideElement(OperatorGuideElement.FIXED_ALARM_MODEL_NAME);
            DefaultValue.Alarm = new DataModel.AlarmAttribute.Alarm();

            //Set Alarm
            DefaultValue.Alarm.TagID = OperatorGuideElement.FIXED_TAG_ID;
            DefaultValue.Alarm.Model = OperatorGuideElement.FIXED_ALARM_MODEL_NAME;
            DefaultValue.Alarm.AlarmStatus = OperatorGuideElement.DEFAULT_ALARM_STATUS_NAME;
            List<DataModel.AlarmProfile.AlarmAttribute> attributes = DefaultValue.Alarm.AlarmAttributes;
            // Twenty name/default pairs are added. Compared with the annunciator set, only the tag
            // mark color attribute is left out.
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute(AlarmMessageConstants.DETECTION_ATTR_NAME, AlarmMessageConstants.DETECTION_DEFAULT));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute(AlarmMessageConstants.ALARM_PROFILE_ID_KEY_ATTR_NAME, AlarmMessageConstants.ALARM_PROFILE_ID_KEY_DEFAULT));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute(AlarmMessageConstants.ALARM_PROFILE_REV_ATTR_NAME, AlarmMessageConstants.ALARM_PROFILE_REV_DEFAULT));
            attributes.Add(new DataModel.AlarmProfile.AlarmAttribute(AlarmMessageConstants.ALARM_PRIORITY_ATTR_NAME, AlarmMessageConstants.ALARM_PRIORITY_DEFAULT));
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
        /// Written as an XML attribute on the root element.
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
        /// Not written to or read from XML. After deserialization it holds the element that
        /// InitDefaultValue built.
        /// </summary>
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
        /// Has no setter, so elements are added to or removed from the returned list in place.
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
