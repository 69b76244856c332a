using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Rule;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ModuleRule
{
    /// <summary>
    /// This class provides an interface to access the module rules file with XML.
    /// </summary>
    public class ModuleRulesAccessor : IModuleRulesAccessor
    {
        /// <summary>
        /// Saves the given <see cref="ModuleRules" /> to the file specified.
        /// </summary>
        /// <param name="ruleFilePath">A string contains the path of the module rules file</param>
        /// <param name="rules">Module rules data.</param>
        public void Save(string ruleFilePath, ModuleRules rules)
        {
            IRuleAccessor ruleAccessor = new RuleAccessor();
            ruleAccessor.Save<ModuleRules>(ruleFilePath, rules);
        }

        /// <summary>
        /// Read <see cref="ModuleRules" />.
        /// </summary>
        /// <param name="ruleFilePath">A string contains the path of the module rules file</param>
        /// <returns>Module rules data which is read from the file specified.
        /// If the XML serialization is failed, returns null.
        /// </returns>
        public ModuleRules Read(string ruleFilePath)
        {
            IRuleAccessor ruleAccessor = new RuleAccessor();
            return ruleAccessor.Read<ModuleRules>(ruleFilePath);
        }

        /// <summary>
        /// Read <see cref="ModuleRules" /> from a feed stream.
        /// </summary>
        /// <param name="moduleRuleStream">module rule stream.</param>
        /// <returns>Module rules data which is read from the file specified.
        /// If the XML serialization is failed, returns null.
        /// </returns>
        public ModuleRules Read(Stream moduleRuleStream)
        {
            IRuleAccessor ruleAccessor = new RuleAccessor();
            return ruleAccessor.Read<ModuleRules>(moduleRuleStream);
        }

        /// <summary>
        /// Read the enable parameter.
        /// </summary>
        /// <param name="moduleRuleStream">module rule stream.</param>
        /// <returns>rule enable parameter that success add data.</returns>
        public IDictionary<int, List<string>> GetRuleEnabledParameter(Stream moduleRuleStream)
        {
            if (moduleRuleStream == null)
            {
                throw new ArgumentNullException("moduleRuleStream");
            }
        
            IRuleAccessor ruleAccessor = new RuleAccessor();
            var ruleEnableParam = new Dictionary<int, List<string>>();
            var moduleRules = ruleAccessor.Read<ModuleRules>(moduleRuleStream);

            if (moduleRules != null && moduleRules.RuleSet != null)
            {
                foreach (var moduleRule in moduleRules.RuleSet)
                {
                    // A null inner dictionary or a null rule value makes this throw.
                    var ruleTable = moduleRule.Value.Where(pRule => pRule.Value.IsEnabled).Select(pRule => pRule.Key).ToList();

                    if (ruleTable.Count > 0)
                    {
                        ruleEnableParam.Add(moduleRule.Key, ruleTable);
                    }
                }
            }

           return ruleEnableParam;
        }
    }
}
