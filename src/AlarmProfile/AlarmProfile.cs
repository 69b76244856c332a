using System.Collections.Generic;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.AlarmProfile
{
    /// <summary>
    /// AlarmProfile.cs contains model element elements of AlarmProfile class. VP releated valeus.
    /// </summary>
    public class AlarmProfile
    {
        private string alarmProfileID;
        private ulong alarmProfileRevision;
        private Dictionary<string, AlarmAttribute> attributes;
        private const string attributeAlarmProfileName = "ALARM_PROFILE_NAME";

        /// <summary>
        /// Constructor create AlarmProfile with a given ID value
        /// </summary>
        /// <param name="alarmProfileID">AlarmProfileID string.</param>
        public AlarmProfile(string alarmProfileID)
        {
            this.alarmProfileID = alarmProfileID;
        }

        /// <summary>
        /// Gets the alarm profile ID of AlarmProfile.
        /// </summary>
        public string AlarmProfileID
        {
            get { return this.alarmProfileID; }
        }

        /// <summary>
        /// Gets or sets the alarm profile revision of AlarmProfile.
        /// </summary>
        public ulong AlarmProfileRevision
        {
            get { return this.alarmProfileRevision; }
            set { this.alarmProfileRevision = value; }
        }

        /// <summary>
        /// Gets or sets the alarm profile name of AlarmProfile.
        /// </summary>
        public string AlarmProfileName
        {
            get
            {
                // Returns an empty string, never null, when the name attribute is absent or holds
                // null.
                object value = this[AlarmProfile.attributeAlarmProfileName];
                return (value != null) ? value.ToString() : string.Empty;
            }
            // Setting the name has no effect unless the profile already has a name attribute; see
            // the indexer setter.
            set { this[AlarmProfile.attributeAlarmProfileName] = value; }
        }

        /// <summary>
        /// Gets the collection of alarm attributes for this alarm profile.
        /// </summary>
        public Dictionary<string, AlarmAttribute> Attributes
        {
            get
            {
                // Created lazily so that an empty profile never returns a null collection.
                if (this.attributes == null)
                {
                    this.attributes = new Dictionary<string, AlarmAttribute>();
                }

                return this.attributes;
            }
        }

        /// <summary>
        /// Gets or sets the specified alarm attribute of this alarm profile.
        /// </summary>
        /// <param name="attributeName">Name of the alarm attribute.</param>
        /// <returns></returns>
        public object this[string attributeName]
        {
            get
            {
                AlarmAttribute attribute;
                // A missing attribute and an attribute whose value is null both read as null.
                return (this.Attributes.TryGetValue(attributeName, out attribute)) ? attribute.Value : null;
            }
            set
            {
                AlarmAttribute attribute;
                // Only existing attributes are updated; assigning to an unknown name is silently
                // ignored and adds nothing.
                if (this.Attributes.TryGetValue(attributeName, out attribute))
                {
                    attribute.Value = value;
                }
            }
        }
    }
}
