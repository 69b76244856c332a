namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Logging
{
    /// <summary>
    /// The severity of a logged message.
    /// </summary>
    public enum MessageLevel
    {
        /// <summary>
        /// A failure that stops the work at hand.
        /// </summary>
        Critical,

        /// <summary>
        /// A failure of one operation.
        /// </summary>
        Error,

        /// <summary>
        /// Something unexpected that the operation went on after.
        /// </summary>
        Warning,

        /// <summary>
        /// A note on the normal course of work.
        /// </summary>
        Information
    }
}
