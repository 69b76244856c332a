/*
 * Loads and saves a module's IO update states (pairs of IO tag name and signal modification token)
 * in a table of its ControlLogic.db. An older path still reads and writes them as XML through an
 * injected serializer. Each constructor sets only one of the two fields, so an instance supports
 * either the obsolete XML methods or the database methods, not both. For the database path,
 * Initialize opens the module's connection first, CreateTable creates the table when HasTable
 * reports it missing, GetIOUpdateStates reads every row marked unchanged, and Save writes back
 * only the entries marked Added, Deleted or Updated. SQLite errors are logged and rethrown.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Common;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Logging;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic
{
    /// <summary>
    /// This class is responsible to handle the Saving and loading IO Update states of ControlLogic module.
    /// </summary>
    public class ModuleRuleIOUpdateStatesAccessor : IModuleRuleIOUpdateStatesAccessor
    {
        /// <summary>
        /// XMLSerializer.
        /// </summary>
        private IXmlSerializer<IOUpdateStates> xmlSerializer;
        /// <summary>
        /// Set only by the database constructor; instances built with the obsolete constructor
        /// leave it null.
        /// </summary>
        private IDbConnectionAccessor dbConnectionAccessor;

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleRuleIOUpdateStatesAccessor"/> class.
        /// </summary>
        /// <param name="dbConnectionAccessor">Intance of IDbConnectionAccessor</param>
        public ModuleRuleIOUpdateStatesAccessor(IDbConnectionAccessor dbConnectionAccessor)
        {
            // Leaves xmlSerializer null, so the obsolete XML methods cannot be used on this
            // instance.
            this.dbConnectionAccessor = dbConnectionAccessor ?? throw new ArgumentNullException(nameof(dbConnectionAccessor));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleRuleIOUpdateStatesAccessor"/> class.
        /// </summary>
        /// <param name="xmlSerializer">Instance of IXMLSerializer</param>
        [Obsolete]
        public ModuleRuleIOUpdateStatesAccessor(IXmlSerializer<IOUpdateStates> xmlSerializer)
        {
            // This constructor leaves dbConnectionAccessor null, so only the XML read and save
            // methods work on this instance.
            if (xmlSerializer == null)
            {
                throw new ArgumentNullException(nameof(xmlSerializer));
            }

            this.xmlSerializer = xmlSerializer;
        }

        /// <summary>
        /// Reads the information from the file and updates into list of IO updates.
        /// </summary>
        /// <param name="ioUpdatesToRead">The file path to be read.</param>
        /// <returns>Returns the IOUpdates.</returns>
        [Obsolete]
        public IOUpdateStates ReadIOUpdateStates(Stream ioUpdatesToRead)
        {
            if (ioUpdatesToRead == null)
            {
                throw new ArgumentNullException(nameof(ioUpdatesToRead), "Stream that contains the IO Updates cannot be null.");
            }

            // The stream is rewound so the serializer reads from the start even after earlier
            // reads or writes. The stream must therefore be seekable, since setting Position on a
            // non-seekable stream throws.
            if (ioUpdatesToRead.Position != 0)
            {
                ioUpdatesToRead.Position = 0;
            }

            // The serializer builds the IOUpdateStates from the XML whose root element is
            // ModuleRuleIOUpdateStates.
            return this.xmlSerializer.Load(ioUpdatesToRead);
        }

        /// <summary>
        /// Reads the information from the file and updates into list of IO updates.
        /// </summary>
        /// <param name="ioUpdatesFilePath">The file path to be read.</param>
        /// <returns>Returns the IOUpdates.</returns>
        [Obsolete]
        public IOUpdateStates ReadIOUpdateStates(string ioUpdatesFilePath)
        {
            if (string.IsNullOrEmpty(ioUpdatesFilePath))
            {
                throw new ArgumentNullException(nameof(ioUpdatesFilePath), "IO Updates file path cannot be null or empty.");
            }

            // Only null or empty paths are rejected here; whether the file exists is left to the
            // serializer.
            return this.xmlSerializer.Load(ioUpdatesFilePath);
        }

        /// <summary>
        /// Saves the IO updates into the specified file path.
        /// </summary>
        /// <param name="ioUpdateStates">Instance of <see cref="IOUpdateStates"/>.</param>
        /// <param name="ioUpdatesFilePath">The file path to save.</param>
        [Obsolete]
        public void SaveIOUpdateStates(IOUpdateStates ioUpdateStates, string ioUpdatesFilePath)
        {
            if (ioUpdateStates == null)
            {
                throw new ArgumentNullException(nameof(ioUpdateStates), "IO Updates cannot be null or empty.");
            }

            if (string.IsNullOrEmpty(ioUpdatesFilePath))
            {
                throw new ArgumentNullException(nameof(ioUpdatesFilePath), "IO Updates file path cannot be null or empty.");
            }

            // The whole set is written whatever each entry's DataState is, unlike the database
            // Save, which acts only on changed entries.
            this.xmlSerializer.Save(ioUpdateStates, ioUpdatesFilePath);
        }

        /// <summary>
        /// Connects to the ControlLogic database of the module.
        /// </summary>
        /// <param name="moduleId">module id</param>
        /// <param name="modulePath">module path</param>
        /// <returns>To check entered data is Initializaiton status</returns>
        public bool Initialize(string moduleId, string modulePath)
        {
            try
            {
                // Uses the same ControlLogic.db file name as the module revision accessor, so both
                // work on one database per module folder.
                var filePath = Path.Combine(modulePath, "ControlLogic.db");
                // -1 and Guid.Empty are the changeset and label ids; Uninitialize passes the same
                // pair to close this connection.
                return this.dbConnectionAccessor.ConnectToDb(moduleId, filePath, -1, Guid.Empty);
            }
            catch (SQLiteException)
            {
                LoggingManager.Instance.LogMessage(string.Format("Cannot connect to the database." +
                    "ModuleId: {0}, ModulePath: {1} ", moduleId, modulePath), MessageLevel.Error);
                throw;
            }
        }

        /// <summary>
        /// Disconnects from the ControlLogic database of the module.
        /// </summary>
        /// <param name="moduleId">module id</param>
        public void Uninitialize(string moduleId)
        {
            this.dbConnectionAccessor.DisconnectFromDb(moduleId, -1, Guid.Empty);
        }

        /// <summary>
        /// Check table is  exists are not
        /// </summary>
        /// <param name="moduleId">module id</param>
        /// <param name="tableName">table name</param>
        /// <returns>To check  table existence status</returns>
        public bool HasTable(string moduleId, string tableName)
        {
            if (string.IsNullOrEmpty(moduleId))
            {
                throw new ArgumentNullException(nameof(moduleId));
            }

            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException(nameof(tableName));
            }

            SQLiteConnection connection = null;
            // The connection must already have been opened by Initialize for this module id;
            // otherwise InvalidOperationException is thrown.
            if (!this.dbConnectionAccessor.TryGetDbConnection(moduleId, out connection) || connection == null)
            {
                throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture,
                    "Checking the ModuleRuleIOUpdateStates table existence could not be performed because the application has not opened connection to the database." +
                    "moduleId: {0}", moduleId));
            }

            bool checkTableExist = false;
            try
            {
                using (var sqlCommand = new SQLiteCommand(DbQuery.CheckIfTableExisted, connection))
                {
                    // The table name is bound as a query parameter, so any name can be checked
                    // without being written into the SQL text.
                    sqlCommand.Parameters.Add(QueryConstants.TableName, DbType.String).Value = tableName;
                    // ExecuteScalar returns null only when the query yields no row, so any
                    // returned row means the table exists.
                    if (sqlCommand.ExecuteScalar() != null)
                    {
                        checkTableExist = true;
                    }
                }

                return checkTableExist;
            }
            catch (SQLiteException)
            {
                var errorMsg = string.Format("An error has occurred in checking ModuleRuleIOUpdateStates table existence. ModuleId: [{0}]", moduleId);
                LoggingManager.Instance.LogMessage(errorMsg, MessageLevel.Error);
                throw;
            }
        }

        /// <summary>
        /// Create a table.
        /// </summary>
        /// <param name="moduleId">module id</param>
        /// <param name="tableName">table name</param>
        public void CreateTable(string moduleId, string tableName)
        {
            if (string.IsNullOrEmpty(moduleId))
            {
                throw new ArgumentNullException(nameof(moduleId));
            }

            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException(nameof(tableName));
            }

            SQLiteConnection connection = null;
            if (!this.dbConnectionAccessor.TryGetDbConnection(moduleId, out connection) || connection == null)
            {
                throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture,
                    "Creating the ModuleRuleIOUpdateStates table could not be performed because the application has not opened connection to the database." +
                    "moduleId: {0}", moduleId));
            }

            try
            {
                // Checking first means calling this when the table already exists does nothing and
                // is not an error.
                if (!this.HasTable(moduleId, tableName))
                {
                    // An unsupported table name makes GetCreateTableCommandText throw
                    // InvalidOperationException. That exception is not a SQLiteException, so it
                    // passes the catch below without the second log entry.
                    using (var sqlCommand = new SQLiteCommand(this.GetCreateTableCommandText(tableName), connection))
                    {
                        sqlCommand.ExecuteNonQuery();
                        // Logged as a warning only when the table was actually created.
                        LoggingManager.Instance.LogMessage("Adding ModuleRuleIOUpdateStates table.", MessageLevel.Warning);
                    }
                }
            }
            catch (SQLiteException)
            {
                var errorMsg = string.Format("An error has occurred in creating ModuleRuleIOUpdateStates table . ModuleId: [{0}]", moduleId);
                LoggingManager.Instance.LogMessage(errorMsg, MessageLevel.Error);
                throw;
            }
        }

        /// <summary>
        /// Get the IO Update States
        /// </summary>
        /// <param name="moduleId">module id</param>
        /// <returns>IOUpdateStates instance</returns>
        public IOUpdateStates GetIOUpdateStates(string moduleId)
        {
            if (string.IsNullOrEmpty(moduleId))
            {
                throw new ArgumentNullException(nameof(moduleId));
            }

            // Built before the query, so an empty table gives an empty but non-null set.
            IOUpdateStates ioUpdateStates = new IOUpdateStates();

            SQLiteConnection connection = null;
            if (!this.dbConnectionAccessor.TryGetDbConnection(moduleId, out connection) || connection == null)
            {
                throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture,
                    "Gettting IOUpdateStates could not be performed because the application has not opened connection to the database." +
                    "moduleId: {0}", moduleId));
            }

            try
            {
                using (var sqlCommand = new SQLiteCommand(DbQuery.SelectModuleRuleIOUpdateStates, connection))
                {
                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Every loaded entry is marked NoChanges, so saving the set back
                            // unchanged writes nothing.
                            ioUpdateStates.UpdateSet.Add(this.ReadIOUpdateStateFromDb(reader));
                        }
                    }
                }
            }
            catch (SQLiteException)
            {
                var errorMsg = string.Format("An error has occurred in getting ModuleRuleIOUpdateStates from the database." +
                                              "ModuleId: [{0}]", moduleId);
                LoggingManager.Instance.LogMessage(errorMsg, MessageLevel.Error);
                throw;
            }

            return ioUpdateStates;
        }

        /// <summary>
        /// Saves the IO Update States.
        /// </summary>
        /// <param name="moduleId">module id</param>
        /// <param name="ioUpdateStates">IOUpdateStates instance</param>
        public void Save(string moduleId, IOUpdateStates ioUpdateStates)
        {
            if (string.IsNullOrEmpty(moduleId))
            {
                throw new ArgumentException(nameof(moduleId));
            }

            // UpdateSet creates its list on first access and never returns null, so in practice
            // this rejects only a null ioUpdateStates.
            if (ioUpdateStates?.UpdateSet == null)
            {
                throw new ArgumentException(nameof(ioUpdateStates));
            }

            SQLiteConnection connection = null;
            if (!this.dbConnectionAccessor.TryGetDbConnection(moduleId, out connection) || connection == null)
            {
                throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture,
                    "Saving IOUpdateStates could not be performed because the application has not opened connection to the database." +
                    "moduleId: {0}", moduleId));
            }

            // Added entries are inserted first, then Deleted ones removed, then Updated ones
            // rewritten. Each batch is one statement, and this method opens no transaction of its
            // own.
            try
            {
                // Add logic
                var addedIOUpdateStates = ioUpdateStates.UpdateSet.Where(x => x.DataState == DataState.Added);
                // Entries marked NoChanges, or with any state other than these three, are never
                // written.
                if (addedIOUpdateStates.Any())
                {
                    // For tags T1 and T'2 with tokens A and B this produces
                    // ('T1','A'),('T''2','B'), which becomes the values list of a single insert
                    // statement.
                    var valuesString = addedIOUpdateStates.Select(x => string.Format("('{0}','{1}')", EscapeSqlText(x.IOTagName), EscapeSqlText(x.SignalModificationToken)));
                    this.ExecuteNonQuery(connection, DbQuery.InsertModuleRuleIOUpdateState, string.Join(",", valuesString));
                }

                // Delete logic
                var deletedIOUpdateStates = ioUpdateStates.UpdateSet.Where(x => x.DataState == DataState.Deleted);
                if (deletedIOUpdateStates.Any())
                {
                    // Deleted entries give a quoted, comma-separated tag list such as 'T1','T2'.
                    // Their tokens are not used.
                    var tagNames = deletedIOUpdateStates.Select(x => string.Format("'{0}'", EscapeSqlText(x.IOTagName)));
                    this.ExecuteNonQuery(connection, DbQuery.DeleteModuleRuleIOUpdateState, string.Join(",", tagNames));
                }

                // Modify logic
                var modifiedIOUpdateStates = ioUpdateStates.UpdateSet.Where(x => x.DataState == DataState.Updated);
                if (modifiedIOUpdateStates.Any())
                {
                    // Each updated entry becomes a WHEN-THEN pair mapping tag to new token. For T1
                    // to A and T2 to B the joined text is WHEN 'T1' THEN 'A'  WHEN 'T2' THEN 'B',
                    // with a double space from the trailing space plus the join separator.
                    var valuesString = modifiedIOUpdateStates.Select(x => string.Format("WHEN '{0}' THEN '{1}' ", EscapeSqlText(x.IOTagName), EscapeSqlText(x.SignalModificationToken)));
                    this.ExecuteNonQuery(connection, DbQuery.UpdateModuleRuleIOUpdateState, string.Join(" ", valuesString));
                }
            }
            catch (SQLiteException)
            {
                var errorMsg = string.Format("An error has occurred in updating ModuleRuleIOUpdateStates to the database." +
                                              "ModuleId: [{0}]", moduleId);
                LoggingManager.Instance.LogMessage(errorMsg, MessageLevel.Error);
                throw;
            }
        }

        /// <summary>
        /// Escapes a value for use inside a quoted SQLite text literal
        /// </summary>
        /// <param name="value">Value to escape</param>
        /// <returns>Escaped value</returns>
        private static string EscapeSqlText(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQLite text literal:
            // A'B becomes A''B. Null stays null, and string.Format then writes nothing between the
            // quotes.
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// To read SQLite reader instance and convert that into IOUpdateState instance
        /// </summary>
        /// <param name="reader">Instance of SQLite Reader</param>
        /// <returns>Converted IOUpdateState</returns>
        private IOUpdateState ReadIOUpdateStateFromDb(SQLiteDataReader reader)
        {
            var ioUpdateState = new IOUpdateState();
            // Convert.ToString turns a database null into an empty string, so the properties keep
            // the empty-string default from the constructor rather than becoming null.
            ioUpdateState.IOTagName = Convert.ToString(reader[QueryConstants.IOTagName]);
            ioUpdateState.SignalModificationToken = Convert.ToString(reader[QueryConstants.SignalModificationToken]);
            // Marks the row as loaded, which keeps a later Save from re-inserting it.
            ioUpdateState.DataState = DataState.NoChanges;
            return ioUpdateState;
        }

        /// <summary>
        /// To execute non query code
        /// </summary>
        /// <param name="sqliteConnection">Sqlite Connection Instance</param>
        /// <param name="sqlCommand">SQL Script as string</param>
        /// <param name="parameterValues">Parameter Values</param>
        private void ExecuteNonQuery(SQLiteConnection sqliteConnection, string sqlCommand, string parameterValues)
        {
            // The built value text replaces the {0} placeholder in the query template, so any
            // other literal braces in these templates would need doubling for string.Format.
            using (var command = new SQLiteCommand(string.Format(CultureInfo.InvariantCulture, sqlCommand, parameterValues), sqliteConnection))
            {
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Getting Table Creation Command Text
        /// </summary>
        /// <param name="tableName">Table Name</param>
        /// <returns>Command Text</returns>
        private string GetCreateTableCommandText(string tableName)
        {
            string commandText = string.Empty;
            // The only table name this switch knows is ModuleRuleIOUpdateStates; any other name
            // leaves commandText empty.
            switch (tableName)
            {
                case QueryConstants.ModuleRuleIOUpdateStates:
                    commandText = DbQuery.CreateModuleRuleIOUpdateStatesTable;
                    break;
            }

            // An empty command text means the name was not recognised, and the error is logged and
            // thrown instead of running an empty statement.
            if (string.IsNullOrEmpty(commandText))
            {
                var errorMsg = string.Format(@"An error has occurred in creating {0} table.", tableName);
                LoggingManager.Instance.LogMessage(errorMsg, MessageLevel.Error);
                throw new InvalidOperationException(errorMsg);
            }

            return commandText;
        }
    }
}
