using System.Collections.Generic;
using System.IO;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Message
{
    /// <summary>
    /// Provides access to the OperatorGuideData.
    /// </summary>
    public interface IOperatorGuideDataAccessor
    {
        /// <summary>
        /// Saves the OperatorGuideData.
        /// </summary>
        /// <param name="operatorGuideData">The OperatorGuideData</param>
        /// <param name="fullFilePath">The file full path to be saved</param>
        void Save(OperatorGuideData operatorGuideData, string fullFilePath);

        /// <summary>
        /// Reads the OperatorGuideData.
        /// </summary>
        /// <param name="fullFilePath">The file full path to be read</param>
        /// <returns>The OperatorGuideData</returns>
        OperatorGuideData Read(string fullFilePath);

        /// <summary>
        /// Reads the OperatorGuideData.
        /// </summary>
        /// <param name="stream">The stream to be read</param>
        /// <returns>The OperatorGuideData</returns>
        OperatorGuideData Read(Stream stream);
        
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
