using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Rule;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ModuleRule
{
    /// <summary>
    /// The action-condition combination consists of
    /// the condition expression list and the action expression list.
    /// </summary>
    [DataContract]
    public class ActionCondition
    {
        private uint priority;
        private IList<ActionExpression> actionExpressionList;
        private IList<ConditionExpression> conditionExpressionList;
        private string actionScriptString;
        private string conditionScriptString;
        private string actionScriptDisplayString;
        private string conditionScriptDisplayString;

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="ActionCondition"/> class.
        /// </summary>
        public ActionCondition()
        {
            // Both lists start empty, but the DataContractSerializer skips constructors, so after
            // deserialization a missing list is null.
            this.actionExpressionList = new List<ActionExpression>();
            this.conditionExpressionList = new List<ConditionExpression>();
        }

        /// <summary>
        /// Gets or sets the priority of action condition combination.
        /// </summary>
        [DataMember]
        public uint Priority
        {
            get
            {
                return this.priority;
            }

            set
            {
                this.priority = value;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ActionExpression"/> list of action condition combination.
        /// </summary>
        [DataMember]
        public IList<ActionExpression> ActionExpressionList
        {
            get
            {
                return this.actionExpressionList;
            }

            set
            {
                this.actionExpressionList = value;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ConditionExpression"/> list of action condition combination.
        /// </summary>
        [DataMember]
        public IList<ConditionExpression> ConditionExpressionList
        {
            get
            {
                return this.conditionExpressionList;
            }

            set
            {
                this.conditionExpressionList = value;
            }
        }

        /// <summary>
        /// Gets or sets the ActionScriptString
        /// </summary>
        public string ActionScriptString
        {
            get { return this.actionScriptString; }
            set { this.actionScriptString = value; }
        }

        /// <summary>
        /// Gets or sets the ConditionScriptString
        /// </summary>
        public string ConditionScriptString
        {
            get { return this.conditionScriptString; }
            set { this.conditionScriptString = value; }
        }

        /// <summary>
        /// Gets or sets the ActionDisplayScriptString, this stores the Display version of the action parameters
        /// </summary>
        public string ActionScriptDisplayString
        {
            get { return this.actionScriptDisplayString; }
            set { this.actionScriptDisplayString = value; }
        }

        /// <summary>
        /// Gets or sets the ConditionDisplayScriptString, this stores the Display version of the condition parameters
        /// </summary>
        public string ConditionScriptDisplayString
        {
            get { return this.conditionScriptDisplayString; }
            set { this.conditionScriptDisplayString = value; }
        }
    }
}
