using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Common;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.AlarmProfile;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.AlarmAttribute
{
    /// <summary>
    /// This class is used to get alarm attributes by reading given XML file.
    /// </summary>
    public class AlarmsReader : IAlarmsReader
    {
        /// <summary>
        /// Attribute names whose values identify the alarm profile and revision each alarm uses.
        /// </summary>
        private const string attributeAlarmProfileID = "ALARM_PROFILE_ID";
        private const string attributeAlarmProfileRevision = "ALARM_PROFILE_REVISION";
        private string alarmSetpointFilePath;
        /// <summary>
        /// Loaded once on first lookup and then reused; changes to the file after that are not seen
        /// by this instance.
        /// </summary>
        private IList<AlarmSetpointInfo> alarmSetpointInfos;

        public AlarmsReader(string alarmSetpointFilePath = null)
        {
            this.alarmSetpointFilePath = alarmSetpointFilePath; 
        }
		
		/// <summary>
        /// This method will return all alarm profiles that belonging to alarms in a given XML file.
        /// </summary>
        /// <param name="alarmAttributesFilePath"></param>
        /// <returns></returns>
        public Dictionary<string, ulong> ReadUsedAlarmProfiles(string alarmAttributesFilePath)
        {
            List<Alarm> alarms = this.ReadAlarmAttributes(alarmAttributesFilePath);
            return ExtractUsedAlarmProfileIds(alarms);
        }

        /// <summary>
        /// This method will return all alarm profiles that belonging to alarms in a given stream.
        /// </summary>
        /// <param name="alarmAttributesStream"></param>
        /// <returns></returns>
        public Dictionary<string, ulong> ReadUsedAlarmProfiles(Stream alarmAttributesStream)
        {
            List<Alarm> alarms = this.ReadAlarmAttributes(alarmAttributesStream);
            return ExtractUsedAlarmProfileIds(alarms);
        }

        /// <summary>
        /// This method will return alarms from given XML file
        /// </summary>
        /// <param name="alarmAttributesFilePath"></param>
        /// <returns></returns>
        public List<Alarm> ReadAlarmAttributes(string alarmAttributesFilePath)
        {
            if (string.IsNullOrEmpty(alarmAttributesFilePath))
            {
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Properties.Resources.CannotNullOrEmpty, "alarmAttributesFilePath"));
            }

            IXmlSerializer<List<Alarm>> loader = new XmlSerializer<List<Alarm>>();
            var loadedAlarms = loader.Load(alarmAttributesFilePath);

            // Freshly loaded alarms are marked Clean so that only later edits mark them as
            // changed.
            SetAlarmInitialState(loadedAlarms, DataState.Clean);
  
            return loadedAlarms;
        }

        /// <summary>
        /// This method will return alarms from given stream
        /// </summary>
        /// <param name="alarmAttributesStream"></param>
        /// <returns></returns>
        public List<Alarm> ReadAlarmAttributes(Stream alarmAttributesStream)
        {
            if (alarmAttributesStream == null || alarmAttributesStream == Stream.Null)
            {
                throw new ArgumentNullException("alarmAttributesStream");
            }

            IXmlSerializer<List<Alarm>> loader = new XmlSerializer<List<Alarm>>();
            var loadedAlarms = loader.Load(alarmAttributesStream);

            SetAlarmInitialState(loadedAlarms, DataState.Clean);

            return loadedAlarms;
        }

		/// <summary>
        /// This method will return the alarm setpoints info corresponding to given IAWS model and alarm status.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="alarmStatus"></param>
        /// <returns></returns>
        public AlarmSetpointInfo GetAlarmSetpointInfo(string model, string alarmStatus)
        {
            if (string.IsNullOrEmpty(alarmSetpointFilePath))
            {
                // Readers built without a setpoint path can load alarms but cannot look up
                // setpoints.
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Properties.Resources.CannotNullOrEmpty, "alarmSetpointFilePath"));
            }

            if (alarmSetpointInfos == null)
            {
				IXmlSerializer<List<AlarmSetpointInfo>> xmlSerializer = new XmlSerializer<List<AlarmSetpointInfo>>();
                alarmSetpointInfos = xmlSerializer.Load(alarmSetpointFilePath);     
            }

            // Exact, case-sensitive match on both keys; returns null when no entry matches, and
            // the first entry when several do.
            return alarmSetpointInfos.FirstOrDefault(a => a.Model.Equals(model) && a.AlarmStatus.Equals(alarmStatus));
        }

        #region Private

        /// <summary>
        /// Extracts Alarm Profile IDs from given Alarms
        /// </summary>
        /// <param name="alarms">List of alarms</param>
        /// <returns>Alarm Profile ID List</returns>
        private Dictionary<string, ulong> ExtractUsedAlarmProfileIds(List<Alarm> alarms)
        {
            Dictionary<string, ulong> alarmProfileIds = new Dictionary<string, ulong>();
            foreach (Alarm alarm in alarms)
            {
                // Find returns null when an alarm has no such attribute, and ?. then gives null.
                Object alarmProfileIdValue = alarm.AlarmAttributes.Find(x => x.Name.Equals(attributeAlarmProfileID))?.Value;
                Object alarmProfileRevisionValue = alarm.AlarmAttributes.Find(x => x.Name.Equals(attributeAlarmProfileRevision))?.Value;
                // Alarms without a profile ID or revision, with an empty profile ID or with a
                // revision that does not parse as ulong are skipped.
                if (alarmProfileIdValue != null && !alarmProfileIdValue.ToString().Equals(string.Empty)
                    && alarmProfileRevisionValue != null)
                {
                    ulong alarmProfileRevisionNumber;
                    if (ulong.TryParse(alarmProfileRevisionValue.ToString(), out alarmProfileRevisionNumber))
                    {
                        // If several alarms use the same profile ID, the last one read sets the
                        // revision; e.g. revisions 3 then 5 for ID "A" give A→5.
                        alarmProfileIds[alarmProfileIdValue.ToString()] = alarmProfileRevisionNumber;
                    }
                }
            }
            return alarmProfileIds;
        }

        private void SetAlarmInitialState(List<Alarm> alarms, DataState state)
        {
            // A null list is tolerated so a failed or empty load does not throw here.
            if (alarms != null)
            {
                foreach (Alarm alarm in alarms)
                {
					alarm.State = state;
                }
            }
        }
        #endregion
    }
}
