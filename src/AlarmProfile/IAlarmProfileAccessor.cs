using System.Collections.Generic;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.AlarmProfile
{
    /// <summary>
    /// Defines rules for reading/writing alarm profiles.
    /// </summary>
    public interface IAlarmProfileAccessor : IAlarmProfileReader
    {
        /// <summary>
        /// Saves alarm profile data from alarm profile collection to alarm profile store.
        /// </summary>
        /// <param name="alarmProfiles">Alarm profile collection to save.</param>
        /// <param name="alarmProfilesFilePath">Path of the alarm profile file to write.</param>
        void SaveAlarmProfiles(IList<AlarmProfile> alarmProfiles, string alarmProfilesFilePath);
    }
}
