namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Common
{
    using System.Data.SQLite;

    /// <summary>
    /// Gives out the next row id per source (module) and table.
    /// </summary>
    public interface IIdGenerator
    {
        /// <summary>
        /// Initializes the id values of a source from its database connection.
        /// </summary>
        /// <param name="source">The source that requires the id values initialized</param>
        /// <param name="connection">The database connection</param>
        void Initialize(string source, SQLiteConnection connection);

        /// <summary>
        /// Removes a source from the id generation.
        /// </summary>
        /// <param name="source">The source to be removed</param>
        void UnInitialize(string source);

        /// <summary>
        /// Gets the next id for a given source and table name.
        /// </summary>
        /// <param name="source">The source requesting the next id</param>
        /// <param name="tableName">The table which needs the next id</param>
        /// <returns>The next id value for the table</returns>
        int GetNextID(string source, string tableName);
    }
}
