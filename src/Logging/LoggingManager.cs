namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Logging
{
    using System;
    using System.Diagnostics;
    using System.Globalization;

    /// <summary>
    /// Writes the library's log messages through System.Diagnostics.Trace.
    /// </summary>
    public sealed class LoggingManager
    {
        /// <summary>
        /// The one instance that every caller logs through.
        /// </summary>
        private static readonly LoggingManager instance = new LoggingManager();

        /// <summary>
        /// Prevents a default instance of the <see cref="LoggingManager" /> class from being created.
        /// </summary>
        private LoggingManager()
        {
        }

        /// <summary>
        /// Gets the shared logging manager.
        /// </summary>
        public static LoggingManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Writes one line with the level and the message. It never throws, since callers log
        /// inside their catch blocks.
        /// </summary>
        /// <param name="message">The message to write.</param>
        /// <param name="level">The severity of the message.</param>
        public void LogMessage(string message, MessageLevel level)
        {
            try
            {
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0}] {1}", level, message));
            }
            catch (Exception)
            {
                // A failing trace listener must not hide the caller's own error.
            }
        }
    }
}
