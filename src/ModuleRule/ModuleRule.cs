using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ModuleRule
{
    /// <summary>
    /// This class provides interfaces for an input parameter definition.
    /// </summary>
    [DataContract]
    public class ModuleRule
    {
        private long id;
        private bool isEnabled;
        private bool isFormatResultChecked;
        private string formatResultFunctionParameter;
        private IList<ActionCondition> actionConditionList;

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleRule"/> class.
        /// </summary>
        public ModuleRule()
        {
            this.isEnabled = false;
            this.isFormatResultChecked = false;
            this.formatResultFunctionParameter = string.Empty;
            this.actionConditionList = new List<ActionCondition>();
        }

        /// <summary>
        /// Gets or sets the id which is defined with FBD and will not be changed.
        /// </summary>
        [DataMember]
        public long ID
        {
            get
            {
                return this.id;
            }

            set
            {
                this.id = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this module rule is enabled.
        /// </summary>
        [DataMember]
        public bool IsEnabled
        {
            get
            {
                return this.isEnabled;
            }

            set
            {
               this.isEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this output parameter is formated with built-in function.
        /// </summary>
        [DataMember]
        public bool IsFormatResultChecked
        {
            get
            {
                return this.isFormatResultChecked;
            }

            set
            {
                this.isFormatResultChecked = value;
            }
        }

        /// <summary>
        /// Gets or sets the parameter of built-in function.
        /// </summary>
        [DataMember]
        public string FormatResultFunctionParameter
        {
            get
            {
                return this.formatResultFunctionParameter;
            }

            set
            {
                this.formatResultFunctionParameter = value;
            }
        }

        /// <summary>
        /// Gets or sets the action condition list.
        /// </summary>
        [DataMember]
        public IList<ActionCondition> ActionConditionList
        {
            get
            {
                return this.actionConditionList;
            }

            set
            {
                this.actionConditionList = value;
            }
        }

        /// <summary>
        /// This is an event handler proceeded after the internal state is restored from the XML file.
        /// </summary>
        /// <param name="context">The context for streaming.</param>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (this.formatResultFunctionParameter == null)
            {
                this.formatResultFunctionParameter = string.Empty;
            }

            if (this.actionConditionList == null)
            {
                this.actionConditionList = new List<ActionCondition>();
            }
        }
    }
}
