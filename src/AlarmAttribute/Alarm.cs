using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Xml.Serialization;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Common;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.AlarmAttribute
{
    /// <summary>
    /// Defines the alarm data model.
    /// AlarmEditor class holds the specific details of each Alarm.
    /// Each alarms attributes are stored into AlarmAttributesList class.
    /// </summary> 
    public class Alarm
    {
		/// <summary>
		/// State is not serialized; readers set it to Clean after loading and the constructor sets
		/// None.
		/// </summary>
		private DataState state;
        private int tagID;
        //default attributes
        private string tagName;
		private string model;
        private string alarmStatus;
        private List<AlarmProfile.AlarmAttribute> alarmAttributes;
        /// <summary>
        /// The parameterless constructor skips all validation, so deserialized alarms may have
        /// empty names or a negative TagID.
        /// </summary>
        internal Alarm()
        {
            //Creates empty AlarmEditor instance for Xml Deserialization
        }

        /// <summary>
        /// Instantiate an AlarmEditor with a given AlarmAttributesList.
        /// </summary>
        /// <param name="tagID">The Alarm ID.  Must be greater than or equal to 0.</param>
        /// <param name="tagName">The Alarm name.  Must not be null or empty.</param>
        /// <param name="model">IAWS tag model which this alarm associated to</param>
        /// <param name="alarmStatus">Alarm status HH,LL,H,L</param>
        /// <exception cref="ArgumentException">Occurs when tagId is less than 0.</exception>
        /// <exception cref="ArgumentException">Occurs when tagName is null or empty.</exception>
        /// <exception cref="ArgumentException">Occurs when model is null or empty.</exception>
        /// <exception cref="ArgumentException">Occurs when alarmStatus is null or empty.</exception>
        public Alarm(int tagID, string tagName, string model, string alarmStatus)
        {
            // Zero is allowed; only negative IDs are rejected.
            if (tagID < 0)
            {
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Properties.Resources.CannotBeLessZero, "tagID"));
            }
            if (string.IsNullOrEmpty(tagName))
            {
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Properties.Resources.CannotNullOrEmpty, "tagName"));
            }
            if (string.IsNullOrEmpty(model))
            {
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Properties.Resources.CannotNullOrEmpty, "model"));
            }
            if (string.IsNullOrEmpty(alarmStatus))
            {
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Properties.Resources.CannotNullOrEmpty, "alarmStatus"));
            }

            this.tagID = tagID;
            this.tagName = tagName;
            this.model = model;
            this.alarmStatus = alarmStatus;

            this.state = DataState.None;
        }

        /// <summary>
        /// Gets the TagID of the alarm
        /// This property is controlled by xml serializer. 
        /// </summary>
        [XmlAttribute(DataType = "int")]
        public int TagID
        {
            get { return this.tagID; }
            set { this.tagID = value; }
        }

        /// <summary>
        /// Gets the tag name of an alarm
        /// This property is controlled by xml serializer. 
        /// </summary>
        [XmlAttribute(DataType = "string")]
        public string TagName
        {
            get { return this.tagName; }
            set { this.tagName = value; }
        }

        /// <summary>
        /// Gets the IAWS tag model of an alarm
        /// This property is controlled by xml serializer. 
        /// </summary>
        [XmlAttribute(DataType = "string")]
        public string Model
        {
            get { return this.model; }
            set { this.model = value; }
        }

        /// <summary>
        /// Gets the Alarm status of an alarm
        /// This property is controlled by xml serializer. 
        /// </summary>
        [XmlAttribute(DataType = "string")]
        public string AlarmStatus
        {
            get { return this.alarmStatus; }
            set { this.alarmStatus = value; }
        }

        /// <summary>
        /// /Returns Alarms item state
        /// This property is not controlled by xml serializer.
        /// </summary>
		[XmlIgnore]
        public DataState State
        {
            get { return this.state; }
            set { this.state = value; }
        }

        /// <summary>
        /// /Returns AlarmAttrubutes property list
        /// This property is controlled by xml serializer.
        /// </summary>        
        public List<AlarmProfile.AlarmAttribute> AlarmAttributes
        {
            get
            {
                // Created lazily so the list is never null, including for alarms deserialized
                // without any attributes.
                if (this.alarmAttributes == null)
                {
                    this.alarmAttributes = new List<AlarmProfile.AlarmAttribute>();
                }

                return this.alarmAttributes;
            }
        }

        /// <summary>
        /// /Returns AlarmAttrubutes property from AlarmAttributesList
        /// This property is not controlled by xml serializer.
        /// </summary>
        /// <param name="attributeName">Name of AlarmAttribute</param>
        /// <returns></returns>
        public AlarmProfile.AlarmAttribute this[string attributeName]
        {
            get
            {
				// Uses the field, not the property, so a lookup does not create the list. Returns
				// the first match by exact ordinal name; null if none.
				if (alarmAttributes != null)
					return alarmAttributes.FirstOrDefault(x => x.Name.Equals(attributeName)); 
				else
					return null;
			}
        }

        /// <summary>
        ///   Determines whether another alarm is equal to this one.
        /// </summary>
        /// <param name="other">The alarm to compare against.</param>
        /// <param name="ignoredAttributeNames">The alarm attribute names which should be ignored.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object" /> is equal to this one; otherwise, <c>false</c>.
        /// </returns>
        public bool IsAlarmAttributesEqual(Alarm other, IList<string> ignoredAttributeNames = null)
        {
            if (other == null)
            {
                return false;
            }

            // Counts include ignored attributes, so two alarms differing only by having an extra
            // ignored attribute still compare unequal.
            if (this.AlarmAttributes.Count != other.AlarmAttributes.Count)
            {
                return false;
            }

            foreach (AlarmProfile.AlarmAttribute attribute in this.AlarmAttributes)
            {
                // Ignored names only skip attributes of this alarm; matching is then done one way,
                // so duplicate names on the other alarm can go unnoticed.
                if (ignoredAttributeNames != null && ignoredAttributeNames.Contains(attribute.Name, StringComparer.Ordinal))
                {
                    continue;
                }

                AlarmProfile.AlarmAttribute otherAttribute =
                    other.AlarmAttributes.FirstOrDefault(a => a.Name.Equals(attribute.Name, StringComparison.InvariantCulture));
                if (otherAttribute == null)
                {
                    return false;
                }

                // Values are compared with object.Equals, so two null values are equal and a
                // string "5" and an int 5 differ.
                if (!object.Equals(attribute.Value, otherAttribute.Value))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
