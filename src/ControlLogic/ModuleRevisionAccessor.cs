/*
 * Keeps one revision record per module (a logic-modified flag and a control logic version) in a
 * ModuleRevisionSetting table inside the module's ControlLogic.db. Initialize opens the module's
 * database through the shared connection accessor, and Uninitialize closes it. Every other public
 * method looks up that connection by module id and throws InvalidOperationException if Initialize
 * has not opened it. CreateModuleRevisionInfo creates the table and seeds the default record
 * through AddModuleRevision. GetModuleRevision and UpdateModuleRevision first check IsTableExist
 * and quietly return null or false when the table is absent. Database and conversion failures go
 * through HandleException, which logs them and rethrows them wrapped.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Common;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Logging;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic
{
    /// <summary>
    /// Module Revision accessor
    /// </summary>
    public class ModuleRevisionAccessor : IModuleRevisionAccessor
    {
        /// <summary>
        /// Initialize joins this file name to the module path, so each module folder holds its own
        /// database file.
        /// </summary>
        private const string dbName = "ControlLogic.db";
        /// <summary>
        /// Set only in the constructor and never null afterwards. Every method fetches its SQLite
        /// connection from it by module id rather than keeping a connection of its own.
        /// </summary>
        private IDbConnectionAccessor dbConnectionAccessor;
        /// <summary>
        /// Together with the version default below, this is the record CreateModuleRevisionInfo
        /// writes for a new module: not modified, at version 1.
        /// </summary>
        private const bool isLogicModifiedDefaultValue = false;
        private const int controlLogicVersionDefaultValue = 1;

        /// <summary> 
        /// Initializes a new instance of the <see cref="ModuleRevisionAccessor" /> class.
        /// </summary>
        /// <param name="dbConnectionAccessor">db connection accessor</param>
        public ModuleRevisionAccessor(IDbConnectionAccessor dbConnectionAccessor)
        {
            // A null accessor is rejected here with ArgumentException rather than
            // ArgumentNullException.
            this.dbConnectionAccessor = dbConnectionAccessor ?? throw new ArgumentException("dbConnectionAccessor cannot be empty", "dbConnectionAccessor");
        }

        /// <summary>
        /// To create module revision info 
        /// </summary>
        /// <param name="moduleId">module id</param>
        /// <returns>To check entered data is creation status</returns>
        public bool CreateModuleRevisionInfo(string moduleId)
        {
            bool result = false;

            if (string.IsNullOrEmpty(moduleId))
            {
                throw new ArgumentException("moduleId cannot be empty.", nameof(moduleId));
            }

            SQLiteConnection connection = null;
            // The lookup succeeds only after Initialize has connected this module id. A false
            // result or a null connection both mean no open database.
            if (!this.dbConnectionAccessor.TryGetDbConnection(moduleId, out connection) || connection == null)
            {
                throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture, "Module Revision table cannot be created because the application has not opened connection to the database." +
                    "moduleId: {0}", moduleId));
            }

            string exceptionMessageFormat = "An error has occurred in creating the Module Revision from ModuleRevisionSetting Table. ModuleId: [{0}], Message: [{1}], StackTrace: [{2}]";
            try
            {
                // The table is created first because AddModuleRevision inserts into it straight
                // afterwards, on the same connection.
                using (var sqlCommand = new SQLiteCommand(DbQuery.CreateModuleRevisionSettingTable, connection))
                {
                    sqlCommand.ExecuteNonQuery();
                }

                // The method's result is the insert's result, so true means the default row was
                // written.
                result = this.AddModuleRevision(moduleId, new ModuleRevision(isLogicModifiedDefaultValue, controlLogicVersionDefaultValue));
            }
            catch (Exception e)
            {
                // For a FormatException, SQLiteException, InvalidCastException or
                // OverflowException this call throws. For any other exception it returns, and the
                // method then returns result as it stood.
                this.HandleException(e, exceptionMessageFormat, moduleId);
            }

            return result;
        }

        /// <summary>
        /// To update module revision 
        /// </summary>
        /// <param name="moduleId">module id</param>
        /// <param name="moduleRevision">Module Revision</param>
        /// <returns>To check entered data is updation status</returns>
        public bool UpdateModuleRevision(string moduleId, ModuleRevision moduleRevision)
        {
            if (string.IsNullOrEmpty(moduleId))
            {
                throw new ArgumentException("moduleId cannot be empty.", nameof(moduleId));
            }

            if (moduleRevision == null)
            {
                throw new ArgumentException("moduleRevision cannot be null.", nameof(moduleRevision));
            }

            SQLiteConnection connection = null;
            if (!this.dbConnectionAccessor.TryGetDbConnection(moduleId, out connection) || connection == null)
            {
                throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture, "Module Revision cannot be updated because the application has not opened connection to the database." +
                    "moduleId: {0}", moduleId));
            }

            bool result = false;
            string exceptionMessageFormat = "An error has occurred in updating the Module Revision from ModuleRevisionSetting Table. ModuleId: [{0}], Message: [{1}], StackTrace: [{2}]";
            // A missing table gives false here without an exception, so false covers both "no
            // table" and "no row matched".
            if (!this.IsTableExist(moduleId))
            {
                return result;
            }

            try
            {
                // Only the flag and version are bound as parameters, with no module id; the row is
                // chosen by which module's database the connection points at.
                using (var sqlCommand = new SQLiteCommand(DbQuery.UpdateClassModuleRevision, connection))
                {
                    sqlCommand.Parameters.Add(QueryConstants.IsLogicModified, DbType.Boolean).Value = moduleRevision.IsLogicModified;
                    sqlCommand.Parameters.Add(QueryConstants.ControlLogicVersion, DbType.Int32).Value = moduleRevision.ControlLogicVersion;
                    var retVal = sqlCommand.ExecuteNonQuery();
                    
                    // ExecuteNonQuery returns the number of rows changed, so 0 leaves result false
                    // and any positive count gives true.
                    if (retVal != 0)
                    {
                        result = true;
                    }
                }
            }
            catch (Exception e)
            {
                this.HandleException(e, exceptionMessageFormat, moduleId);
            }

            return result;
        }

        /// <summary>
        /// To get module revision
        /// </summary>
        /// <param name="moduleId">module id</param>
        /// <returns>Module revision data</returns>
        public ModuleRevision GetModuleRevision(string moduleId)
        {
            if (string.IsNullOrEmpty(moduleId))
            {
                throw new ArgumentException("moduleId cannot be empty.", nameof(moduleId));
            }

            SQLiteConnection connection = null;
            ModuleRevision moduleRevision = null;

            // The table check comes before the connection lookup. A missing table returns null, so
            // callers must handle a null revision.
            if (!this.IsTableExist(moduleId))
            {
                return moduleRevision;
            }

            if (!this.dbConnectionAccessor.TryGetDbConnection(moduleId, out connection) || connection == null)
            {
                throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture, "Module Revision cannot be retrieved because the application has not opened connection to the database." +
                    "moduleId: {0}", moduleId));
            }

            string exceptionMessageFormat = "An error has occurred in getting the Module Revision from ModuleRevisionSetting Table. ModuleId: [{0}], Message: [{1}], StackTrace: [{2}]";
            try
            {
                using (var sqlCommand = new SQLiteCommand(DbQuery.GetClassModuleRevision, connection))
                {
                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        // If the query yields several rows, each one overwrites moduleRevision and
                        // the last row wins. With no rows the method returns null.
                        while (reader.Read())
                        {
                            // A value that cannot be converted raises FormatException,
                            // InvalidCastException or OverflowException, and HandleException turns
                            // each into InvalidOperationException.
                            var controlLogicVersion = Convert.ToInt32(reader[QueryConstants.ControlLogicVersion], CultureInfo.CurrentCulture);
                            moduleRevision = new ModuleRevision(Convert.ToBoolean(reader[QueryConstants.IsLogicModified], CultureInfo.CurrentCulture), controlLogicVersion);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                this.HandleException(e, exceptionMessageFormat, moduleId);
            }

            return moduleRevision;
        }

        /// <summary>
        /// Check Module Revision table in ControlLogic.db
        /// </summary>
        /// <param name="moduleId">module id</param>
        /// <returns>To check entered data is tableexist status</returns>
        public bool IsTableExist(string moduleId)
        {
            bool result = false;
            if (string.IsNullOrEmpty(moduleId))
            {
                throw new ArgumentException("moduleId cannot be empty.", nameof(moduleId));
            }

            SQLiteConnection connection = null;
            if (!this.dbConnectionAccessor.TryGetDbConnection(moduleId, out connection) || connection == null)
            {
                throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture, "Checking the Module Revision table existence " +
                    " could not be performed because the application has not opened connection to the database. moduleId: {0}", moduleId));
            }

            string exceptionMessageFormat = "An error has occurred in checking the Module Revision table from ModuleRevisionSetting Table. ModuleId: [{0}], Message: [{1}], StackTrace: [{2}]";

            try
            {
                using (var sqlCommand = new SQLiteCommand(DbQuery.CheckIfTableExisted, connection))
                {
                    // The table name is bound as a parameter instead of written into the query
                    // text, and it is always the ModuleRevisionSetting table.
                    sqlCommand.Parameters.Add(QueryConstants.TableName, DbType.String).Value = QueryConstants.ModuleRevisionSetting;

                    // ExecuteScalar returns null only when the query yields no row, so any
                    // returned row counts as the table existing.
                    if (sqlCommand.ExecuteScalar() != null)
                    {
                        result = true;
                    }
                }
            }
            catch (Exception e)
            {
                this.HandleException(e, exceptionMessageFormat, moduleId);
            }

            return result;
        }

        /// <summary>
        /// Initialize module revision
        /// </summary>
        /// <param name="moduleId">module id</param>
        /// <param name="modulePath">module path</param>
        /// <returns>To check entered data is Initializaiton status</returns>
        public bool Initialize(string moduleId, string modulePath)
        {
            // The public overload passes -1 and Guid.Empty as changeset and label ids, so it
            // always works against the plain module database.
            return this.Initialize(moduleId, modulePath, -1, Guid.Empty);
        }

        /// <summary>
        /// Destroy module revision
        /// </summary>
        /// <param name="moduleId">module id</param>
        public void Uninitialize(string moduleId)
        {
            // Uses the same -1 and Guid.Empty pair as Initialize, so it closes the connection that
            // Initialize opened.
            this.Uninitialize(moduleId, -1, Guid.Empty);
        }

        /// <summary>
        /// This method is written to avoid code redundancy in handling exceptions.
        /// </summary>
        /// <param name="ex">Exception instance</param>
        /// <param name="messageToShow">Message to be shown in UI</param>
        /// <param name="moduleId"> Module ID</param>
        private void HandleException(Exception ex, string messageToShow, string moduleId)
        {
            // The four branches do the same thing: log at Error level, then throw
            // InvalidOperationException with the original exception as its inner exception.
            if (ex is FormatException)
            {
                // The format's placeholders take the module id, the exception message and the
                // stack trace, in that order. Every message format in this class follows this
                // layout.
                string message = string.Format(CultureInfo.InvariantCulture, messageToShow, moduleId, ex.Message, ex.StackTrace);
                LoggingManager.Instance.LogMessage(message, MessageLevel.Error);
                throw new InvalidOperationException(message, ex);
            }
            else if (ex is SQLiteException)
            {
                string message = string.Format(CultureInfo.InvariantCulture, messageToShow, moduleId, ex.Message, ex.StackTrace);
                LoggingManager.Instance.LogMessage(message, MessageLevel.Error);
                throw new InvalidOperationException(message, ex);
            }
            else if (ex is InvalidCastException)
            {
                string message = string.Format(CultureInfo.InvariantCulture, messageToShow, moduleId, ex.Message, ex.StackTrace);
                LoggingManager.Instance.LogMessage(message, MessageLevel.Error);
                throw new InvalidOperationException(message, ex);
            }
            else if (ex is OverflowException)
            {
                string message = string.Format(CultureInfo.InvariantCulture, messageToShow, moduleId, ex.Message, ex.StackTrace);
                LoggingManager.Instance.LogMessage(message, MessageLevel.Error);
                throw new InvalidOperationException(message, ex);
            }
        }

        /// <summary>
        /// Add Module Revision table in ControlLogic.db
        /// </summary>
        /// <param name="moduleId">module id</param>
        /// <param name="moduleRevision">Module Revision Instance</param>
        /// <returns>To check entered data is additionstatus</returns>
        private bool AddModuleRevision(string moduleId, ModuleRevision moduleRevision)
        {
            // Called only from CreateModuleRevisionInfo, after the table exists, yet it repeats
            // the argument and connection checks on its own.
            if (string.IsNullOrEmpty(moduleId))
            {
                throw new ArgumentException("moduleId cannot be empty.", nameof(moduleId));
            }

            if (moduleRevision == null)
            {
                throw new ArgumentException("moduleRevision cannot be null.", nameof(moduleRevision));
            }

            SQLiteConnection connection = null;
            if (!this.dbConnectionAccessor.TryGetDbConnection(moduleId, out connection) || connection == null)
            {
                throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture, "Module Revision cannot be added because the application has not opened connection to the database." +
                    "moduleId: {0}", moduleId));
            }

            bool result = false;
            string exceptionMessageFormat = "An error has occurred in adding the Module Revision from ModuleRevisionSetting Table. ModuleId: [{0}], Message: [{1}], StackTrace: [{2}]";

            try
            {
                // Binds the same two parameters as the update, and ExecuteNonQuery's row count
                // decides the boolean result.
                using (var sqlCommand = new SQLiteCommand(DbQuery.AddClassModuleRevisoin, connection))
                {
                    sqlCommand.Parameters.Add(QueryConstants.IsLogicModified, DbType.Boolean).Value = moduleRevision.IsLogicModified;
                    sqlCommand.Parameters.Add(QueryConstants.ControlLogicVersion, DbType.Int32).Value = moduleRevision.ControlLogicVersion;
                    var retVal = sqlCommand.ExecuteNonQuery();

                    if (retVal != 0)
                    {
                        result = true;
                    }
                }
            }
            catch (Exception e)
            {
                this.HandleException(e, exceptionMessageFormat, moduleId);
            }

            return result;
        }

        /// <summary>
        /// Initialize module revision
        /// </summary>
        /// <param name="moduleId">module id</param>
        /// <param name="modulePath">module path</param>
        /// <param name="changesetId">Changeset ID</param>
        /// <param name="labelId">Label ID</param>
        /// <returns>To check entered data is Initializaiton status</returns>
        private bool Initialize(string moduleId, string modulePath, long changesetId, Guid labelId)
        {
            try
            {
                // Path.Combine adds the separator when needed: a module path of "M1" gives "M1"
                // followed by the separator and ControlLogic.db.
                var filePath = Path.Combine(modulePath, dbName);

                // The accessor's own boolean is passed straight back as the result of the
                // connection attempt.
                return this.dbConnectionAccessor.ConnectToDb(moduleId, filePath, changesetId, labelId);
            }
            catch (SQLiteException)
            {
                // Only SQLiteException is logged here. The bare throw then rethrows it with its
                // original stack trace; other exceptions pass up without logging.
                LoggingManager.Instance.LogMessage(String.Format(CultureInfo.InvariantCulture, "Cannot connect to the database. ModuleId: {0}, ModulePath: {1}, ChangesetId: {2}, Label Id: {3}", moduleId, modulePath, changesetId, labelId), MessageLevel.Error);
                throw;
            }
        }

        /// <summary>
        /// Destroy module revision
        /// </summary>
        /// <param name="moduleId">module id</param>
        /// <param name="changesetId">Changeset ID</param>
        /// <param name="labelId">Label ID</param>
        private void Uninitialize(string moduleId, long changesetId, Guid labelId)
        {
            // The changeset id and label id must match the ones used at connect time so the
            // accessor releases the same connection.
            this.dbConnectionAccessor.DisconnectFromDb(moduleId, changesetId, labelId);
        }
    }
}
