/*
 * Writes alarm profiles to an XML file in the layout that AlarmProfileReader parses, using the
 * inherited name constants so both sides stay in step. The root AlarmProfiles element holds one
 * AlarmProfile element per profile, each with ID and Revision attributes. Each AlarmAttribute
 * element carries a Name attribute and a Value child element. Both arguments are checked before
 * the file is opened, so a rejected call leaves any existing file untouched.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.AlarmProfile
{
    /// <summary>
    /// Implements the IAlarmProfileAccessor interface
    /// by reading alarm profiles from AlarmProfile.xml and saving those alarm profiles back to XML.
    /// </summary>
    public class AlarmProfileAccessor : AlarmProfileReader, IAlarmProfileAccessor
    {
        public void SaveAlarmProfiles(IList<AlarmProfile> alarmProfiles, string alarmProfilesFilePath)
        {
            if (alarmProfiles == null)
            {
                throw new ArgumentNullException("alarmProfiles");
            }
            if (string.IsNullOrEmpty(alarmProfilesFilePath))
            {

				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Properties.Resources.CannotNullOrEmpty, "alarmProfilesFilePath"));
            }
            var settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = System.Text.Encoding.UTF8;
            // Entitize escapes line breaks inside values so they are not normalized away when the
            // file is read back.
            settings.NewLineHandling = System.Xml.NewLineHandling.Entitize;
            using (XmlWriter writer = XmlWriter.Create(alarmProfilesFilePath, settings))
            {
                writer.WriteStartDocument(true);
                writer.WriteStartElement(AlarmProfileReader.AlarmProfiles);

                foreach (AlarmProfile alarmProfile in alarmProfiles)
                {
                    writer.WriteStartElement(AlarmProfileReader.AlarmProfile);
                    writer.WriteAttributeString(AlarmProfileReader.AlarmProfileID, alarmProfile.AlarmProfileID);
                    // The revision is written as invariant-culture digits, which the reader parses
                    // back with ulong.TryParse.
                    writer.WriteAttributeString(AlarmProfileReader.AlarmProfileRevision,
                        alarmProfile.AlarmProfileRevision.ToString(CultureInfo.InvariantCulture));

                    // Attributes are written in dictionary enumeration order, and every value
                    // becomes text, so a reload returns each value as a string.
                    foreach (AlarmAttribute attribute in alarmProfile.Attributes.Values)
                    {
                        writer.WriteStartElement(AlarmProfileReader.AlarmAttribute);
                        writer.WriteAttributeString(AlarmProfileReader.AlarmAttributeName, attribute.Name);
                        writer.WriteStartElement(AlarmProfileReader.AlarmAttributeValue);
                        // A null attribute value is written as an empty Value element.
                        writer.WriteString(attribute.Value?.ToString());
                        writer.WriteEndElement();

                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }
    }
}
