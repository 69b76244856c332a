namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Common
{
    using System;
    using System.Collections.Generic;
    using System.Data.SQLite;
    using System.Diagnostics.CodeAnalysis;
    using Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic;
    using Welbetor.IA.daltaRix.ChronusENG.DataModel.Logging;

    /// <summary>
    /// Gives out the next row id per source and table, starting from the values stored in SQLite's
    /// sequence table. Ids are counted in memory only, and the dictionaries are not locked.
    /// </summary>
    public class IdGenerator : IIdGenerator
    {
        private Dictionary<string, Dictionary<string, int>> currentIDValues;

        private IList<SpecificIdGenerator> specificIdGenerators;

        public IdGenerator()
        {
            this.currentIDValues = new Dictionary<string, Dictionary<string, int>>();

            this.specificIdGenerators = new List<SpecificIdGenerator>();

            // add any specific id generators to the list
            this.specificIdGenerators.Add(new ParameterIdGenerator());
        }

        /// <summary>
        /// Initializes current id values for a source from its database connection
        /// </summary>
        /// <param name="source">The source that requires the id values initialized</param>
        /// <param name="connection">The database connection</param>
        /// <exception cref="System.ArgumentException">Cannot retrieve the table id sequence from the database if the source is null or empty.</exception>
        /// <exception cref="System.ArgumentNullException">Cannot retrieve the table id sequence from the database if no connection has been established</exception>
        /// <exception cref="System.Data.SQLite.SQLiteException">Error in SQLite</exception>
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        public void Initialize(string source, SQLiteConnection connection)
        {
            if (string.IsNullOrEmpty(source))
            {
                throw new ArgumentException("Cannot retrieve the table id sequence from the database if the source is null or empty.", "source");
            }

            if (connection == null)
            {
                throw new ArgumentNullException("connection", "Cannot retrieve the table id sequence from the database if no connection has been established");
            }

            // Initialization happens only once per source. Ids already handed out are not reset by
            // a second connect.
            if (!this.currentIDValues.ContainsKey(source))
            {
                var sourceIds = new Dictionary<string, int>();
                this.currentIDValues[source] = sourceIds;

                // sqlite_sequence lists only AUTOINCREMENT tables that have had rows inserted. Any
                // other table will start at 1 in GetNextID.
                var command = new SQLiteCommand(DbQuery.TableIdSequence, connection);
                SQLiteDataReader reader = null;

                try
                {
                    reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        sourceIds[reader.GetString(0)] = reader.GetInt32(1);
                    }

                    this.RunAllSpecificGenerators(sourceIds);
                }
                catch (SQLiteException exception)
                {
                    // The source is dropped again, so that the next connect reads the sequences.
                    this.currentIDValues.Remove(source);

                    // Rethrowing the caught variable this way resets the stack trace.
                    throw exception;
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Dispose();
                        reader = null;
                    }

                    if (command != null)
                    {
                        command.Dispose();
                        command = null;
                    }
                }
            }
            else
            {
                LoggingManager.Instance.LogMessage(string.Format("This source [{0}] has already been initialized.", source), MessageLevel.Information);
            }
        }

        /// <summary>
        /// Removes a database connection from the id generation
        /// </summary>
        /// <param name="source">The source to be removed</param>
        /// <exception cref="System.ArgumentException">Cannot remove the source from the dictionary if the source is null or empty.</exception>
        public void UnInitialize(string source)
        {
            if (string.IsNullOrEmpty(source))
            {
                throw new ArgumentException("Cannot remove the source from the dictionary if the source is null or empty.", "source");
            }

            if (this.currentIDValues.ContainsKey(source))
            {
                this.currentIDValues.Remove(source);
            }
        }

        /// <summary>
        /// Gets the next id for a given source and table name
        /// </summary>
        /// <param name="source">The source requesting the next id</param>
        /// <param name="tableName">The table which needs the next id</param>
        /// <returns>The next id value for the require table</returns>
        /// <exception cref="System.ArgumentException">
        /// Cannot retrieve the next id if the source is null or empty.
        /// or
        /// Cannot retrieve the next id if the tableName is null or empty.
        /// </exception>
        public int GetNextID(string source, string tableName)
        {
            if (string.IsNullOrEmpty(source))
            {
                throw new ArgumentException("Cannot retrieve the next id if the source is null or empty.", "source");
            }

            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentException("Cannot retrieve the next id if the tableName is null or empty.", "tableName");
            }

            // For a source that has not been initialized, the result is -1 and nothing is
            // recorded.
            var toReturn = -1;
            Dictionary<string, int> sourceIds = null;
            if (this.currentIDValues.TryGetValue(source, out sourceIds))
            {
                // Each id is the stored value plus one, and that value is saved back. For example,
                // a seq of 41 gives 42, then 43.
                if (sourceIds.TryGetValue(tableName, out toReturn))
                {
                    toReturn++;
                }
                else
                {
                    toReturn = 1;
                }

                sourceIds[tableName] = toReturn;
            }

            return toReturn;
        }

        private void RunAllSpecificGenerators(Dictionary<string, int> ids)
        {
            foreach (var generator in this.specificIdGenerators)
            {
                generator.AddSpecificIdGenerator(ids);
            }
        }
    }
}
