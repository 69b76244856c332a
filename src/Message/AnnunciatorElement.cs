/*
 * Represents one annunciator entry: an element number, message text, a tag name, display settings
 * with defaults, and an optional Alarm that holds named alarm attributes. The string indexer puts
 * all of these behind one name-based interface. Known names map to the typed properties, and any
 * other name is read from the Alarm, or written to it, creating the Alarm if needed.
 * IsAnnunciatorDataEqual compares only the typed fields and ignores the Alarm. XML attributes map
 * the properties to short element and attribute names.
 */
using Welbetor.IA.daltaRix.ChronusENG.DataModel;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.AlarmAttribute;
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Message
{
    public class AnnunciatorElement
    {
        /// <summary>
        /// These are indexer keys, not XML names. For example, "ElementNumber" is written as the
        /// attribute "number", and "Security" as the element "SecLv". The switch matches them
        /// exactly and with case sensitivity.
        /// </summary>
        public const string ELEMENT_ATTRIBUTE_ATTR = "ElementNumber";
        public const string MESSAGE_ATTRIBUTE_NAME = "Message";
        public const string TAG_NAME_ATTRIBUTE_NAME = "TagName";
        public const string SW_POSITION_ATTRIBUTE_NAME = "SwPosition";
        public const string LABEL_ATTRIBUTE_NAME = "Label";
        public const string SECURITY_LEVEL_ATTRIBUTE_NAME = "Security";
        public const string TAG_MARK_ATTRIBUTE_NAME = "TagMark";
        public const string ALARM_LEVEL_ATTRIBUTE_NAME = "AlarmLevel";
        public const string UPPER_WINDOW_ATTRIBUTE_NAME = "UpperWindow";
        public const string HELP_ATTRIBUTE_NAME = "Help";
        public const string UPPER_EQUIPMENT_ATTRIBUTE_NAME = "UpperEquipment";
        //default pattern
        private string elementNumber = String.Empty;
        private string message = String.Empty;
        private string tagName = String.Empty;
        private string swPositionLabel = "ON,,OFF,ON";
        private int label = 1;
        private int securityLevel = 4;
        private int tagMark = 2;
        private int alarmLevel = 2;
        private string upperWindow = String.Empty;
        private string help = "HW0000";
        private string upperEquipment = String.Empty;
        /// <summary>
        /// Stays null after the parameterless constructor until it is assigned, read from XML, or
        /// created by the indexer setter's fallback branch.
        /// </summary>
        private Alarm alarm;

        /// <summary>
        /// Shared by the constructor, the indexer setter and AnnunciatorData's default element, so
        /// every Alarm made here gets the same tag id, model and status.
        /// </summary>
        internal static readonly int FIXED_TAG_ID = 0;
        public static readonly string FIXED_ALARM_MODEL_NAME = "%AN";
        public static readonly string DEFAULT_ALARM_STATUS_NAME = "ALM";

        /// <summary>
        /// Leaves elementNumber empty and alarm null.
        /// </summary>
        internal AnnunciatorElement()
        {
        }

        /// <summary>
        /// Rejects a null or empty number. The Alarm built here takes tagName while it is still the
        /// empty initial value.
        /// </summary>
        public AnnunciatorElement(string elementNumber)
        {
            if (string.IsNullOrEmpty(elementNumber))
            {
                throw new ArgumentException(
                    "The specified element number for Annunciator Message is invalid.", "elementNumber");
            }

            this.elementNumber = elementNumber;

            alarm = new Alarm();
            alarm.TagID = AnnunciatorElement.FIXED_TAG_ID;
            alarm.TagName = tagName;
            alarm.Model = AnnunciatorElement.FIXED_ALARM_MODEL_NAME;
            alarm.AlarmStatus = AnnunciatorElement.DEFAULT_ALARM_STATUS_NAME;
        }

        /// <summary>
        /// Written as the XML attribute "number" rather than as a child element.
        /// </summary>
        [XmlAttribute(AttributeName = "number", DataType = "string")]
        public string ElementNumber
        {
            get
            {
                return elementNumber;
            }

            set
            {
                elementNumber = value;
            }
        }

        [XmlElement(ElementName = "Message")]
        public string Message
        {
            get
            {
                return message;
            }

            set
            {
                message = value;
            }
        }

        /// <summary>
        /// The setter only changes the field. The Alarm's TagName is not updated to match.
        /// </summary>
        [XmlAttribute(AttributeName = "tagName", DataType = "string")]
        public string TagName
        {
            get
            {
                return tagName;
            }

            set
            {
                tagName = value;
            }
        }

        /// <summary>
        /// The property is SwPosition, but the XML element name is SwPosLabel.
        /// </summary>
        [XmlElement(ElementName = "SwPosLabel")]
        public string SwPosition
        {
            get
            {
                return swPositionLabel;
            }

            set
            {
                swPositionLabel = value;
            }
        }

        [XmlElement(ElementName = "Label")]
        public int Label
        {
            get
            {
                return label;
            }

            set
            {
                label = value;
            }
        }

        [XmlElement(ElementName = "SecLv")]
        public int Security
        {
            get
            {
                return securityLevel;
            }

            set
            {
                securityLevel = value;
            }
        }

        [XmlElement(ElementName = "TagMark")]
        public int TagMark
        {
            get
            {
                return tagMark;
            }

            set
            {
                tagMark = value;
            }
        }

        [XmlElement(ElementName = "AlarmLv")]
        public int AlarmLevel
        {
            get
            {
                return alarmLevel;
            }

            set
            {
                alarmLevel = value;
            }
        }

        [XmlElement(ElementName = "UpperWin")]
        public string UpperWindow
        {
            get
            {
                return upperWindow;
            }

            set
            {
                upperWindow = value;
            }
        }

        [XmlElement(ElementName = "Help")]
        public string Help
        {
            get
            {
                return help;
            }

            set
            {
                help = value;
            }
        }

        [XmlElement(ElementName = "UpperEquipment")]
        public string UpperEquipment
        {
            get
            {
                return upperEquipment;
            }

            set
            {
                upperEquipment = value;
            }
        }

        /// <summary>
        /// May be set to null. The indexer checks for null before using it.
        /// </summary>
        public Alarm Alarm
        {
            get
            {
                return alarm;
            }

            set
            {
                alarm = value;
            }
        }

        /// <summary>
        /// The getter returns the typed fields boxed. For example, this["Security"] gives the int 4
        /// on a new element. Any other name is looked up in the Alarm, and the attribute's Value
        /// object is returned.
        /// </summary>
        public object this[string attributeName]
        {
            get
            {
                switch (attributeName)
                {
                    case ELEMENT_ATTRIBUTE_ATTR:
                        return ElementNumber;
                    case MESSAGE_ATTRIBUTE_NAME:
                        return Message;
                    case TAG_NAME_ATTRIBUTE_NAME:
                        return TagName;
                    case SW_POSITION_ATTRIBUTE_NAME:
                        return SwPosition;
                    case LABEL_ATTRIBUTE_NAME:
                        return Label;
                    case SECURITY_LEVEL_ATTRIBUTE_NAME:
                        return Security;
                    case TAG_MARK_ATTRIBUTE_NAME:
                        return TagMark;
                    case ALARM_LEVEL_ATTRIBUTE_NAME:
                        return AlarmLevel;
                    case UPPER_WINDOW_ATTRIBUTE_NAME:
                        return UpperWindow;
                    case HELP_ATTRIBUTE_NAME:
                        return Help;
                    case UPPER_EQUIPMENT_ATTRIBUTE_NAME:
                        return UpperEquipment;
                    default:
                        // Null comes back both when there is no Alarm and when the Alarm has no
                        // attribute of that name, so callers cannot tell the two cases apart.
                        if (this.alarm != null)
                        {
                            DataModel.AlarmProfile.AlarmAttribute attr = this.Alarm[attributeName];
                            if (attr != null)
                            {
                                return attr.Value;
                            }
                        }
                        return null;
                }
            }

            set
            {
                // Null becomes an empty string. String fields then receive "", while the int
                // fields throw a FormatException, because Convert.ToInt32 of "" does not parse.
                if (value == null)
                {
                    value = String.Empty;
                }

                switch (attributeName)
                {
                    case ELEMENT_ATTRIBUTE_ATTR:
                        // ToString stores the text form of any object. For example, the int 7
                        // becomes "7".
                        ElementNumber = value.ToString();
                        break;
                    case MESSAGE_ATTRIBUTE_NAME:
                        Message = value.ToString();
                        break;
                    case TAG_NAME_ATTRIBUTE_NAME:
                        TagName = value.ToString();
                        break;
                    case SW_POSITION_ATTRIBUTE_NAME:
                        SwPosition = value.ToString();
                        break;
                    case LABEL_ATTRIBUTE_NAME:
                        // The invariant culture governs parsing. "3" gives 3, the double 2.5
                        // rounds to 2, "abc" throws FormatException, and a value beyond the int
                        // range throws OverflowException.
                        Label = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                        break;
                    case SECURITY_LEVEL_ATTRIBUTE_NAME:
                        Security = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                        break;
                    case TAG_MARK_ATTRIBUTE_NAME:
                        TagMark = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                        break;
                    case ALARM_LEVEL_ATTRIBUTE_NAME:
                        AlarmLevel = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                        break;
                    case UPPER_WINDOW_ATTRIBUTE_NAME:
                        UpperWindow = value.ToString();
                        break;
                    case HELP_ATTRIBUTE_NAME:
                        Help = value.ToString();
                        break;
                    case UPPER_EQUIPMENT_ATTRIBUTE_NAME:
                        UpperEquipment = value.ToString();
                        break;
                    // Any name not matched above is treated as an alarm attribute. A missing Alarm
                    // is created with the fixed tag id, model and status, but without a TagName,
                    // unlike the one the constructor builds. An existing attribute has its Value
                    // replaced, so repeated sets of the same name do not add duplicates. The
                    // object is stored as is, not as its string form.
                    default:
                        if (this.alarm == null)
                        {
                            alarm = new Alarm();
                            alarm.TagID = AnnunciatorElement.FIXED_TAG_ID;
                            alarm.Model = AnnunciatorElement.FIXED_ALARM_MODEL_NAME;
                            alarm.AlarmStatus = AnnunciatorElement.DEFAULT_ALARM_STATUS_NAME;
                        }

                        DataModel.AlarmProfile.AlarmAttribute attr = this.Alarm[attributeName];
                        if (attr != null)
                        {
                            attr.Value = value;
                        }
                        else
                        {
                            this.Alarm.AlarmAttributes.Add(
                                new DataModel.AlarmProfile.AlarmAttribute(attributeName, value));
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Returns false for null. ElementNumber is compared unless ignoreElementNumber is true,
        /// which lets entries "1" and "2" with identical settings match. The string comparisons are
        /// ordinal, so null and "" differ.
        /// </summary>
        public bool IsAnnunciatorDataEqual(AnnunciatorElement other, bool ignoreElementNumber = false)
        {
            if (other == null)
            {
                return false;
            }
            if (!ignoreElementNumber && this.ElementNumber != other.ElementNumber)
            {
                return false;
            }

            // The Alarm and its attributes are not compared, so elements that differ only in alarm
            // attributes count as equal.
            if (this.Message == other.Message
                && TagName == other.TagName
                && SwPosition == other.SwPosition
                && Label == other.Label
                && Security == other.Security
                && IsDetailSettingsSame(other))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Compares the remaining five display fields. It is called only after the null check
        /// above, so other is never null here.
        /// </summary>
        private bool IsDetailSettingsSame(AnnunciatorElement other)
        {
            if (TagMark == other.TagMark
                && AlarmLevel == other.AlarmLevel
                && UpperWindow == other.UpperWindow
                && Help == other.Help
                && UpperEquipment == other.UpperEquipment)
            {
                return true;
            }

            return false;
        }
    }
}
