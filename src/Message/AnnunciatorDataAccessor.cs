/*
 * Writes AnnunciatorData as gzip-compressed, indented UTF-8 XML and reads it back, and can list
 * the alarm profile IDs and revisions that the elements reference. Saving by path opens the file,
 * wraps it in a GZipStream and then an XmlWriter, and serializes. Reading by path opens the file
 * and passes the stream to Read(Stream), which inflates and deserializes. Path and lookup failures
 * are logged through LoggingManager and rethrown as ArgumentException, and access failures as
 * SecurityException. Any exception not listed in a catch passes through without logging. The
 * ReadUsedAlarmProfiles overloads read the data first, so they fail in the same ways as Read.
 */
using Welbetor.IA.daltaRix.ChronusENG.DataModel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Logging;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Message
{
    public class AnnunciatorDataAccessor : IAnnunciatorDataAccessor
    {
        /// <summary>
        /// Attribute names that ReadUsedAlarmProfiles searches for in each element's Alarm.
        /// </summary>
        private const string attributeAlarmProfileID = "ALARM_PROFILE_ID";
        private const string attributeAlarmProfileRevision = "ALARM_PROFILE_REVISION";

        /// <summary>
        /// The path is checked before the data, so a call with an empty path and null data throws
        /// ArgumentException. FileMode.Create truncates an existing file, and FileShare.None keeps
        /// other openers out while the file is written.
        /// </summary>
        public void Save(AnnunciatorData annunciatorData, string fullFilePath)
        {
            if (string.IsNullOrEmpty(fullFilePath))
            {
                throw new ArgumentException(
                    "The specified file path for Annunciator Message Data is invalid.", "fullFilePath");
            }

            if (annunciatorData == null)
            {
                throw new ArgumentNullException("annunciatorData");
            }

            try
            {
                using (FileStream fs = new FileStream(
                           fullFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                {
                    Save(annunciatorData, fs);
                }
            }
            catch (InvalidOperationException ex)
            {
                // XmlSerializer reports serialization failures as InvalidOperationException. This
                // one is logged with the path and rethrown by a bare throw, which keeps the
                // original exception and stack trace.
                LoggingManager.Instance.LogMessage(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "The current xml cannot be serialized. Xml: {0}  ({1})",
                        fullFilePath,
                        ex.Message),
                    MessageLevel.Error);

                throw;
            }
            catch (NotSupportedException ex)
            {
                LoggingManager.Instance.LogMessage(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "The file path expression is not supported. ({0})", ex.Message),
                    MessageLevel.Error);

                // Converted so the caller sees a bad path as an argument error, with the original
                // exception kept as the inner exception.
                throw new ArgumentException(ex.Message, ex);
            }
            catch (PathTooLongException ex)
            {
                LoggingManager.Instance.LogMessage(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "The file path expression is too long. ({0})", ex.Message),
                    MessageLevel.Error);

                throw new ArgumentException(ex.Message, ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                LoggingManager.Instance.LogMessage(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "The unauthorized access is executed. ({0})",
                        ex.Message),
                    MessageLevel.Error);

                // Access denial on the file is surfaced as a SecurityException that wraps the
                // original.
                throw new SecurityException(ex.Message, ex);
            }
        }

        /// <summary>
        /// The GZipStream is created without leaveOpen, so disposing it writes the gzip trailer and
        /// also closes fileStream. The outer using in the public Save then disposes a stream that
        /// is already closed.
        /// </summary>
        private void Save(AnnunciatorData annunciatorData, FileStream fileStream)
        {
            using (GZipStream outputGzStream = new GZipStream(fileStream, CompressionMode.Compress, false))
            {
                Save(annunciatorData, outputGzStream);
            }
        }

        private void Save(AnnunciatorData annunciatorData, GZipStream outputGzStream)
        {
            // Entitize writes newline characters in text content as character references, so they
            // are not normalized when the file is read back.
            XmlWriterSettings setting = new XmlWriterSettings();
            setting.Indent = true;
            setting.Encoding = System.Text.Encoding.UTF8;
            setting.NewLineHandling = NewLineHandling.Entitize;

            // The XmlWriter is disposed before the GZipStream around it, so all XML bytes reach
            // the compressor before the trailer is written.
            using (XmlWriter writer = XmlWriter.Create(outputGzStream, setting))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(AnnunciatorData));
                serializer.Serialize(writer, annunciatorData);
            }
        }

        /// <summary>
        /// FileMode.Open requires an existing file. A missing file or directory is logged and
        /// rethrown as ArgumentException. Corrupt gzip data or bad XML raised by Read(Stream) is
        /// not caught here and reaches the caller unlogged.
        /// </summary>
        public AnnunciatorData Read(string fullFilePath)
        {
            if (string.IsNullOrEmpty(fullFilePath))
            {
                throw new ArgumentException(
                    "The specified file path for Annunciator Message is invalid.", "fullFilePath");
            }

            AnnunciatorData message = null;

            try
            {
                // FileShare.None makes the open fail with an IOException if another handle already
                // has the file open. That exception is not caught here.
                using (FileStream fs = new FileStream(
                           fullFilePath, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    message = Read(fs);
                }
            }
            catch (NotSupportedException ex)
            {
                LoggingManager.Instance.LogMessage(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "The file path expression is not supported. ({0})", ex.Message),
                    MessageLevel.Error);

                throw new ArgumentException(ex.Message, ex);
            }
            catch (PathTooLongException ex)
            {
                LoggingManager.Instance.LogMessage(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "The file path expression is too long. ({0})", ex.Message),
                    MessageLevel.Error);

                throw new ArgumentException(ex.Message, ex);
            }
            catch (FileNotFoundException ex)
            {
                LoggingManager.Instance.LogMessage(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "It cannot find actual file with the file {0}. ({1})", fullFilePath, ex.Message),
                    MessageLevel.Error);

                throw new ArgumentException(ex.Message, ex);
            }
            catch (DirectoryNotFoundException ex)
            {
                LoggingManager.Instance.LogMessage(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "It cannot find actual directory with the file {0}. ({1})", fullFilePath, ex.Message),
                    MessageLevel.Error);

                throw new ArgumentException(ex.Message, ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                LoggingManager.Instance.LogMessage(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "The unauthorized access is executed. ({0})",
                        ex.Message),
                    MessageLevel.Error);

                throw new SecurityException(ex.Message, ex);
            }

            return message;
        }

        /// <summary>
        /// The GZipStream is created without leaveOpen, so the caller's stream is closed when this
        /// returns. The stream must be positioned at the start of gzip data.
        /// </summary>
        public AnnunciatorData Read(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            AnnunciatorData message = null;

            using (GZipStream inflater = new GZipStream(stream, CompressionMode.Decompress))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(AnnunciatorData));
                // The as cast yields null instead of throwing when the result is not an
                // AnnunciatorData.
                message = serializer.Deserialize(inflater) as AnnunciatorData;
            }

            return message;
        }

        /// <summary>
        /// Lets every exception from Read(string) pass through.
        /// </summary>
        public Dictionary<string, ulong> ReadUsedAlarmProfiles(string fullFilePath)
        {
            AnnunciatorData message = this.Read(fullFilePath);

            return ReadUsedAlarmProfiles(message);
        }

        /// <summary>
        /// Closes the supplied stream, because Read(Stream) does.
        /// </summary>
        public Dictionary<string, ulong> ReadUsedAlarmProfiles(Stream stream)
        {
            AnnunciatorData message = this.Read(stream);

            return ReadUsedAlarmProfiles(message);
        }

        /// <summary>
        /// Maps each profile ID to a revision by assigning through the indexer, so a repeated ID
        /// overwrites the earlier revision rather than throwing. For example, elements carrying
        /// (P1, "3") and then (P1, "5") give {P1: 5}. An empty Elements list gives an empty
        /// dictionary.
        /// </summary>
        private Dictionary<string, ulong> ReadUsedAlarmProfiles(AnnunciatorData annData)
        {
            Dictionary<string, ulong> uniqueProfileList = new Dictionary<string, ulong>();

            foreach (AnnunciatorElement element in annData.Elements)
            {
                DataModel.AlarmAttribute.Alarm alarm = element.Alarm;

                // Name matching is ordinal and case-sensitive; a missing Alarm or attribute gives
                // null through the ?. operator, and the element is skipped.
                var profileId = alarm?.AlarmAttributes.Find(x => x.Name.Equals(attributeAlarmProfileID))?.Value;
                var profileRevision = alarm?.AlarmAttributes.Find(x => x.Name.Equals(attributeAlarmProfileRevision))?.Value;
                ulong revision;


                // Values are compared and parsed through ToString. An element is dropped when its
                // ID is empty or its revision does not parse as a ulong: "12" gives 12, but "-1",
                // "3.0" or "abc" are skipped.
                if (profileId != null && !profileId.ToString().Equals(string.Empty) && profileRevision != null &&
                    ulong.TryParse(profileRevision.ToString(), out revision))
                {
                    uniqueProfileList[profileId.ToString()] = revision;
                }
            }

            return uniqueProfileList;
        }
    }
}
