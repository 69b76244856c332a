using System.Collections.Generic;
using System.IO;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ModuleRule
{
    /// <summary>
    /// Provides access to the ModuleRules data.
    /// </summary>
    public interface IModuleRulesAccessor
    {
        /// <summary>
        /// Serializes a ModuleRules object to a xml file.
        /// </summary>
        /// <param name="fullFilePath">File path to the file which can be created</param>
        /// <param name="moduleRuleToSerialize">The object specifies the data to be serialized</param>
        void Save(string fullFilePath, ModuleRules moduleRuleToSerialize);
        
        /// <summary>
        /// Deserializes a xml file to ModuleRules data.
        /// </summary>
        /// <param name="fullFilePath">File path to the file which can be read</param>
        /// <returns>A ModuleRules instance which is filled with the data read from the file specified.</returns>
        ModuleRules Read(string fullFilePath);

        /// <summary>
        /// Deserializes a xml stream to ModuleRules data.
        /// </summary>
        /// <param name="moduleRuleStream">Stream for reading</param>
        /// <returns>A ModuleRules instance which is filled with the data read from the file specified.</returns>
        ModuleRules Read(Stream moduleRuleStream);

        /// <summary>
        /// Get enabled rule parameter object.
        /// </summary>
        /// <param name="moduleRuleStream">Stream for reading</param>
        /// <returns>A dictionary object that contains rule numbers and parameterd.</returns>
        IDictionary<int, List<string>> GetRuleEnabledParameter(Stream moduleRuleStream);
    }
}
