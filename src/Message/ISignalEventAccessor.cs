using System.IO;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Message
{
    /// <summary>
    /// Provides access to SignalEventData
    /// </summary>
    public interface ISignalEventAccessor
    {
        /// <summary>
        /// Loads Signal Events from the path given
        /// </summary>
        /// <param name="path">File full path</param>
        /// <returns>SignalEventData instance</returns>
        SignalEventData Load(string path);

        /// <summary>
        /// Loads Signal Events from the stream given
        /// </summary>
        /// <param name="stream">Stream</param>
        /// <returns>SignalEventData instance</returns>
        SignalEventData Load(Stream stream);

        /// <summary>
        /// Saves Signal Events to the path given
        /// </summary>
        /// <param name="path">File full path</param>
        /// <param name="eventData">SignalEventData instance</param>
        void Save(string path, SignalEventData eventData);
    }
}
