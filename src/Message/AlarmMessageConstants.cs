/*
 * Holds the names of the alarm attributes and the default value for each, as string constants
 * shared within this assembly. Each name constant in the first group has a matching DEFAULT
 * constant in the second group, in the same order. A caller can pair an attribute with its default
 * by their shared prefix.
 */
namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Message
{
    /// <summary>
    /// All fields are const, so their values are copied into every place they are used. Renaming a
    /// string here changes what every caller reads or writes.
    /// </summary>
    internal static class AlarmMessageConstants
    {
        // Alarm attributes
        public const string DETECTION_ATTR_NAME = "DETECTION";
        /// <summary>
        /// The profile id and revision attributes form a pair. Their defaults differ from the rest,
        /// which use the (NONE) marker.
        /// </summary>
        public const string ALARM_PROFILE_ID_KEY_ATTR_NAME = "ALARM_PROFILE_ID";
        public const string ALARM_PROFILE_REV_ATTR_NAME = "ALARM_PROFILE_REVISION";
        public const string ALARM_PRIORITY_ATTR_NAME = "ALARM_PRIORITY";
        public const string TAG_MARK_COLOR_ATTR_NAME = "TAG_MARK_COLOR";
        public const string ALARM_USER_ATTR_NAME = "ALARM_USER";
        public const string PURPOSE_ATTR_NAME = "PURPOSE";
        public const string CONSEQUENCE_ATTR_NAME = "CONSEQUENCE";
        public const string TIME_TO_RESPOND_ATTR_NAME = "TIME_TO_RESPOND";
        public const string GUIDANCE_ATTR_NAME = "GUIDANCE";
        public const string AUTO_CLEAR_ATTR_NAME = "AUTO_CLEAR";
        public const string MONITORING_DENIED_USER_ATTR_NAME = "MONITORING_DENIED_USER";
        /// <summary>
        /// Each attribute with a _G suffix is separate from its unsuffixed partner and has its own
        /// default constant below.
        /// </summary>
        public const string MONITORING_DENIED_USER_G_ATTR_NAME = "MONITORING_DENIED_USER_G";
        public const string ACKNOWLEDGEMENT_DENIED_USER_ATTR_NAME = "ACKNOWLEDGEMENT_DENIED_USER";
        public const string ACKNOWLEDGEMENT_DENIED_USER_G_ATTR_NAME = "ACKNOWLEDGEMENT_DENIED_USER_G";
        public const string MANUAL_RESET_PERMITTED_USER_ATTR_NAME = "MANUAL_RESET_PERMITTED_USER";
        public const string MANUAL_RESET_PERMITTED_USER_G_ATTR_NAME = "MANUAL_RESET_PERMITTED_USER_G";
        public const string MANUAL_RESET_DENIED_USER_ATTR_NAME = "MANUAL_RESET_DENIED_USER";
        public const string MANUAL_RESET_DENIED_USER_G_ATTR_NAME = "MANUAL_RESET_DENIED_USER_G";
        public const string ALARM_GROUP_ATTR_NAME = "ALARM_GROUP";
        public const string SHELVING_ATTR_NAME = "SHELVING";

        // Alarm default values
        public const string DETECTION_DEFAULT = "Enable";
        public const string ALARM_PROFILE_ID_KEY_DEFAULT = "";
        /// <summary>
        /// The revision default is the numeric text 0 rather than the (NONE) marker that most other
        /// attributes use.
        /// </summary>
        public const string ALARM_PROFILE_REV_DEFAULT = "0";
        public const string ALARM_PRIORITY_DEFAULT = "(NONE)";
        public const string TAG_MARK_COLOR_DEFAULT = "(NONE)";
        public const string ALARM_USER_DEFAULT = "(NONE)";
        public const string PURPOSE_DEFAULT = "(NONE)";
        public const string CONSEQUENCE_DEFAULT = "(NONE)";
        public const string TIME_TO_RESPOND_DEFAULT = "(NONE)";
        public const string GUIDANCE_DEFAULT = "(NONE)";
        public const string AUTO_CLEAR_DEFAULT = "(NONE)";
        public const string MONITORING_DENIED_USER_DEFAULT = "(NONE)";
        public const string MONITORING_DENIED_USER_G_DEFAULT = "(NONE)";
        public const string ACKNOWLEDGEMENT_DENIED_USER_DEFAULT = "(NONE)";
        public const string ACKNOWLEDGEMENT_DENIED_USER_G_DEFAULT = "(NONE)";
        public const string MANUAL_RESET_PERMITTED_USER_DEFAULT = "(NONE)";
        public const string MANUAL_RESET_PERMITTED_USER_G_DEFAULT = "(NONE)";
        public const string MANUAL_RESET_DENIED_USER_DEFAULT = "(NONE)";
        public const string MANUAL_RESET_DENIED_USER_G_DEFAULT = "(NONE)";
        public const string ALARM_GROUP_DEFAULT = "(NONE)";
        /// <summary>
        /// A new attribute needs both a name constant above and a default here, keeping the two
        /// groups in the same order.
        /// </summary>
        public const string SHELVING_DEFAULT = "(NONE)";
    }
}
