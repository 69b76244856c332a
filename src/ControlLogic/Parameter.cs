/*
 * Holds one parameter of a Tag: identity fields fixed at construction, editable values, and three
 * state properties. Most setters of editable values pass the object to
 * StateHelper.PropertyUpdated, and Value also passes it to
 * StateHelper.NeedsTargetSystemFileSyncing. The state properties, ConnectedTag, DataIndex,
 * LastSavedIsEditable, Key and SubId change without calling StateHelper. The constructor sets the
 * defaults that every later change starts from.
 */
using System;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Common;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Logging;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic
{    
    public class Parameter : IStateObject
    {   
        #region private fields 

        private int id;
        private int tagId;
        private ParameterType type;
        private bool isEditable;
        private bool isEditableEnabled;
        private bool isRuleEnabled;
        private string name;
        private string value;
        private bool isTuningParameter;
        private string baseClassValue;
        private DataState state;
        private SynchronizationState mergeState;
        private DataState previousState;
        private int dataIndex;
        private string key;
        private string subId;
        private Tag parentTag;
        /// <summary>
        /// The constructor sets this to -1; ConnectedTag is a separate field, and this class does
        /// not keep the two in step.
        /// </summary>
        private int connectedTagId;
        private Tag connectedTag;
        private int displayNo;
        private bool lastSavedIsEditable;

        #endregion

        #region public properties

        /// <summary>
        /// state, mergeState and previousState keep their default enum values until set, because
        /// the constructor leaves them alone.
        /// </summary>
        public DataState State 
        {
            get { return state; }
            set { state = value; } 
        }

        public SynchronizationState MergeState
        {
            get { return mergeState; }
            set { mergeState = value; }
        }

        public DataState PreviousState
        {
            get { return previousState; }
            set { previousState = value; }
        }

        public int Id { get { return id; } }

        public int TagId { get { return tagId; } }

        public int ConnectedTagId 
        {
            get { return connectedTagId; }
            set 
            {
                connectedTagId = value;
                StateHelper.PropertyUpdated(this);
            }
        }

        /// <summary>
        /// Setting this neither calls StateHelper nor changes ConnectedTagId, so callers must keep
        /// the object and the Id in step themselves.
        /// </summary>
        public Tag ConnectedTag
        {
            get { return connectedTag; }
            set { connectedTag = value; }
        }

        public Tag ParentTag { get { return parentTag; } }

        public string Name { get { return name;} }

        public string Value 
        { 
            get { return value; }
            set 
            { 
                // Value is the only property that also flags the parameter for target system file
                // syncing.
                this.value = value; 
                StateHelper.PropertyUpdated(this);
                StateHelper.NeedsTargetSystemFileSyncing(this);
            }
        }

        public bool IsEditable 
        { 
            get { return isEditable; }
            set
            {
                isEditable = value;
                StateHelper.PropertyUpdated(this);
            }
        }

        public bool IsEditableEnabled
        {
            get { return isEditableEnabled; }
            set
            {
                isEditableEnabled = value;
                StateHelper.PropertyUpdated(this);
            }
        }

        public bool IsRuleEnabled
        {
            get { return isRuleEnabled; }
            set
            {
                isRuleEnabled = value;
                StateHelper.PropertyUpdated(this);
            }
        }

        public ParameterType Type { get { return type;} }

        /// <summary>
        /// The field is only assigned false in the constructor, so this always reads false.
        /// </summary>
        [Obsolete("Please don't use this property coz this will be deleted soon.")]
        public bool IsTuningParameter { get { return isTuningParameter; } }

        public string BaseClassValue { get { return baseClassValue; } set { baseClassValue = value; StateHelper.PropertyUpdated(this); } }

        public int DataIndex { get { return dataIndex; } set { dataIndex = value;  } }

        /// <summary>
        /// Key and SubId can be reassigned only inside the assembly, and doing so does not call
        /// StateHelper.
        /// </summary>
        public string Key { get { return key; } internal set { key = value; } }

        public string SubId { get { return subId; } internal set { subId = value; } }

        public int DisplayNo
        {
            get { return displayNo; }
            set
            {
                displayNo = value;
                StateHelper.PropertyUpdated(this);
            }
        }

        /// <summary>
        /// Unlike IsEditable, this setter does not call StateHelper; it starts as true to match the
        /// isEditable default.
        /// </summary>
        public bool LastSavedIsEditable { get { return lastSavedIsEditable; } set { lastSavedIsEditable = value; } }
                
        #endregion

        #region constructors

        public Parameter(int id, int tagId, string name, int dataIndex, string subId, string key, ParameterType type, string baseClassValue, Tag parentTag)
        {
            this.id = id;
            this.tagId = tagId;
            this.name = name;
            this.type = type;
            this.baseClassValue = baseClassValue;
            this.dataIndex = dataIndex;
            this.subId = subId;
            this.key = key;
            this.parentTag = parentTag;

            // A new parameter starts with an empty value, editable, rules off and no connected tag
            // (-1); the constructor assigns the fields directly, so none of this goes through
            // StateHelper.
            this.value = string.Empty;
            this.isEditable = true;
            this.isEditableEnabled = true;
            this.isRuleEnabled = false;
            this.connectedTagId = -1;
            this.connectedTag = null;
            this.isTuningParameter = false;
            this.displayNo = DataManipulationConstants.DefaultDisplayNo;
            this.lastSavedIsEditable = true;
        }

        #endregion
    }
}
