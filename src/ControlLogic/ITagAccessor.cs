using System.Collections.Generic;
using System.IO;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic
{
    /// <summary>
    /// Provides access to Tag information.
    /// </summary>
    public interface ITagAccessor
    {
        /// <summary>
        /// Get the items of Tag List from the database
        /// </summary>
        /// <returns>Return the the items of Tag List</returns>
        Dictionary<int, Tag> GetTagList(string moduleId, string modulePath);

        /// <summary>
        /// Get the items of Tag List from the database
        /// </summary>
        /// <param name="moduleId">Module id</param>
        /// <param name="modulePath">Path to the module</param>
        /// <param name="changesetId">The changeset id to retrieve</param>
        /// <param name="labelId">The label id to retrieve</param>
        /// <returns>Dictionary of Tags</returns>
        Dictionary<int, Tag> GetTagList(string moduleId, string modulePath, long changesetId, System.Guid labelId = default(System.Guid));

        /// <summary>
        /// Get the items of Tag List from the database
        /// </summary>
        /// <param name="moduleId">Module id</param>
        /// <param name="modulePath">Path to the module</param>
        /// <param name="labelId">The label id to retrieve</param>
        /// <returns>Dictionary of Tags</returns>
        Dictionary<int, Tag> GetTagList(string moduleId, string modulePath, System.Guid labelId);

        /// <summary>
        /// Save the tag to the database
        /// </summary>
        /// <param name="moduleID">ID of the Module</param>
        /// <param name="tag">The tag to be save to database</param>
        void Save(string moduleID, Tag tag);

        /// <summary>
        /// Creates an entry in a dictionary that binds the module to a database file
        /// and a counter for tags.
        /// </summary>
        bool Initialize(string moduleId, string modulePath, long changesetId);

        /// <summary>
        /// Creates an entry in a dictionary that binds the module to a database file
        /// and a counter for tags.
        /// </summary>
        bool Initialize(string moduleId, string modulePath);

        /// <summary>
        /// Creates an entry in a dictionary that binds the module to a database file
        /// and a counter for tags.
        /// </summary>
        /// <param name="moduleId"></param>
        /// <param name="modulePath"></param>
        /// <param name="labelId"></param>
        /// <returns>Operation Status</returns>
        bool Initialize(string moduleId, string modulePath, System.Guid labelId);

        /// <summary>
        /// Removes the refterences to the database file and counter for tags
        /// given by the module Id.
        /// </summary>
        /// <param name="moduleId">The Id of the module to uninitialize.</param>
        /// <param name="retainTableIdSequence">Indicates whether or not to clear the table Id sequence.</param>
        void Uninitialize(string moduleId, bool retainTableIdSequence = true);

        /// <summary>
        /// Uninitialize the tag with label and changeset
        /// </summary>
        /// <param name="moduleId">The Id of the module to uninitialize.</param>
        /// <param name="changesetId">The changeset id.</param>
        void Uninitialize(string moduleId, long changesetId);

        /// <summary>
        /// Removes the refterences to the database file and counter for tags
        /// given by the module Id.
        /// </summary>
        /// <param name="moduleId"></param>
        /// <param name="labelId"></param>
        void Uninitialize(string moduleId, System.Guid labelId);

        /// <summary>
        /// Clears the reference to the database file and clears the tag Id sequence
        /// for the module given by the specified module Id.
        /// </summary>
        /// <param name="moduleId">The Id of the module to uninitialize the id generator for.</param>
        void UninitializeIdGenerator(string moduleId);

        /// <summary>
        /// Creates an empty tag record in the module database.
        /// </summary>
        /// <param name="moduleId">Id of the module</param>
        /// <returns>Returns the newly created tag object</returns>
        Tag Create(string moduleId);

        /// <summary>
        /// Creates reference tag record in the module database.
        /// </summary>
        /// <param name="moduleId">Id of the module</param>
        /// <returns>Returns the newly created tag object</returns>
        Tag CreateReferenceTag(string moduleId);

        /// <summary>
        /// Starts the transaction.
        /// </summary>
        /// <param name="moduleId">The module Id.</param>
        void StartTransaction(string moduleId);

        /// <summary>
        /// Ends the transaction.
        /// </summary>
        /// <param name="moduleId">Module Id.</param>
        /// <param name="isCommitted">true if the changes to be commited; false to rollback.</param>
        void EndTransaction(string moduleId, bool isCommitted);

        /// <summary>
        /// Reclaims the unused space in the database file and reduces the size of the database file.
        /// </summary>
        /// <param name="moduleId">Module Id.</param>
        void Vacuum(string moduleId);

        /// <summary>
        /// Clears the database connection cache.
        /// </summary>
        /// <param name="moduleId">Module id to clear the database connection</param>
        void ClearDBConnection(string moduleId);
    }
}
