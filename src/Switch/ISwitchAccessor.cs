using System.IO;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Switch
{
    /// <summary>
    /// Provides access to SoftSwitchData.
    /// </summary>
    public interface ISwitchAccessor
    {
        /// <summary>
        /// Loads the SoftSwitcData from the pathgiven.
        /// </summary>
        /// <param name="path">File path</param>
        /// <returns>SoftSwitchData instance</returns>
        SoftSwitchData Load(string path);

        /// <summary>
        /// Loads the SoftSwitcData from the stream given.
        /// </summary>
        /// <param name="stream">Stream</param>
        /// <returns>SoftSwitchData instance</returns>
        SoftSwitchData Load(Stream stream);

        /// <summary>
        /// Saves the SoftSwitcData to the file whose path is given.
        /// </summary>
        /// <param name="path">File path</param>
        /// <param name="switches">SoftSwitchData instance</param>
        void Save(string path, SoftSwitchData switches);
    }
}
