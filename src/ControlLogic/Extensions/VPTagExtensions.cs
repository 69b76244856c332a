/*
 * Extension methods that read identity values from a Tag's Parameters dictionary and walk its
 * connector parameters. The key for the name parameter depends on whether the tag is a link block,
 * while the type always comes from the model-name parameter. Both getters return an empty string,
 * rather than failing, when the tag is null or the parameter is absent. Connector renaming
 * rewrites the matching parameter's value on each connected tag and logs each change.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Common;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic.Extensions
{
	/// <summary>
	/// Contains extension methods for Tag
	/// </summary>
	public static class VPTagExtensions
    {
        private const string IORefTag = "I/O";
        /// <summary>
        /// Link blocks keep their name under TAG_NAME_LINK and all other tag types under TAG_NAME;
        /// GetTagName depends on this choice.
        /// </summary>
        public static string GetParameterKeyForTagName(this Tag tag)
        {
            if (tag.ChxTagType.Equals(ChronusTagType.LinkBlock))
                return ParameterPropertyNames.TAG_NAME_LINK;
            else
                return ParameterPropertyNames.TAG_NAME;
        }

        /// <summary>
        /// Gets the name of the tag
        /// </summary>
        /// <param name="tag">Tag Model</param>
        /// <returns>Tag Name</returns>
        public static string GetTagName(this Tag tag)
        {
            String tagName = String.Empty;
            Parameter parameter = null;

            // The null check comes first, so GetParameterKeyForTagName is never called on a null
            // tag.
            if (tag != null && tag.Parameters.TryGetValue(tag.GetParameterKeyForTagName(),out parameter))
            {
                tagName = parameter.Value;
            }

            return tagName;
        }

        /// <summary>
        /// Gets the tag type
        /// </summary>
        /// <param name="tag">Tag Model</param>
        /// <returns>Tag Type</returns>
        public static string GetTagType(this Tag tag)
        {
            String tagType = String.Empty;
            Parameter parameter = null;
            
            if (tag != null && tag.Parameters.TryGetValue(tag.GetParameterKeyForInstrumentType(), out parameter))
            {
                tagType = parameter.Value;
            }

            return tagType;
        }

        /// <summary>
        /// Gets the parameter key of the instrument type.
        /// </summary>
        /// <param name="tag">Tag</param>
        /// <returns>String key</returns>
        public static string GetParameterKeyForInstrumentType(this Tag tag)
        {
				// The key is the same for every tag; the tag argument only enables
				// extension-method syntax.
				return ParameterPropertyNames.MODEL_NAME;
            
        }

        /// <summary>
        /// Set Parameter Connectors Value
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="newTagName"></param>
        [Obsolete("Please don't use this function coz this will be deleted soon.")]
        public static void SetParameterConnectorsValue(this Tag tag, string newTagName)
        {
            // For each connector, the connected tag's parameters are searched for ones whose
            // ConnectedTagId equals the connector's TagId.
            foreach(Parameter connector in tag.GetParameterConnectors())
            {
                var parameterConnectedTos = connector.ConnectedTag.Parameters.Values.Where(
                    p => p.ConnectedTagId == connector.TagId);

                if (parameterConnectedTos.Count() > 0)
                {
                    // When several parameters match, only the first has its value rewritten.
                    var parameterConnectedTo = parameterConnectedTos.First();

                    // The tag name inside the connector value is replaced by newTagName, so the
                    // values logged below are those after the change.
                    parameterConnectedTo.Value = DataManipulationHelper.ReplaceTagNameInConnectorValue(parameterConnectedTo.Value, newTagName);

                    String loggingString = String.Format(CultureInfo.InvariantCulture, "[Renaming of Tags]" + "Tag New Name: [{0}], " +
                        "Tag Value: [{1}], " +
                        "Tag.ParentId: [{2}], " +
                        "Tag.ConnectedId: [{3}], " +
                        "Tag.SubId: [{4}]",
                        parameterConnectedTo.Name,
                        parameterConnectedTo.Value,
                        parameterConnectedTo.TagId,
                        parameterConnectedTo.ConnectedTagId,
                        parameterConnectedTo.SubId);

                    Logging.LoggingManager.Instance.LogMessage(loggingString, Logging.MessageLevel.Information);
                }
                else
                {
                    // A connector with no matching parameter stops the loop with
                    // InvalidOperationException, after earlier connectors have already been
                    // rewritten and logged.
                    throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture,
                        "[Renaming of Tag - The connected tag to rename cannot be found. " +
                        "Tag's New Name: [{0}]" +
                        "Parameter Id: [{1}], " +
                        "Value: [{2}], " +
                        "Tag.ParentId: [{3}], " +
                        "Tag.ConnectedId: [{4}]", newTagName, connector.Id, connector.Value, connector.TagId, connector.ConnectedTagId));
                }
            }
        }
        /// <summary>
        /// This function checks wether the given tag is a link block or not.
        /// </summary>
        /// <param name="tag"></param>
        /// <returns>True if a link block</returns>
        public static bool IsLinkBlock(this Tag tag)
        {
            if (tag.ChxTagType != ChronusTagType.LinkBlock)
                return false;

            return true;
        }

        /// <summary>
        /// This one gets parameters (CNCT, ACNC, RCNC)
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        public static IEnumerable<Parameter> GetParameterConnectors(this Tag tag)
        {
            // Parameters are matched by exact name against the three connector names, so a tag may
            // yield no connectors or several.
            return tag.Parameters.Values.Where(p => p.Name == TypParameterNames.CNCT ||
            p.Name == TypParameterNames.ACNC ||
            p.Name == TypParameterNames.RCNC);
        }

        public static bool IsReferenceBlockIO(this Tag tag)
        {
            // A reference block counts as I/O when its model-name parameter equals "I/O", ignoring
            // case. A missing parameter gives an empty string and therefore false.
            return tag.ChxTagType == ChronusTagType.ReferenceBlock
                && GetTagType(tag).Equals(IORefTag, StringComparison.OrdinalIgnoreCase);
        }
    }
}
