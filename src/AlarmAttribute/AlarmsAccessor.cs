using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Common;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Properties;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.AlarmAttribute
{
    /// <summary>
    /// This class is used to get alarm attributes by reading given XML file.
    /// </summary>
    public class AlarmsAccessor : AlarmsReader, IAlarmsAccessor
    {
        /// <summary>
        /// The setpoint file path is only needed by GetAlarmSetpointInfo and is checked there, not
        /// here.
        /// </summary>
        public AlarmsAccessor(string alarmSetpointFilePath)
            : base(alarmSetpointFilePath)
        {
            
        }

        /// <summary>
        /// This method will save given alarms to an XML file.
        /// </summary>
        /// <param name="alarmAttributesFilePath"></param>
        /// <param name="alarms"></param>
        public void SaveAlarmAttributes(string alarmAttributesFilePath, List<Alarm> alarms)
        {
            if (string.IsNullOrEmpty(alarmAttributesFilePath))
            {

				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Properties.Resources.CannotNullOrEmpty, "alarmAttributesFilePath"));
            }
            if (alarms == null)
            {
                throw new ArgumentNullException("alarms");
            }

			// Overwrites the whole file with the given list; an empty list produces a file with no
			// alarms.
			IXmlSerializer<List<Alarm>> saver = new XmlSerializer<List<Alarm>>();
            var settings = new XmlWriterSettings()
            {
                Indent = true,
                NewLineHandling = NewLineHandling.Entitize
            };

            saver.Save(alarms, alarmAttributesFilePath, settings);
        }

        
        /// <summary>
        /// This method will save a history file containing a new unique ID.
        /// </summary>
        /// <param name="historyFilePath">History file path</param>
        public void SaveAlarmHistoryFile(string historyFilePath)
        {
            if (string.IsNullOrEmpty(historyFilePath))
            {

				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Properties.Resources.CannotNullOrEmpty, "historyFilePath"));
            }

			// Truncates any existing file; every call writes a new GUID, in upper case, with no
			// trailing newline.
			using (var writer = new StreamWriter(historyFilePath))
            {
                string uniqueID = Guid.NewGuid().ToString().ToUpperInvariant();
                writer.Write(uniqueID);
                writer.Flush();
            }
        }
    }
}
