namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.TP
{
    /// <summary>
    /// RangeTypes definitions.
    /// </summary>
    public class RangeTypes
    {
        /// <summary>
        /// Range type codes are kept as strings; some hold more than one code joined by a comma, so
        /// callers comparing them must match the whole string.
        /// </summary>
        public static readonly string SLToSH = "3";

        public static readonly string MinusSRToSR = "8,9";

        /// <summary>
        /// (-) and zero
        /// </summary>
        public static readonly string MinusSRToZero = "9";

        /// <summary>
        /// (+) and zero
        /// </summary>
        public static readonly string ZeroToSR = "8,81";

        public static readonly string MSLToMSH = "7";

        public static readonly string ZeroToOR = "10,81";
    }
}
