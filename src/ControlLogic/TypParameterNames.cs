namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic
{
    /// <summary>
    /// Class consisting of object having different parameter names for a Tag
    /// </summary>
    public class TypParameterNames
    {
        /// <summary>
        /// Generic Tagname  parameter
        /// </summary>
        public const string TAG_NAME = "ETAG";

        /// <summary>
        /// Tag Name Link parameter
        /// </summary>
        public const string TAG_NAME_LINK = "RTAG";

        /// <summary>
        /// Model Name parameter
        /// </summary>
        public const string MODEL_NAME = "EINS";

        /// <summary>
        /// Model Name Link parameter for referenced block
        /// </summary>
        public const string MODEL_NAME_LINK = "RINS";

        /// <summary>
        /// Matrix parameter.
        /// </summary>
        public const string MTRX = "MTRX";

        /// <summary>
        /// Matrix comment parameter.
        /// </summary>
        public const string MTRX_CMNT = "MTRXCMNT";

        /// <summary>
        /// DCSFCS Condition parameter string.
        /// </summary>
        public const string COND = "COND";

        /// <summary>
        /// DCSFCS Action parameter string.
        /// </summary>
        public const string ACTN = "ACTN";

        /// <summary>
        /// DCSFCS Alias name parameter string.
        /// </summary>
        public const string ALAS = "ALAS";

        /// <summary>
        /// Parameter to check whether the tag is generic or not.
        /// </summary>
        public const string GNNL = "GNNL";

        /// <summary>
        /// Old generic name parameter for check whether the tag is generic or not (in the case of merging old database).
        /// </summary>
        public const string OGNL = "OGNL";

        /// <summary>
        /// Parameter string for Connection destination.
        /// </summary>
        public const string CNCT = "CNCT";

        /// <summary>
        /// Parameter string for Absolute Connection destination.
        /// </summary>
        public const string ACNC = "ACNC";

        /// <summary>
        /// Parameter string for Relative Connection destination.
        /// </summary>
        public const string RCNC = "RCNC";

    }
}
