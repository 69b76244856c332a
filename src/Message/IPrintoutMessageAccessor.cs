using System.IO;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Message
{
    /// <summary>
    /// Provides access to StaticPrintoutData
    /// </summary>
    public interface IPrintoutMessageAccessor
    {
        /// <summary>
        /// Loads Static Printout Messages from the path given
        /// </summary>
        /// <param name="path">File full path</param>
        /// <returns>PrintoutMessageData instance</returns>
        PrintoutMessageData Load(string path);

        /// <summary>
        /// Loads Static Printout Messages from the stream given
        /// </summary>
        /// <param name="stream">Stream</param>
        /// <returns>PrintoutMessageData instance</returns>
        PrintoutMessageData Load(Stream stream);

        /// <summary>
        /// Saves Static Printout Messages to the path given
        /// </summary>
        /// <param name="path">File full path</param>
        /// <param name="printMessageData">PrintoutMessageData instance</param>
        void Save(string path, PrintoutMessageData printMessageData);
    }
}
