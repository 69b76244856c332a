using Welbetor.IA.daltaRix.ChronusENG.DataModel.AlarmProfile;
using System.Collections.Generic;
using System.IO;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.AlarmAttribute
{
    /// <summary>
    /// Defines ruels for importing alarms from a XML file.
    /// </summary>
    public interface IAlarmsReader
    {
        /// <summary>
        /// This method will return all alarm profiles that belonging to alarms in a given XML file.
        /// </summary>
        /// <param name="alarmAttributesFilePath"></param>
        /// <returns>Dictionary<string,ulong> Key : Alarm Profile ID , Value: Alarm Profile Revision</returns>
        Dictionary<string, ulong> ReadUsedAlarmProfiles(string alarmAttributesFilePath);

        /// <summary>
        /// This method will return all alarm profiles that belonging to alarms in a given XML file.
        /// </summary>
        /// <param name="alarmAttributesStream"></param>
        /// <returns>Dictionary<string,ulong> Key : Alarm Profile ID , Value: Alarm Profile Revision</returns>
        Dictionary<string, ulong> ReadUsedAlarmProfiles(Stream alarmAttributesStream);

        /// <summary>
        /// This method will return alarms from a given XML file.
        /// </summary>
        /// <param name="alarmAttributesFilePath"></param>
        /// <returns></returns>
        List<Alarm> ReadAlarmAttributes(string alarmAttributesFilePath);

        /// <summary>
        /// This method will return alarms from a given stream.
        /// </summary>
        /// <param name="alarmAttributesStream"></param>
        /// <returns></returns>
        List<Alarm> ReadAlarmAttributes(Stream alarmAttributesStream);

        /// <summary>
        /// This method will return the alarm setpoints info corresponding to given IAWS model and alarm status.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="alarmStatus"></param>
        /// <returns></returns>
        AlarmSetpointInfo GetAlarmSetpointInfo(string model, string alarmStatus);
    }
}
