#region Using Directives
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Common;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Logging;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums;
using System.Globalization;
#endregion

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic
{
    /// <summary>
    /// Singular responsibility: database accessor for control logic historical data.
    /// </summary>
    public class ControlLogicHistoryAccessor : IControlLogicHistoryAccessor
    {
        #region Private Fields

        private IDbConnectionAccessor dbConnectionAccessor;

        private IIdGenerator idGenerator;
        /// <summary>
        /// Per-module cache of History ids keyed by module type. Entries are added once a module's
        /// History table is read or a first row is inserted, and are never removed, so a row
        /// deleted or re-keyed elsewhere leaves a stale id here.
        /// </summary>
        private Dictionary<string, Dictionary<ModuleType, int>> modulesTypesStoredPerModule;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="idGenerator"> Id generator. </param>
        /// <param name="dbConnectionAccessor"> Database conneciton accessor. </param>
        public ControlLogicHistoryAccessor(IIdGenerator idGenerator, IDbConnectionAccessor dbConnectionAccessor)
        {
            // Both dependencies are stored as given; a null is not detected until the first save
            // or read uses it.
            this.idGenerator = idGenerator;
            this.dbConnectionAccessor = dbConnectionAccessor;
            // Starts empty, so the first access for each module always reads the History table
            // from its database.
            this.modulesTypesStoredPerModule = new Dictionary<string, Dictionary<ModuleType, int>>();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Method for saving control logic timestamp to History Table.
        /// </summary>
        /// <param name="moduleId">Id of the module.</param>
        /// <param name="moduleType"> Type of the module. </param>
        /// <param name="timeStamp">Timestamp.</param>
        /// <exception cref="ArgumentException">Thrown if module id is null or empty.</exception>
        /// <exception cref="InvalidOperationException">Thrown if can't get database connection, 
        /// Thrown when there is an error in querying to sqlite database.</exception>
        public void SaveTimeStamp(string moduleId, ModuleType moduleType, long timeStamp)
        {
            // An empty or null id is rejected before any connection lookup, so no database is
            // touched for it.
            if (string.IsNullOrEmpty(moduleId))
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.InvariantCulture, "The timestamp can't be saved when the moduleId is null or empty. moduleId: {0}", moduleId));
            }

            SQLiteConnection sqliteConnection;
            SQLiteCommand sqliteCommand = null;
            int moduleTypeId;
            // Built up front from the timestamp alone: zero selects the query that stamps the
            // database's current time, any other value selects the query bound to @LastSaved.
            var updateQuery = this.GetUpdateQuery(timeStamp);

            // This overload is called with -1 as its second argument, unlike GetTimestamp, which
            // uses the single-argument form.
            if (this.dbConnectionAccessor.TryGetDbConnection(moduleId, -1, out sqliteConnection))
            {
                try
                {
                    Dictionary<ModuleType, int> storedModuleTypes = new Dictionary<ModuleType, int>();

                    //Avoid querying the database when a module type is stored. Assumes that existing record in the history table will be constant
                    //e.g. [5] PID is stored, get the corresponding history Id for PID module type from the dictionary and it will avoid 
                    //querying the database (EnsureModuleTypeExists method).
                    if (this.modulesTypesStoredPerModule.TryGetValue(moduleId, out storedModuleTypes)
                        && storedModuleTypes.TryGetValue(moduleType, out moduleTypeId))
                    {
                        // Cache hit path: no SELECT is issued, the cached id is trusted to still
                        // exist in History.
                        sqliteCommand = new SQLiteCommand(updateQuery, sqliteConnection);
                        this.UpdateTimeStamp(moduleTypeId, sqliteCommand, timeStamp);
                    }
                    else
                    {
                        // Cache miss: reload every History row of this module's database to learn
                        // which module types already have a row.
                        storedModuleTypes = this.GetStoredModuleTypes(sqliteConnection);
                        // A row is inserted when this module type has none yet, whether or not
                        // other module types are stored.
                        if (!storedModuleTypes.ContainsKey(moduleType))
                        {
                            // The id comes from the shared generator under the "History" category
                            // rather than from SQLite, so rows are written with an explicit id.
                            moduleTypeId = this.idGenerator.GetNextID(moduleId, QueryConstants.History);
                            // A zero timestamp means "now": STRFTIME('%s','now') writes Unix
                            // seconds computed by SQLite, so no @LastSaved parameter is bound.
                            if (timeStamp == 0)
                            {
                                // The VALUES list relies on History having exactly the columns
                                // Id, ModuleType, LastSaved in that order.
                                sqliteCommand = new SQLiteCommand(DbQuery.AddHistory, sqliteConnection);
                                this.AddHistory(moduleType, moduleTypeId, sqliteCommand);
                            }
                            else
                            {
                                // The caller's timestamp is stored unchanged.
                                sqliteCommand = new SQLiteCommand(DbQuery.AddHistoryAllValues, sqliteConnection);
                                this.AddHistory(moduleType, moduleTypeId, timeStamp, sqliteCommand);
                            }

                            // After this add the cache holds the rows read above and the newly
                            // inserted one.
                            storedModuleTypes.Add(moduleType, moduleTypeId);
                            this.modulesTypesStoredPerModule[moduleId] = storedModuleTypes;
                        }
                        else
                        {
                            // The rows found by the SELECT are not cached on this path.
                            storedModuleTypes.TryGetValue(moduleType, out moduleTypeId);
                            sqliteCommand = new SQLiteCommand(updateQuery, sqliteConnection);
                            this.UpdateTimeStamp(moduleTypeId, sqliteCommand, timeStamp);
                        }
                    }
                }
                catch (SQLiteException err)
                {
                    // Only SQLiteException is wrapped. Other failures propagate unwrapped, such as
                    // the InvalidOperationException raised by GetStoredModuleTypes.
                    var message = string.Format(CultureInfo.InvariantCulture, "An error has occurred in saving the timestamp to History Table. ModuleId: [{0}], Message: [{1}], StackTrace: [{2}]", moduleId, err.Message, err.StackTrace);
                    LoggingManager.Instance.LogMessage(message, MessageLevel.Error);
                    throw new InvalidOperationException(message, err);
                }
                finally
                {
                    if (sqliteCommand != null)
                    {
                        sqliteCommand.Dispose();
                        sqliteCommand = null;
                    }
                }
            }
            else
            {
                throw new InvalidOperationException(
                string.Format(CultureInfo.InvariantCulture, "No db connection has been opened for this moduleId[{0}] so control logic timestamp can't be saved.", moduleId));
            }
        }

        /// <summary>
        /// Method for getting control logic timestamp from History Table.
        /// </summary>
        /// <param name="moduleId">Id of the module.</param>
        /// <param name="moduleType"> Type of the module. </param>
        /// <returns>Control logic timestamp.</returns>
        /// <exception cref="InvalidOperationException">
        /// Thrown if cant get db connection, 
        /// Thrown if there was an error in converting the object value to DateTime class,
        /// Thrown if there is invalid casting in the object value that will convert to DateTime,
        /// Thrown if there is an overflow when getting the object value,
        /// Thrown when there is an error in querying to sqlite database.
        /// </exception>
        public long GetTimestamp(string moduleId, ModuleType moduleType)
        {
            SQLiteConnection sqliteConnection;
            SQLiteCommand sqliteCommand = null;
            // Declared outside the try so the finally block can release whatever was created
            // before a failure.
            SQLiteDataReader myreader = null;
            // Stays 0 when no History row matches, including when GetModuleTypeId returns 0 for an
            // unknown type.
            long timestamp = 0;
            var logMessage = "An error has occurred in getting the timestamp from History Table. ModuleId: [{0}], Message: [{1}], StackTrace: [{2}]";
            if (this.dbConnectionAccessor.TryGetDbConnection(moduleId, out sqliteConnection))
            {
                try
                {
                    // May hit the database to fill the cache when the module or type is not cached
                    // yet.
                    var moduleTypeId = this.GetModuleTypeId(moduleId, moduleType, sqliteConnection);
                    sqliteCommand = new SQLiteCommand(DbQuery.GetTimestamp, sqliteConnection);
                    sqliteCommand.Parameters.Add(QueryConstants.AtId, DbType.Int32).Value = moduleTypeId;
                    myreader = sqliteCommand.ExecuteReader();

                    // Id is expected to be unique; should several rows match, the last one read
                    // wins.
                    while (myreader.Read())
                    {
                        // A DBNull in LastSaved makes Convert.ToInt64 throw InvalidCastException,
                        // which is wrapped below.
                        timestamp = Convert.ToInt64(myreader[QueryConstants.LastSaved]);
                    }
                }
                catch (FormatException err)
                {
                    var message = string.Format(CultureInfo.InvariantCulture, logMessage, moduleId, err.Message, err.StackTrace);
                    LoggingManager.Instance.LogMessage(message, MessageLevel.Error);
                    throw new InvalidOperationException(message, err);
                }
                catch (InvalidCastException err)
                {
                    var message = string.Format(CultureInfo.InvariantCulture, logMessage, moduleId, err.Message, err.StackTrace);
                    LoggingManager.Instance.LogMessage(message, MessageLevel.Error);
                    throw new InvalidOperationException(message, err);
                }
                catch (OverflowException err)
                {
                    var message = string.Format(CultureInfo.InvariantCulture, logMessage, moduleId, err.Message, err.StackTrace);
                    LoggingManager.Instance.LogMessage(message, MessageLevel.Error);
                    throw new InvalidOperationException(message, err);
                }
                catch (SQLiteException err)
                {
                    var message = string.Format(CultureInfo.InvariantCulture, logMessage, moduleId, err.Message, err.StackTrace);
                    LoggingManager.Instance.LogMessage(message, MessageLevel.Error);
                    throw new InvalidOperationException(message, err);
                }
                finally
                {
                    // The reader is closed before its command is disposed, the same order
                    // GetStoredModuleTypes uses.
                    if (myreader != null)
                    {
                        myreader.Close();
                        myreader.Dispose();
                    }

                    if (sqliteCommand != null)
                    {
                        sqliteCommand.Dispose();
                        sqliteCommand = null;
                    }
                }

            }
            else
            {
                throw new InvalidOperationException(
                string.Format(CultureInfo.InvariantCulture, "No db connection has been opened for this moduleId[{0}] so control logic timestamp can't be retrieved.", moduleId));
            }

            return timestamp;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Method to get the id in History Table of the module type in the database.
        /// </summary>
        /// <param name="moduleId"> Id of the module. </param>
        /// <param name="moduleType"> Type of the module. </param>
        /// <param name="sqliteConnection"> Database connection of the sqlite database. </param>
        /// <returns> History Id of the specified module type. Outputs 0 if moduletype is not stored. </returns>
        /// <exception cref="InvalidOperationException">Thrown when there is an error in querying to sqlite database.</exception>
        private int GetModuleTypeId(string moduleId, ModuleType moduleType, SQLiteConnection sqliteConnection)
        {
            // 0 is returned when the type is not stored, and callers treat it as "no row".
            var moduleTypeId = 0;
            Dictionary<ModuleType, int> storedModuleTypes = new Dictionary<ModuleType, int>();

            //Avoid querying the database by reading the stored module types.
            if (this.modulesTypesStoredPerModule.Count() > 0)
            {
                // TryGetValue overwrites the pre-allocated dictionary, so that initial allocation
                // is never used.
                if (this.modulesTypesStoredPerModule.TryGetValue(moduleId, out storedModuleTypes))
                {
                    if (storedModuleTypes.Count() > 0)
                    {
                        if (storedModuleTypes.TryGetValue(moduleType, out moduleTypeId))
                        {
                            return moduleTypeId;
                        }
                    }
                }
            }

            // Proceed querying the database
            storedModuleTypes = this.GetStoredModuleTypes(sqliteConnection);
            // An empty result is not cached, so every lookup for a module with an empty table
            // queries again.
            if (storedModuleTypes.Count() > 0)
            {
                // Replaces the module's whole cache entry with the table contents, discarding ids
                // cached earlier.
                this.modulesTypesStoredPerModule[moduleId] = storedModuleTypes;
            }

            // Missing type leaves moduleTypeId at 0 (TryGetValue's default).
            storedModuleTypes.TryGetValue(moduleType, out moduleTypeId);
            return moduleTypeId;
        }

        /// <summary>
        /// Method to get Stored Module Types in History table.
        /// </summary>
        /// <returns> List of stored module types. </returns>
        /// <exception cref="InvalidOperationException">Thrown when there is an error in querying to sqlite database.</exception>
        private Dictionary<ModuleType, int> GetStoredModuleTypes(SQLiteConnection sqliteConnection)
        {
            SQLiteCommand sqliteCommand = null;
            SQLiteDataReader myreader = null;
            Dictionary<ModuleType, int> storedModuleTypes = new Dictionary<ModuleType, int>();

            try
            {
                sqliteCommand = new SQLiteCommand(DbQuery.GetStoredModuleTypes, sqliteConnection);
                myreader = sqliteCommand.ExecuteReader();

                while (myreader.Read())
                {
                    // Each History row maps one ModuleType to its Id. Two rows with the same
                    // ModuleType make Dictionary.Add throw ArgumentException, which the catch
                    // below does not wrap.
                    var id = Convert.ToInt32(myreader[QueryConstants.Id]);
                    // The integer is cast without validation, so a value outside the enum still
                    // becomes a ModuleType key.
                    var moduleType = (ModuleType)Convert.ToInt32(myreader[QueryConstants.ModuleType]);
                    storedModuleTypes.Add(moduleType, id);
                }
            }
            catch (SQLiteException err)
            {
                var message = string.Format(CultureInfo.InvariantCulture, "An error has occurred in getting the stored module types from History Table. Message: [{0}], StackTrace: [{1}]",  err.Message, err.StackTrace);
                LoggingManager.Instance.LogMessage(message,MessageLevel.Error);
                throw new InvalidOperationException(message, err);
            }
            finally
            {
                if (myreader != null)
                {
                    myreader.Close();
                    myreader.Dispose();
                }

                if (sqliteCommand != null)
                {
                    sqliteCommand.Dispose();
                    sqliteCommand = null;
                }
            }

            return storedModuleTypes;
        }

        /// <summary>
        /// Method to update the timestamp of the module in the History Table.
        /// </summary>
        /// <param name="id"> Id of the record to be updated. </param>
        /// <param name="command"> Command object. </param>
        /// <param name="timestamp">   The timestamp to be set. </param>
        private void UpdateTimeStamp(int id, SQLiteCommand command, long timestamp)
        {
            command.Parameters.Add(QueryConstants.AtId, DbType.Int32).Value = id;
            // For a zero timestamp the current-time query has no @LastSaved placeholder, so none
            // is bound; this must match the choice made in GetUpdateQuery.
            if (timestamp != 0)
            {
                command.Parameters.Add(QueryConstants.AtLastSaved, DbType.Int64).Value = timestamp;
            }

            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Method to insert the record in the History table.
        /// </summary>
        /// <param name="moduleType"> The module type. </param>
        /// <param name="id"> Id of the record to be updated. </param>
        /// <param name="timestamp">   The timestamp to be set. </param>
        /// <param name="command"> Command object. </param>
        private void AddHistory(ModuleType moduleType, int id, long timestamp, SQLiteCommand command)
        {
            command.Parameters.Add(QueryConstants.AtId, DbType.Int32).Value = id;
            // The enum is bound as its Int32 value, the form GetStoredModuleTypes reads back.
            command.Parameters.Add(QueryConstants.AtModuleType, DbType.Int32).Value = moduleType;
            command.Parameters.Add(QueryConstants.AtLastSaved, DbType.Int64).Value = timestamp;
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Method to insert the record with current time stamp in the History table.
        /// </summary>
        /// <param name="moduleType"> The module type. </param>
        /// <param name="id"> Id of the record to be updated. </param>
        /// <param name="command"> Command object. </param>
        private void AddHistory(ModuleType moduleType, int id, SQLiteCommand command)
        {
            command.Parameters.Add(QueryConstants.AtId, DbType.Int32).Value = id;
            command.Parameters.Add(QueryConstants.AtModuleType, DbType.Int32).Value = moduleType;
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Zero is the sentinel for "use the database clock".
        /// </summary>
        private string GetUpdateQuery(long timeStamp)
        {
            if (timeStamp == 0)
            {
                return DbQuery.UpdateHistoryWithCurrentTimeStamp;
            }

            return DbQuery.UpdateHistoryWithOtherTimeStamp;
        }

        #endregion
    }
}
