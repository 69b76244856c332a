using System.Collections.Generic;
using System.IO;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.AlarmProfile
{
    /// <summary>
    /// Defines rules for reading alarm profiles.
    /// </summary>
    public interface IAlarmProfileReader
    {
        /// <summary>
        /// Retrieves alarm profile data from alarm profile store.
        /// </summary>
        /// <param name="alarmProfilesFilePath">Path of the alarm profile file containing alarm profile data.</param>
        /// <returns>
        /// Alarm profile data from alarm profile store.
        /// </returns>
        /// <exception cref="System.ArgumentException"><code>alarmProfilesFilePath</code> is null or empty.</exception> 
        /// <exception cref="System.IO.FileFormatException">The alarm profile file is in invalid format.</exception>
        IList<AlarmProfile> GetAlarmProfiles(string alarmProfilesFilePath);

        /// <summary>
        /// Retrieves alarm profile data from a given stream.
        /// </summary>
        /// <param name="alarmProfilesStream">Stream containing alarm profile data.</param>
        /// <returns>
        /// Alarm profile data from a given stream.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><code>alarmProfilesStream</code> is null.</exception> 
        /// <exception cref="System.IO.FileFormatException">The alarm profile file is in invalid format.</exception>
        IList<AlarmProfile> GetAlarmProfiles(Stream alarmProfilesStream);
    }
}
