using Welbetor.IA.daltaRix.ChronusENG.DataModel.Logging;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Properties;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Switch
{
    /// <summary>
    /// Read Soft switches from the application design file.
    /// </summary>
    public class SwitchAccessor : ISwitchAccessor
    {
        /// <summary>
        /// Load all of Soft switches as <see cref="SoftSwitchData"/>.
        /// </summary>
        /// <param name="path">
        /// A string contains path of the module rule file.
        /// </param>
        /// <returns>
        /// Soft switch data as <see cref="SoftSwitchData"/>
        /// </returns>
        public SoftSwitchData Load(string path)
        {
            // The file is opened for shared reading, so other readers may hold it open at the same
            // time.
            SoftSwitchData swData = null;
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                swData = this.Load(stream);
            }

            return swData;
        }

        /// <summary>
        /// Load all of Soft switches as <see cref="SoftSwitchData"/>.
        /// </summary>
        /// <param name="stream">
        /// A stream containing the compressed soft switch data.
        /// </param>
        /// <returns>
        /// Soft switch data as <see cref="SoftSwitchData"/>
        /// </returns>
        public SoftSwitchData Load(Stream stream)
        {
            SoftSwitchData switches = null;
            // Disposing the GZip stream also closes the caller's stream.
            using (var gzStream = new GZipStream(stream, CompressionMode.Decompress))
            {
                var serializer = new XmlSerializer(typeof(SoftSwitchData));
                // The as cast gives null if the root element is of another type; bad data makes
                // Deserialize throw instead.
                switches = serializer.Deserialize(gzStream) as SoftSwitchData;
            }

            return switches;
        }

        /// <summary>
        /// Save the <see cref="SoftSwitchData"/> to the application design file.
        /// </summary>
        /// <param name="path">
        /// A string contains the path of the module rules file.
        /// </param>
        /// <param name="switches">
        /// Soft switch data.
        /// </param>
        public void Save(string path, SoftSwitchData switches)
        {
            try
            {
                // FileMode.Create truncates any existing file before writing, so a failure in the
                // middle leaves a partial or empty file.
                using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    Save(stream, switches);
                }
            }
            catch (Exception e)
            {
                // The failure is logged and then rethrown, so callers still see the original
                // exception.
                LoggingManager.Instance.LogMessage(
                    string.Format(CultureInfo.InvariantCulture, Resources.SavingFailure, path, e.ToString()),
                    MessageLevel.Error);
                throw;
            }
        }

        private static void Save(Stream stream, SoftSwitchData switches)
        {
            // The XML writer is disposed before the GZip stream, so all XML is flushed before the
            // compressed footer is written.
            using (GZipStream gzStream = new GZipStream(stream, CompressionMode.Compress))
            {
                Save(gzStream, switches);
            }
        }

        private static void Save(GZipStream gzStream, SoftSwitchData switches)
        {
            var settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = Encoding.UTF8;
            using (XmlWriter writer = XmlWriter.Create(gzStream, settings))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(SoftSwitchData));
                serializer.Serialize(writer, switches);
            }
        }
    }
}
