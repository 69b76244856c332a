namespace Welbetor.IA.daltaRix.ChronusENG.DataModel
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The base of the exceptions that the engineering data model raises.
    /// </summary>
    [Serializable]
    public class ChronusEngineeringException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChronusEngineeringException" /> class.
        /// </summary>
        public ChronusEngineeringException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChronusEngineeringException" /> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public ChronusEngineeringException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChronusEngineeringException" /> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The exception that caused this one.</param>
        public ChronusEngineeringException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChronusEngineeringException" /> class from serialized data.
        /// </summary>
        /// <param name="info">The serialized object data.</param>
        /// <param name="context">The source or destination of the data.</param>
        protected ChronusEngineeringException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
