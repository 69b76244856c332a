using System;
using System.IO;
    
namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic
{
    /// <summary>
    /// Provides access to ModuleRule IOUpdateState information.
    /// </summary>
    public interface IModuleRuleIOUpdateStatesAccessor
    {
        /// <summary>
        /// Creates an entry in a dictionary that binds the module to a database file
        /// and a counter for IOUpdateState information.
        /// </summary>
        bool Initialize(string moduleId, string modulePath);

        /// <summary>
        /// Removes the refterences to the database file and counter for IOUpdateState
        /// given by the module Id.
        /// </summary>
        /// <param name="moduleId">The Id of the module to uninitialize.</param>
        void Uninitialize(string moduleId);

        /// <summary>
        /// Check if specified table is exist in IOUpdateState information.
        /// </summary>
        /// <param name="tableName">table name</param>
        /// <returns>Return True if the table is exist.</returns>
        bool HasTable(string moduleId, string tableName);

        /// <summary>
        /// Create specified table in IOUpdateState information.
        /// </summary>
        /// <param name="tableName">table name</param>
        void CreateTable(string moduleId, string tableName);

        /// <summary>
        /// Create IOUpdateState from specified input stream.
        /// For migration.
        /// </summary>
        /// <param name="ioUpdatesToRead">Input stream to read</param>
        /// <returns>
        /// Return IOUpdateState that read from the stream.
        /// </returns>
        [Obsolete]
        IOUpdateStates ReadIOUpdateStates(Stream ioUpdatesToRead);

        /// <summary>
        /// Create IOUpdateState from specified file.
        /// For migration.
        /// </summary>
        /// <param name="ioUpdatesFilePath">File path to read</param>
        /// <returns>
        /// Return IOUpdateState that read from the file.
        /// </returns>
        [Obsolete]
        IOUpdateStates ReadIOUpdateStates(string ioUpdatesFilePath);

        /// <summary>
        /// Save IOUpdate to specified file.
        /// For migration.
        /// </summary>
        /// <param name="ioUpdateStates">IOUpdateState to save</param>
        /// <param name="ioUpdatesFilePath">File path to save</param>
        [Obsolete]
        void SaveIOUpdateStates(IOUpdateStates ioUpdateStates, string ioUpdatesFilePath);

        /// <summary>
        /// Get IOUpdateStates singleton instance.
        /// </summary>
        /// <returns>IOUpdateStates instance</returns>
        IOUpdateStates GetIOUpdateStates(string moduleId);

        /// <summary>
        /// Save IOUpdateStates.
        /// </summary>
        /// <param name="moduleId">moduleId sender</param>
        /// <param name="ioUpdateStates">IOUpdatesStates instance</param>
        void Save(string moduleId, IOUpdateStates ioUpdateStates);
    }
}
