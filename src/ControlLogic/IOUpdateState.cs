using System.Runtime.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic
{
    /// <summary>
    /// Signal Update State.
    /// </summary>
    public class IOUpdateState
    {
        private string ioTagName;
        private string signalModificationToken;

        /// <summary>
        /// Initializes a new instance of the <see cref="IOUpdateState"/> class.
        /// </summary>
        public IOUpdateState()
        {
            // Starts both fields as empty strings so a new instance never holds null until a
            // setter assigns one.
            ioTagName = string.Empty;
            signalModificationToken = string.Empty;
        }

        /// <summary>
        /// Gets or sets the uniqueID of the signal.
        /// </summary>
        [DataMember]
        public string IOTagName
        {
            get { return ioTagName; }
            set { ioTagName = value; }
        }

        /// <summary>
        /// Gets or sets the Signal Modification Token.
        /// </summary>
        [DataMember]
        public string SignalModificationToken
        {
            get { return signalModificationToken; }
            set { signalModificationToken = value; }
        }

        /// <summary>
        /// DataState of Signal Update State.
        /// </summary>
        public DataModel.Modules.Enums.DataState DataState { get; set; }
    }
}
