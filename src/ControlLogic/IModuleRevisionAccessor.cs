namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic
{
    /// <summary>
    /// Provides access to the Module Revision information.
    /// </summary>
    public interface IModuleRevisionAccessor
    {
        /// <summary>
        /// Create Module Revision information on the database.
        /// </summary>
        /// <param name="moduleId">Id of the module</param>
        /// <returns>True if the information succesfully created</returns>
        bool CreateModuleRevisionInfo(string moduleId);

        /// <summary>
        /// Get Module Revision information of the specified module from the database.
        /// </summary>
        /// <param name="moduleId">Id of the module</param>
        /// <returns>Return the ModuleRevision object</returns>
        ModuleRevision GetModuleRevision(string moduleId);

        /// <summary>
        /// Update Module Revision information into the database.
        /// </summary>
        /// <param name="moduleId">Id of the module</param>
        /// <param name="moduleRevision">The Module revision object use to fill the information</param>
        /// <returns>Return True if the information is succesfully updated to the database.</returns>
        bool UpdateModuleRevision(string moduleId, ModuleRevision moduleRevision);

        /// <summary>
        /// Check if module revision information table is exist in the database
        /// </summary>
        /// <param name="moduleId">Id of the module</param>
        /// <returns>Return True if the table is exist.</returns>
        bool IsTableExist(string moduleId);

        /// <summary>
        /// Creates an entry in a dictionary that binds the module to a database file
        /// and a counter for ModuleRevision information.
        /// </summary>
        bool Initialize(string moduleId, string modulePath);

        /// <summary>
        /// Removes the refterences to the database file and counter for ModuleRevision
        /// given by the module Id.
        /// </summary>
        /// <param name="moduleId">The Id of the module to uninitialize.</param>
        void Uninitialize(string moduleId);
    }
}
