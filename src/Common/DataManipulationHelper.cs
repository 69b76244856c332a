/*
 * Builds and parses the string keys used across the data model: parameter keys of the form
 * name_index or name_index_subId, system tag ids prefixed with "@" for link blocks or "!" for
 * reference blocks, and a reflection query for writable properties. DataManipulationConstants
 * holds the separators, formats and part positions that both the builders and the parsers read.
 * CreateParameterKey and ExtractParameterKeyElements therefore stay inverses only while those
 * values agree. GetRawSystemTagId reverses CreateUniqueSystemTagId by dropping the one-character
 * prefix and parsing the rest.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums;
namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Common
{
    /// <summary>
    /// Shared separators, formats and positions. UniqueKeyMaxElementNumbers caps the key split at
    /// three parts, which are read at positions 0 (name), 1 (index) and 2 (subId).
    /// </summary>
    public class DataManipulationConstants
    {
        // Fields
        public const char ConnectorTagNameSeparator = '.';
        public const string DefaultSystemTagId = "-1";
        public const int DefaultParamIndexValue = 4;
        public const int DefaultChxIntValue = -1;
        public const int DefaultDisplayNo = 0;
        public const string LinkBlockIndicator = "@";
        public const string LinkSytemTagIdFormat = "{0}{1}";
        /// <summary>
        /// A prefixed id has exactly one leading character, so its number starts at index 1.
        /// </summary>
        public const int RawSystemTagIdStartIndexForLink = 1;
        public const string ReferenceTagIndicator = "!";
        public const string SystemTagIdRefTagFormat = "!{0}";
        public const char UniqueKeySeparator = '_';
        public const string UniqueKeyFormat = "{0}_{1}";
        public const string UniqueKeyFormatThree = "{0}_{1}_{2}";
        public const int UniqueKeyMaxElementNumbers = 3;
        public const int ParameterNamePositionInUniqueKey = 0;
        public const int ParameterIndexPositionInUniqueKey = 1;
        public const int ParameteSubIdPositionInUniqueKey = 2;
    }

    public class DataManipulationHelper
    {
        // Methods
        public static string CreateUniqueKey(string parameterName, int index)
        {
            // Example: ("Flow", 3) gives "Flow_3".
            return string.Format(DataManipulationConstants.UniqueKeyFormat, parameterName, index);
        }

        public static string CreateParameterKey(string parameterName, int index, string subId)
        {
            string uniqueKey = string.Empty;
            // Only the exact empty string falls back to the two-part key. ("Flow", 3, "A") gives
            // "Flow_3_A", while ("Flow", 3, "") gives "Flow_3".
            if (subId != string.Empty)
            {
                uniqueKey = string.Format(DataManipulationConstants.UniqueKeyFormatThree, parameterName, index, subId);
                return uniqueKey;
            }
            return CreateUniqueKey(parameterName, index);
        }
        public static string CreateUniqueSystemTagId(int systemTagId, ChronusTagType chxTagType)
        {
            string uniqueSystemTagId;
            // With systemTagId 25, a link block gives "@25", a reference block gives "!25", and
            // any other tag type gives the bare "25". Every branch formats with the invariant
            // culture.
            if (chxTagType == ChronusTagType.LinkBlock)
            {
                uniqueSystemTagId = string.Format(CultureInfo.InvariantCulture, DataManipulationConstants.LinkSytemTagIdFormat, DataManipulationConstants.LinkBlockIndicator, systemTagId);
            }
            else if (chxTagType == ChronusTagType.ReferenceBlock)
            {
                uniqueSystemTagId = string.Format(CultureInfo.InvariantCulture, DataManipulationConstants.SystemTagIdRefTagFormat, systemTagId);
            }
            else
            {
                uniqueSystemTagId = Convert.ToString(systemTagId, CultureInfo.InvariantCulture);
            }
            return uniqueSystemTagId;
        }

        public static void ExtractParameterKeyElements(string uniqueKey, out string parameterName, out int index, out string subId)
        {
            if (string.IsNullOrEmpty(uniqueKey))
            {
                throw new ArgumentException("uniqueKey");
            }
            // The split stops at three parts, so any further underscores stay in the subId. For
            // example, "Flow_3_a_b" gives name "Flow", index 3 and subId "a_b".
            string[] uniqueKeyParts = uniqueKey.Split(new char[] { DataManipulationConstants.UniqueKeySeparator }, DataManipulationConstants.UniqueKeyMaxElementNumbers);
            parameterName = string.Empty;
            subId = string.Empty;
            if (uniqueKeyParts.Length == DataManipulationConstants.UniqueKeyMaxElementNumbers)
            {
                subId = uniqueKeyParts[DataManipulationConstants.ParameteSubIdPositionInUniqueKey];
            }
            parameterName = uniqueKeyParts[DataManipulationConstants.ParameterNamePositionInUniqueKey];
            index = 0;
            // A key with no underscore, such as "Flow", leaves index at 0 and subId empty. A
            // non-numeric second part, as in "Flow_x", throws.
            if ((uniqueKeyParts.Length > 1) && !int.TryParse(uniqueKeyParts[DataManipulationConstants.ParameterIndexPositionInUniqueKey], out index))
            {
                throw new InvalidOperationException("Data Index can not be parsed to a integer value");
            }
        }

        public static string[] ExtractSeparatedData(string dataToSeparate, char separator)
        {
            // Every separator splits the string, and the empty pieces between adjacent separators
            // are kept.
            return dataToSeparate.Split(new char[] { separator });
        }

        #region "Raw System TagId manipulation"
        /// <summary>
        /// Gets the System Tag Id which has it's info on RawSystemTagId only.
        /// </summary>
        public static int GetRawSystemTagId(string systemTagId)
        {
            if (string.IsNullOrEmpty(systemTagId))
            {
                throw new ArgumentException("systemTagId cannot be null or empty");
            }

            int rawSystemTagId = 0;

            // Prefixes are checked ordinally. "@25" and "!25" both yield 25 once the first
            // character is dropped, while "25" is parsed whole.
            if (systemTagId.StartsWith(DataManipulationConstants.LinkBlockIndicator, StringComparison.Ordinal) ||
                systemTagId.StartsWith(DataManipulationConstants.ReferenceTagIndicator, StringComparison.Ordinal))
            {                
                // A lone "@" or "!" leaves an empty string, which fails to parse and throws.
                if (!int.TryParse(systemTagId.Substring(DataManipulationConstants.RawSystemTagIdStartIndexForLink), out rawSystemTagId))
                {
                    throw new InvalidOperationException("Unable to parse rawSystemTagId from systemTagId");
                }
            }
            else
            {
                if (!int.TryParse(systemTagId, out rawSystemTagId))
                {
                    throw new InvalidOperationException("Unable to parse rawSystemTagId from systemTagId");
                }
            }

            return rawSystemTagId;
        }
        #endregion

        # region "DEPRECATED"
        /// <summary>
        /// [DEPRECATED] Replaces the tag name in the rawConnectorValue (which basically is <tagname>.<parameter>.<subidentifier> 
        /// to <newTagName>.<parameter>.<subidentifier>).
        /// Please don't use this because this will be deleted soon.
        /// </summary>
        /// <param name="rawConnectorValue">The structure should be of the form <tagname>.<parameter>.<subidentifier></param>
        /// <param name="newTagName">The newtag name.</param>
        /// <returns></returns>
        [Obsolete("Please don't use this function coz this will be deleted soon.")]
        public static string ReplaceTagNameInConnectorValue(string rawConnectorValue, string newTagName)
        {
            // The old tag name ends at the first separator, whatever its length.
            int tagNameEnd = rawConnectorValue.IndexOf(DataManipulationConstants.ConnectorTagNameSeparator);
            // Everything from the first separator onward is kept, so ("T1.PV.0", "T2") gives
            // "T2.PV.0". With no separator, IndexOf returns -1 and Substring throws.
            return newTagName + rawConnectorValue.Substring(tagNameEnd);
        }
        #endregion
        public static PropertyInfo[] GetPropertiesToBeSet(Type type)
        {
            // Only public instance properties are read, and they are then filtered to those whose
            // CanWrite is true, so get-only properties are left out.
            PropertyInfo[] allProps = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            List<PropertyInfo> result = new List<PropertyInfo>(allProps.Length);

            result.AddRange(allProps.Where(info => info.CanWrite));

            return result.ToArray();
        }
    }
}
