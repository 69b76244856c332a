using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ModuleRule
{
    /// <summary>
    /// This class defines an output parameter, which aggregates each input parameter evaluation rules.
    /// </summary>
    [DataContract]
    public class ModuleRules
    {
        private string moduleID;
        /// <summary>
        /// The initializer does not run under the data contract serializer, so RuleSet can be null
        /// after reading; callers check for that.
        /// </summary>
        private Dictionary<int, Dictionary<string, ModuleRule>> ruleSet = new Dictionary<int, Dictionary<string, ModuleRule>>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleRules"/> class.
        /// </summary>
        /// <param name="moduleID">Module ID.</param>
        public ModuleRules(string moduleID)
        {
            if (string.IsNullOrEmpty(moduleID))
            {
                throw new ArgumentException("The argument is either null or empty in ModuleRules class constructor.", "moduleID");
            }

            this.moduleID = moduleID;
        }

        /// <summary>
        /// Gets or sets the module ID.
        /// </summary>
        [DataMember]
        public string ModuleID
        {
            get
            {
                return this.moduleID;
            }

            // Unlike the constructor, the setter accepts null or empty.
            set
            {
                this.moduleID = value;
            }
        }

        /// <summary>
        /// Gets or sets the set of output parameter name and its evaluation rule.
        /// </summary>
        [DataMember]
        public Dictionary<int, Dictionary<string, ModuleRule>> RuleSet
        {
            get
            {
                return this.ruleSet;
            }

            set
            {
                this.ruleSet = value;
            }
        }
    }
}
