using System.Collections.Generic;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic
{
    /// <summary>
    /// Provides access to Parameter information.
    /// </summary>
    public interface IParameterAccessor
    {
        /// <summary>
        /// Creates a Parameter for a specified module. 
        /// </summary>
        /// <param name="moduleId">Module Id</param>
        /// <param name="tagId">Tag Id of the parameter's tag</param>
        /// <param name="name">Parameter name</param>
        /// <param name="index">Parameter unique index</param>
        /// <param name="subId">Parameter sub Id</param>
        /// <param name="type">Parameter type</param>
        /// <param name="baseClassValue">Parameter's value in string format</param>
        /// <param name="parentTag">Tag object</param>
        /// <returns></returns>
        Parameter Create(string moduleId, int tagId, string name, int index, string subId, ParameterType type, string baseClassValue, Tag parentTag);

        /// <summary>
        /// Add column to Parameter table for version ro1.0.2
        /// </summary>
        /// <param name="moduleId">Module Id</param>
        void AddIsEditableEnabledColumn(string moduleId);

        /// <summary>
        /// Saves a specified parameter to the module database.
        /// </summary>
        /// <param name="moduleId">Module Id</param>
        /// <param name="parameter">Parameter to save</param>
        void Save(string moduleId, Parameter parameter);

        /// <summary>
        /// Loads all parameter information from the database of the specified module.
        /// </summary>
        /// <param name="moduleId">Id of the module</param>
        /// <param name="tagList">List of tags contained by the module</param>
        /// <param name="isGlobal">Flag to determine whether module is global</param>
        /// <returns>Dictionary of dictionaries that contains all parameter records of every tag in the specified module. The Outer key is the tag Id, while the inner key is the parameter Id.</returns>
        Dictionary<int, Dictionary<string, Parameter>> GetAllParameterList(string moduleId, Dictionary<int, Tag> tagList, bool isGlobal = false);

        /// <summary>
        /// Loads all parameter information from the database of the specified module.
        /// </summary>
        /// <param name="moduleId">Id of the module</param>
        /// <param name="tagList">List of tags contained by the module</param>
        /// <param name="labelId">Label Id</param>
        /// <returns>Dictionary of dictionaries that contains all parameter records of every tag in the specified module. The Outer key is the tag Id, while the inner key is the parameter Id.</returns>
        Dictionary<int, Dictionary<string, Parameter>> GetAllParameterList(string moduleId, Dictionary<int, Tag> tagList, System.Guid labelId);

        /// <summary>
        /// Loads all parameter information from the database of the specified module.
        /// </summary>
        /// <param name="moduleId">Id of the module</param>
        /// <param name="tagList">List of tags contained by the module</param>
        /// <param name="changesetId">changeset Id</param>
        /// <param name="labelId">Label Id</param>
        /// <returns>Dictionary of dictionaries that contains all parameter records of every tag in the specified module. The Outer key is the tag Id, while the inner key is the parameter Id.</returns>
        Dictionary<int, Dictionary<string, Parameter>> GetAllParameterList(string moduleId, Dictionary<int, Tag> tagList, long changesetId, System.Guid labelId = default(System.Guid));
    }
}
