using System;
using System.Data.SQLite;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Common
{
    /// <summary>
    /// Provides access to a database connection on a per module basis.
    /// </summary>
    public interface IDbConnectionAccessor
    {
        /// <summary>
        /// Registers a database file as accessible for a particular module.
        /// </summary>
        /// <param name="moduleId">The Id of the module for which to register the database file</param>
        /// <param name="dbFullPath">The full path of the database file</param>
        /// <param name="changesetId">The changeset Id to retrieve</param>
        /// <param name="labelId">The label Id to retrieve</param>
        /// <returns>True if the db connection was successful, else false.</returns>
        bool ConnectToDb(string moduleId, string dbFullPath, long changesetId, Guid labelId = default(Guid));

        /// <summary>
        /// Disconnects a module association to a database file it was registered to.
        /// </summary>
        /// <param name="moduleId">The Id of the module to disassociate</param>
        /// <param name="changesetId">The changeset Id to retrieve</param>
        /// <param name="labelId">The label Id to retrieve</param>
        void DisconnectFromDb(string moduleId, long changesetId, Guid labelId = default(Guid));

        /// <summary>
        /// Returns a SqliteConnection for the specified module if it is available.
        /// </summary>
        /// <param name="moduleId">The Id of the module for which to retrieve the SqliteConnection</param>
        /// <param name="changesetId">The changeset Id to retrieve</param>
        /// <param name="conn">SqliteConnection to return</param>
        /// <param name="labelId">The label Id to retrieve</param>
        /// <returns>True if connection exists, else false.</returns>
        bool TryGetDbConnection(string moduleId, long changesetId, out SQLiteConnection conn, Guid labelId = default(Guid));

        /// <summary>
        /// Retrieves a database connection for the specified module Id (only master).
        /// </summary>
        /// <param name="moduleId">The module Id of which to get the connection.</param>
        /// <param name="conn">The database connection</param>
        /// <returns></returns>
        bool TryGetDbConnection(string moduleId, out SQLiteConnection conn);

        /// <summary>
        /// Starts a SqliteTransaction for the specified module Id.
        /// </summary>
        /// <param name="moduleId">The module Id for which to start the transaction</param>
        /// <returns>True if the transaction was successfully started; otherwise, false.</returns>
        bool StartTransaction(string moduleId);

        /// <summary>
        /// Ends a SqliteTransaction for the specified module Id.
        /// </summary>
        /// <param name="moduleId">The module Id for which to end the transaction</param>
        /// <param name="toCommit">true if the changes were to be commited; otherwise false to rollback.</param>
        void EndTransaction(string moduleId, bool toCommit);

        /// <summary>
        /// Clears the database connection cache.
        /// </summary>
        /// <param name="moduleId">Module id to clear the database connection</param>
        void ClearDBConnection(string moduleId);
    }
}
