/*
 * Holds a pair of numeric low and high limits together with the strings shown for them. Values can
 * only be supplied through the four-argument constructor and are read back through getters, so an
 * instance cannot change after construction.
 */
namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.TP
{
    public class TPHighLowLimits
    {
        /// <summary>
        /// Both limits start as NaN and both display values start as empty. A parameterless
        /// instance therefore means "no limits". Test it with double.IsNaN, because NaN never
        /// compares equal, not even to itself.
        /// </summary>
        private double _highLimit = double.NaN;
        private double _lowLimit = double.NaN;
        private string _highLimitDisplayValue = string.Empty;
        private string _lowLimitDisplayValue = string.Empty;

        public TPHighLowLimits()
        {
        }

        /// <summary>
        /// Arguments come low first, then high, which is the reverse of the field order. Nothing
        /// checks that lowLimit is at most highLimit, or that the display strings match the
        /// numbers.
        /// </summary>
        public TPHighLowLimits(double lowLimit, double highLimit,string lowLimitDisplayValue, string highLimitDisplayValue)
        {
            this._highLimit = highLimit;
            this._lowLimit = lowLimit;
            this._highLimitDisplayValue = highLimitDisplayValue;
            this._lowLimitDisplayValue = lowLimitDisplayValue;
        }

        /// <summary>
        /// HighLimit
        /// </summary>
        public double HighLimit
        {
            get
            {
                return this._highLimit;
            }
        }

        /// <summary>
        /// HighLimitDisplayValue
        /// </summary>
        public string HighLimitDisplayValue
        {
            get
            {
                return this._highLimitDisplayValue;
            }
        }

        /// <summary>
        /// LowLimit
        /// </summary>
        public double LowLimit
        {
            get
            {
                return this._lowLimit;
            }
        }
        /// <summary>
        /// LowLimitDisplayValue
        /// </summary>
        public string LowLimitDisplayValue
        {
            get
            {
                return this._lowLimitDisplayValue;
            }
        }
    }
}
