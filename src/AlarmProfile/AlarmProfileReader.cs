/*
 * Parses an alarm profiles XML document into AlarmProfile objects by walking an XmlReader forward
 * one node at a time. Both GetAlarmProfiles overloads check their argument, open a reader and pass
 * it to ReadAlarmProfiles. Any XmlException raised there is rethrown as FileFormatException. Each
 * nested loop stops at the end element of the level it handles: AlarmProfiles holds AlarmProfile
 * elements, which hold AlarmAttribute elements, which hold a Value element.
 */
using Welbetor.IA.daltaRix.ChronusENG.DataModel.AlarmProfile;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.AlarmProfile
{
    /// <summary>
    /// This class is responsible for reading data from alarm profile source
    /// </summary>
    public class AlarmProfileReader : IAlarmProfileReader
    {
        /// <summary>
        /// These are the file format's element and attribute names. AlarmProfileAccessor writes
        /// with the same constants, so renaming one changes both reading and writing.
        /// </summary>
        protected const string AlarmProfiles = "AlarmProfiles";
        protected const string AlarmProfile = "AlarmProfile";
        protected const string AlarmAttribute = "AlarmAttribute";
        protected const string AlarmProfileID = "ID";
        protected const string AlarmProfileRevision = "Revision";
        protected const string AlarmAttributeName = "Name";
        protected const string AlarmAttributeValue = "Value";

        public IList<AlarmProfile> GetAlarmProfiles(string alarmProfilesFilePath)
        {
            if (string.IsNullOrEmpty(alarmProfilesFilePath))
            {

				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Properties.Resources.CannotNullOrEmpty, "alarmProfilesFilePath"));
			}

			using (XmlReader reader = XmlReader.Create(alarmProfilesFilePath))
            {
                try
                {
                    return this.ReadAlarmProfiles(reader);
                }
                catch (XmlException ex)
                {
                    // Only XmlException is translated, and the message names the file path; other
                    // exceptions, such as ArgumentException from a duplicate attribute name, pass
                    // through unchanged.
                    throw new FileFormatException(string.Format(CultureInfo.CurrentCulture, Properties.Resources.InvalidFormat, alarmProfilesFilePath), ex);
                }
            }
        }

        public IList<AlarmProfile> GetAlarmProfiles(Stream alarmProfilesStream)
        {
            if (alarmProfilesStream == null || alarmProfilesStream == Stream.Null)
            {
                throw new ArgumentNullException("alarmProfilesStream");
            }

            // Default reader settings leave the caller's stream open after the reader is disposed.
            using (XmlReader reader = XmlReader.Create(alarmProfilesStream))
            {
                try
                {
                    return this.ReadAlarmProfiles(reader);
                }
                catch (XmlException ex)
                {
                    // A stream has no path, so the message names AlarmProfile.xml instead.
                    throw new FileFormatException(string.Format(CultureInfo.CurrentCulture, Properties.Resources.InvalidFormat, "AlarmProfile.xml"), ex);
                }
            }
        }

        private List<AlarmProfile> ReadAlarmProfiles(XmlReader xmlReader)
        {
            var alarmProfiles = new List<AlarmProfile>();

            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    if (xmlReader.Name.Equals(AlarmProfiles))
                    {
                        // Children of AlarmProfiles that are not AlarmProfile elements are read
                        // past without effect.
                        while (xmlReader.Read() && !(xmlReader.NodeType == XmlNodeType.EndElement && xmlReader.Name.Equals(AlarmProfiles)))
                        {
                            if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name.Equals(AlarmProfile))
                            {
                                // If the ID attribute is missing, the profile gets a null ID.
                                var alarmProfile = new AlarmProfile(xmlReader.GetAttribute(AlarmProfileID));

                                ulong revision;
                                // A missing or non-numeric revision, or one above ulong.MaxValue,
                                // leaves the revision at 0; for example, "12" gives 12 and "abc"
                                // gives 0.
                                if (ulong.TryParse(xmlReader.GetAttribute(AlarmProfileRevision), out revision))
                                {
                                    alarmProfile.AlarmProfileRevision = revision;
                                }

                                while (xmlReader.Read() && !(xmlReader.NodeType == XmlNodeType.EndElement && xmlReader.Name.Equals(AlarmProfile)))
                                {
                                    if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name.Equals(AlarmAttribute))
                                    {
                                        // If the Name attribute is missing, this is null, and the
                                        // AlarmAttribute constructor then throws
                                        // ArgumentException.
                                        string attributeName = xmlReader.GetAttribute(AlarmAttributeName);

                                        while (xmlReader.Read() && !(xmlReader.NodeType == XmlNodeType.EndElement && xmlReader.Name.Equals(AlarmAttribute)))
                                        {
                                            if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name.Equals(AlarmAttributeValue))
                                            {
                                                // ReadElementContentAsString moves past the Value
                                                // end element, onto the AlarmAttribute end element
                                                // when nothing stands between them; the break
                                                // below keeps the loop's next Read from skipping it.
                                                string attributeValue = xmlReader.ReadElementContentAsString();
                                                var attribute = new AlarmAttribute(attributeName, attributeValue);
                                                // Dictionary.Add throws ArgumentException when a
                                                // profile repeats an attribute name. An
                                                // AlarmAttribute element with no Value element adds
                                                // nothing.
                                                alarmProfile.Attributes.Add(attributeName, attribute);
                                                if (xmlReader.NodeType == XmlNodeType.EndElement && xmlReader.Name.Equals(AlarmAttribute))
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }

                                alarmProfiles.Add(alarmProfile);
                            }
                        }
                    }
                    else
                    {
                        // Any element found outside an AlarmProfiles element, including a
                        // differently named root, raises XmlException, which the public methods
                        // rewrap as FileFormatException.
                        throw new XmlException();
                    }
                }
            }

            // A document with an empty AlarmProfiles element returns an empty list.
            return alarmProfiles;
        }
    }
}
