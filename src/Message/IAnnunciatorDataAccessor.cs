using System.Collections.Generic;
using System.IO;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Message
{
    /// <summary>
    /// Provides access to the AnnunciatorData.
    /// </summary>
    public interface IAnnunciatorDataAccessor
    {
        /// <summary>
        /// Saves the AnnunciatorData.
        /// </summary>
        /// <param name="annunciatorData">The AnnunciatorData</param>
        /// <param name="fullFilePath">The file full path to be saved</param>
        void Save(AnnunciatorData annunciatorData, string fullFilePath);

        /// <summary>
        /// Reads the AnnunciatorData.
        /// </summary>
        /// <param name="fullFilePath">The file full path to be read</param>
        /// <returns>The AnnunciatorData</returns>
        AnnunciatorData Read(string fullFilePath);

        /// <summary>
        /// Reads the AnnunciatorData.
        /// </summary>
        /// <param name="stream">The stream to be read</param>
        /// <returns>The AnnunciatorData</returns>
        AnnunciatorData Read(Stream stream);

        /// <summary>
        /// Reads the alarm profile file name and registration date.
        /// </summary>
        /// <param name="fullFilePath">The file full path to be read</param>
        /// <returns>A list in which Key is the alarm profile file name, and value is the registration date ("yyyyMMddHHmm")</returns>
        Dictionary<string, ulong> ReadUsedAlarmProfiles(string fullFilePath);

        /// <summary>
        /// Reads the alarm profile file name and registration date.
        /// </summary>
        /// <param name="stream">The stream to be read</param>
        /// <returns>A list in which Key is the alarm profile file name, and value is the registration date ("yyyyMMddHHmm")</returns>
        Dictionary<string, ulong> ReadUsedAlarmProfiles(Stream stream);
    }
}
