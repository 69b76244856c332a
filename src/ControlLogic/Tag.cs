using System.Collections.Generic;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Common;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic
{
    /// <summary>
    /// A tag is the picture of any tag-core.
    /// It will be assigned an ID when it's created on the UI.
    /// It will determine its state because it needs to be saved into the database.
    /// </summary>
    public class Tag : IStateObject
    {
        #region Fields
        /// <summary>
        /// The data state for the tag, whether it's new, updated or deleted.
        /// </summary>
        private DataState state;

        /// <summary>
        /// The tag's synchronization state, whether the tag:
        /// 1. has been deleted from the module
        /// 2. has been added to the module data source 
        /// 3. has been added in other data source
        /// </summary>
        private SynchronizationState mergeState;

        /// <summary>
        /// The previous data state of the tag.
        /// </summary>
        private DataState previousState;

        /// <summary>
        /// The tag ID
        /// </summary>
        private int id;

        /// <summary>
        /// THe chx-tag name
        /// </summary>
        private string name;

        /// <summary>
        /// The library name for the tag.
        /// </summary>
        private string source;

        /// <summary>
        /// The flag indicating whether the tag is a master tag or not.
        /// </summary>
        private bool isMasterTag;

        /// <summary>
        /// The scan order assigned to the tag by the user.
        /// </summary>
        private int scanOrder;

        /// <summary>
        /// The unique tag ID
        /// </summary>
        private string systemTagId;

        /// <summary>
        /// The parameters defining the properties of the tag.
        /// </summary>
        private Dictionary<string, Parameter> parameters;

        /// <summary>
        /// The dictionary containing the array element number for a particular generic parameter.
        /// </summary>
        /// <remarks>The key will be the parameter key
        /// e.g. "AMD_GANEXEC" and the value will be its array element no. e.g. "1"</remarks>
        private Dictionary<string, string> genericNameArrayElementNumbers;

        /// <summary>
        /// The chx type of the tag: DCSFCS, EXTFCS, Generic, Reference etc.
        /// </summary>
        private ChronusTagType chxTagType;

        /// <summary>
        /// The flag indicating whether the tag name can be edited
        /// </summary>
        private bool isNameEditable;

        /// <summary>
        /// The last saved scan order assigned to the tag.
        /// </summary>
        private int lastSavedScanOrder;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor to initialize a tag object
        /// </summary>
        /// <param name="id">The tag's id in the database.</param>
        public Tag(int id)
        {
            // Id comes from the caller, either the id generator for new tags or the database row
            // when loading.
            this.id = id;
            this.parameters = new Dictionary<string, Parameter>();
            // Keys are compared without regard to case, so "amd_ganexec" and "AMD_GANEXEC" refer
            // to the same entry.
            this.genericNameArrayElementNumbers = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
            this.source = string.Empty;
            this.name = string.Empty;
            this.systemTagId = string.Empty;
            // -1 marks a scan order that has not been assigned yet.
            this.scanOrder = -1;
            this.chxTagType = ChronusTagType.None;
            this.isMasterTag = false;
            // Overwrites the empty string set just above, so a fresh tag always starts with "-1"
            // as its SystemTagId.
            this.systemTagId = DataManipulationConstants.DefaultSystemTagId;

            // Set through the field, not the property, so that building a tag does not trigger
            // StateHelper.PropertyUpdated.
            this.isNameEditable = true;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the state of the data.
        /// </summary>
        public DataState State
        {
            get { return this.state; }
            set { this.state = value; }
        }

        /// <summary>
        /// Gets or sets the merge state of the tag's parameters.
        /// </summary>
        public SynchronizationState MergeState
        {
            get { return this.mergeState; }
            set { this.mergeState = value; }
        }

        /// <summary>
        /// Gets or sets the previous state of the data.
        /// </summary>
        public DataState PreviousState
        {
            get { return this.previousState; }
            set { this.previousState = value; }
        }

        /// <summary>
        /// Gets the tag object's ID.
        /// </summary>
        public int Id
        {
            get { return this.id; }
        }

        /// <summary>
        /// Gets or sets the tag's imported chx-tag name.
        /// </summary>
        [System.Obsolete("Please don't  use this property since this will be deleted soon.")]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Gets or sets the library module's name.
        /// </summary>
        public string Source
        {
            get { return this.source; }
            set { this.source = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this tag is a master tag or not.
        /// </summary>
        public bool IsMasterTag
        {
            get { return this.isMasterTag; }
            set
            {
                this.isMasterTag = value;
                // Through StateHelper, a change here can move the tag's State, which decides
                // whether Save inserts, updates or deletes it.
                StateHelper.PropertyUpdated(this);
            }
        }

        /// <summary>
        /// Gets or sets the tag's assigned scan order.
        /// </summary>
        public int ScanOrder
        {
            get { return this.scanOrder; }
            set
            {
                this.scanOrder = value;
                // Also reported as an update; ReadTagFromDb resets State to UnModified after
                // setting this while loading.
                StateHelper.PropertyUpdated(this);
            }
        }

        /// <summary>
        /// Gets or sets the Dictionary of parameters that the tag contains.
        /// Key is ParameterKey and Value is the Parameter object
        /// </summary>
        public Dictionary<string, Parameter> Parameters
        {
            get { return this.parameters; }
            set { this.parameters = value; }
        }

        /// <summary>
        /// Adds array element number to the dictionary for a given generic parameter.
        /// </summary>
        /// <param name="parameterKey">The generic parameter whose element no is to be added.</param>
        /// <param name="arrayElementNumber">The element no for the given generic parameter.</param>
        public void AddGenericNameArrayElementNumber(string parameterKey, string arrayElementNumber)
        {
            // Overwrites any existing entry for the key instead of throwing on a duplicate.
            this.genericNameArrayElementNumbers[parameterKey] = arrayElementNumber;
        }

        /// <summary>
        /// Looks up the array element number stored by AddGenericNameArrayElementNumber; the key is
        /// matched without regard to case.
        /// </summary>
        public bool TryGetGenericNameArrayElementNumber(string key, out string value)
        {
            return this.genericNameArrayElementNumbers.TryGetValue(key, out value);
        }

        /// <summary>
        /// Gets or sets system generated unique tag ID.
        /// </summary>
        public string SystemTagId
        {
            get
            {
                return this.systemTagId;
            }

            set
            {
                this.systemTagId = value;
            }
        }

        /// <summary>
        /// Gets or sets the chx-tag type.
        /// </summary>
        public ChronusTagType ChxTagType
        {
            get { return this.chxTagType; }
            set { this.chxTagType = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the tag name can be edited.
        /// </summary>
        public bool IsNameEditable
        {
            get
            {
                return this.isNameEditable;
            }

            set
            {
                this.isNameEditable = value;
                StateHelper.PropertyUpdated(this);
            }
        }

        /// <summary>
        /// Gets or sets the last saved scan order for the tag.
        /// </summary>
        public int LastSavedScanOrder 
        {
            get
            {
                return this.lastSavedScanOrder;
            }

            set
            {
                // Not reported to StateHelper, so changing it never marks the tag as updated.
                this.lastSavedScanOrder = value;
            }
        }
        #endregion

        #region Indexer
        /// <summary>
        /// Indexer for tag object.
        /// </summary>
        /// <param name="parameterName">Parameter key of a Parameter</param>
        /// <returns>The Parameter object corresponding to the ParameterKey.</returns>
        public Parameter this[string parameterName]
        {
            get
            {
                Parameter parameter = null;

                // Throws instead of returning null for an unknown key; use Parameters.TryGetValue
                // to probe without an exception.
                if (this.parameters.TryGetValue(parameterName, out parameter))
                {
                    return parameter;
                }
                else
                {
                    throw new System.ArgumentException(string.Format("Parameter name is not valid: [{0}]", parameterName));
                }
            }
        }
        #endregion
    }
}
