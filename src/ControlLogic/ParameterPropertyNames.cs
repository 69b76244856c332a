/*
 * Holds fixed property-name strings that refer to parameter ids in the database, each under a
 * readable constant name. Several constants share a code stem and differ only in the numeric
 * suffix after the underscore.
 */
namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic
{
    /// <summary>
    /// Property name constants used to reference the parameter IDs in the database.
    /// </summary>
    public class ParameterPropertyNames
    {
        /// <summary>
        /// Each constant is compared to stored strings as it stands, so changing a value stops it
        /// from matching rows already in a module database.
        /// </summary>
        public const string TAG_NAME = "ETAG_4";

        public const string TAG_NAME_LINK = "RTAG_4";

        public const string MODEL_NAME = "EINS_4";

        public const string MODEL_NAME_LINK = "RINS_4";

        public const string TAG_COMMENT = "ETCM_4";

        /// <summary>
        /// The only value here with no underscore suffix.
        /// </summary>
        public const string TAG_MARK = "ETIM";

        public const string FF_DEVICE_ID = "FTAG_4";

        public const string FF_BLOCK_ID = "FTAG_5";

        public const string MV_DISPLAYSTYLE = "MV99_4";

        public const string MV_HIGHLIMIT = "AORA_4";

        public const string MV_LOWLIMIT = "AORA_5";

        public const string TOTALIZER_TIME_UNIT = "ESUM_4";

        public const string TOTALIZER_LOWINPUT_CUT_VALUE = "ESUM_5";

        public const string TOTALIZER_SUM_VALUE_ENTRY = "SMET_4";

        public const string SCAN_COEFFICIENT = "SCCP_4";

        public const string SCAN_PHASE = "SCCP_5";

        public const string EFFECTIVE_SCAN_PERIOD = "AESC_4";

        public const string EFFECTIVE_SCAN_PHASE = "ASPH_4";

        public const string UPDATE_PERIOD = "FDUP_4";

        public const string UPDATE_PHASE = "FDUP_5";

        public const string INPUT_SIGNAL_CONVERSION = "EINP_4";

        public const string INPUT_SIGNAL_DIRECTION_OF_ANSWERBACK = "ABID_4";

        public const string TEMPERATURE_UNIT = "TPUN_4";

        public const string PRESSURE_UNIT = "PRUN_4";
    }
}
