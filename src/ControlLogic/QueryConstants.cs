/*
 * Gathers the string literals used to build and bind the SQLite queries. The first group holds the
 * parameter placeholders with an @ prefix. The second holds table, column and generator names,
 * which are formatted into query templates or used to read reader fields by name. Keeping the
 * names in one place lets the accessor's read, insert, update and migration code refer to the same
 * columns.
 */
using System;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic
{
    /// <summary>
    /// Constants used in composing the database queries.
    /// </summary>
    public class QueryConstants
    {
        /// <summary>
        /// Placeholders that commands bind with Parameters.Add. Each must match the placeholder
        /// text in the SQL it is bound to, or the value is not applied.
        /// </summary>
        public const string AtId = "@Id";
        public const string AtName = "@Name";
        public const string AtSource = "@Source";
        public const string AtType = "@Type";
        public const string AtIsMasterTag = "@IsMasterTag";
        public const string AtIsEditable = "@IsEditable";
        public const string AtIsNameEditable = "@IsNameEditable";
        public const string AtScanOrder = "@ScanOrder";
        public const string AtSystemTagId = "@SystemTagId";
        public const string AtInternalElementParentId = "@InternalElementParentId";
        public const string AtTagId = "@TagId";
        public const string AtValue = "@Value";
        public const string AtBaseClassValue = "@BaseClassValue";
        public const string AtIsRuleEnabled = "@IsRuleEnabled";
        public const string AtInternalElementId = "@InternalElementId";
        public const string AtParentId = "@ParentId";
        public const string AtSubSourceName = "@SubSourceName";
        public const string AtDataIndex = "@DataIndex";
        public const string AtChxTagType = "@ChxTagType";
        public const string AtSubId = "@SubId";
        public const string AtConnectedTagId = "@ConnectedTagId";
        public const string AtModuleType = "@ModuleType";
        public const string AtLastSaved = "@LastSaved";
        public const string AtLastSequenceId = "@LastSequenceId";
        public const string AtSequenceCategory = "@SequenceCategory";
        public const string AtDisplayNo = "@DisplayNo";
        public const string AtParameterId = "@ParameterId";
        public const string AtParameterAttributeNameId = "@ParameterAttributeNameId";

        /// <summary>
        /// Bare names with no @ prefix. They are formatted into queries as table names or used as
        /// column names on data readers.
        /// </summary>
        public const string Tag = "Tag";
        /// <summary>
        /// Filled into the GetParameters query and into the column migration as a table name.
        /// </summary>
        public const string Parameter = "Parameter";
        public const string InternalElementReference = "InternalElementReference";
        public const string ModuleRevisionSetting = "ModuleRevisionSetting";
        public const string Id = "Id";
        public const string TagId = "TagId";
        /// <summary>
        /// Also the column that the column-listing query returns for each column name, which is how
        /// the migration check finds IsEditableEnabled.
        /// </summary>
        public const string Name = "Name";
        public const string Type = "Type";
        public const string BaseClassValue = "BaseClassValue";
        public const string IsRuleEnabled = "IsRuleEnabled";
        public const string Value = "Value";
        public const string IsEditable = "IsEditable";
        /// <summary>
        /// Looked up with a case-sensitive comparison by the table-column check and a
        /// case-insensitive one by the result-set check, so its spelling must match the stored
        /// column exactly.
        /// </summary>
        public const string IsEditableEnabled = "IsEditableEnabled";
        public const string IsNameEditable = "IsNameEditable";
        public const string SystemTagId = "SystemTagId";
        public const string IsMasterTag = "IsMasterTag";
        public const string ScanOrder = "ScanOrder";
        public const string InternalElementId = "InternalElementId";
        public const string ParentId = "ParentId";
        public const string SubSourceName = "SubSourceName";
        public const string DataIndex = "DataIndex";
        public const string ChxTagType = "ChxTagType";
        public const string SubId = "SubId";
        public const string ConnectedTagId = "ConnectedTagId";
        public const string ModuleType = "ModuleType";
        public const string History = "History";
        public const string LastSaved = "LastSaved";
        public const string LastSequenceId = "LastSequenceId";
        public const string SequenceCategory = "SequenceCategory";
        public const string DisplayNo = "DisplayNo";
        public const string ControlLogicVersion = "ControlLogicVersion";
        public const string IsLogicModified = "IsLogicModified";
        public const string TableName = "TableName";
        public const string ParameterAttribute = "ParameterAttribute";
        public const string ParameterId = "ParameterId";
        public const string ParameterAttributeNameId = "ParameterAttributeNameId";
        public const string ModuleRuleIOUpdateStates = "ModuleRuleIOUpdateStates";
        public const string IOTagName = "IOTagName";
        public const string SignalModificationToken = "SignalModificationToken";
        public const string State = "State";
        public const string MergeState = "MergeState";
        public const string ParentTag = "ParentTag";
        public const string ConnectedTag = "ConnectedTag";
        public const string Parameters = "Parameters";
        /// <summary>
        /// The second table the migration alters, alongside Parameter.
        /// </summary>
        public const string ReferenceParameter = "ReferenceParameter";
        /// <summary>
        /// Passed with a module id to the id generator when a parameter is created.
        /// </summary>
        public const string CombinedParametersGenerator = "CombinedParametersGenerator";

        public const int ParameterAttributeNameIdArrayElementNumber = 1;
    }
}
