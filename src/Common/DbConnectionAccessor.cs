namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Common
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Data.SQLite;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using Welbetor.IA.daltaRix.ChronusENG.DataModel.Logging;

    /// <summary>
    /// Keeps one shared, reference-counted connection per module for the working copy, plus
    /// read-only connections per module keyed by changeset id or by label id. Each entry pairs the
    /// connection with the number of callers that have connected and not yet disconnected.
    /// </summary>
    public class DbConnectionAccessor : IDbConnectionAccessor
    {
        /// <summary>
        /// Built from sixteen zero bytes, so it equals Guid.Empty.
        /// </summary>
        private readonly Guid defaultLabelId = new Guid(new byte[16]);

        /// <summary>
        /// The connection format in which the password is set
        /// </summary>
        private const string connectionFormat = "Data Source = {0}; {1}";

        /// <summary>
        /// The read only connection format in which the password is set
        /// </summary>
        private const string connectionFormatReadOnly = "Data Source = {0}; {1}; {2}";

        /// <summary>
        /// The version string in the connection string
        /// </summary>
        private const string versionConnString = "Version = 3; FailIfMissing=True";

        /// <summary>
        /// The read only connection format in which the password is set
        /// </summary>
        private const string readOnly = "Read Only=True";

        /// <summary>
        /// The connections that are being used by each of the modules (tank/terminal) that is opened to the user. 
        /// Each connection only be modified by one instance of the application at a time.
        /// </summary>
        private ThreadSafeDictionary<string, Tuple<SQLiteConnection, int>> moduleDbConnection;

        /// <summary>
        /// The transactions that are being used by each of the modules (tank/terminal) that is opened to the user.
        /// </summary>
        private ThreadSafeDictionary<string, SQLiteTransaction> moduleDbTransaction;

        /// <summary>
        /// Db Connection if the module is opened in read only mode and not checkedOut. 
        /// In this case even if two or more instances of the application open the same connection, 
        /// no more that one of them can write to db.
        /// </summary>
        private ThreadSafeDictionary<string, ThreadSafeDictionary<long, Tuple<SQLiteConnection, int>>> historyModuleDbConnection;

        /// <summary>
        /// Db Connection if the module is opened in read only mode and not checkedOut. 
        /// In this case even if two or more instances of the application open the same connection, 
        /// no more that one of them can write to db.
        /// </summary>
        private ThreadSafeDictionary<string, ThreadSafeDictionary<Guid, Tuple<SQLiteConnection, int>>> historyLabelsDbConnection;

        /// <summary>
        /// The Id Generator which gives the application the ability to create new ids in the database
        /// </summary>
        private IIdGenerator idGenerator;

        /// <summary>
        /// The lock object for the Readonly Db connection
        /// </summary>
        private object historySyncObject;

        /// <summary>
        /// The lock object for labels
        /// </summary>
        private object labelSyncObject;

        /// <summary>
        /// The lock object for the Db connection
        /// </summary>
        private object currentSyncObject;

        /// <summary>
        /// Initializes a new instance of the <see cref="DbConnectionAccessor" /> class.
        /// </summary>
        /// <param name="idGenerator">The id Generator which gives the application the ability to create new ids in the database</param>
        public DbConnectionAccessor(IIdGenerator idGenerator)
        {
            // All maps start empty; a module appears in one only after a successful connect.
            this.moduleDbConnection = new ThreadSafeDictionary<string, Tuple<SQLiteConnection, int>>();
            this.moduleDbTransaction = new ThreadSafeDictionary<string, SQLiteTransaction>();
            this.historyModuleDbConnection = new ThreadSafeDictionary<string, ThreadSafeDictionary<long, Tuple<SQLiteConnection, int>>>();
            this.historyLabelsDbConnection = new ThreadSafeDictionary<string, ThreadSafeDictionary<Guid, Tuple<SQLiteConnection, int>>>();
            this.idGenerator = idGenerator;
            // The three lock objects let the changeset, label and working-copy maps be updated
            // independently of each other.
            this.historySyncObject = new object();
            this.labelSyncObject = new object();
            this.currentSyncObject = new object();
        }

        /// <summary>
        /// Connects to db.
        /// </summary>
        /// <param name="moduleId">The module id.</param>
        /// <param name="dbFullPath">The database full path.</param>
        /// <param name="changesetId">The changeset id whose connection is desired. -1 is for the sql file.</param>
        /// <param name="labelId">The label id whose connection is desired</param>
        /// <returns>True if the connection was created </returns>
        public bool ConnectToDb(
            string moduleId,
            string dbFullPath,
            long changesetId,
            Guid labelId = default(Guid))
        {
            // The messages below mention the tag list, but they are raised for any connect with a
            // missing module id or path.
            if (string.IsNullOrEmpty(moduleId))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The tag list can't be retrieved when the moduleId is null or empty. moduleId: {0}", moduleId));
            }

            if (string.IsNullOrEmpty(dbFullPath))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The tag list can't be retrieved when the modulePath is null or empty. moduleId: {0}", moduleId));
            }

            bool toReturn = false;

            // The connection string is built before the file check, so a path that does not exist
            // still throws FileNotFoundException rather than returning false.
            var connectionString = this.GetConnectionString(moduleId, changesetId, dbFullPath, labelId);            
            // A file marked read-only on disk gives false with no connection, even for a changeset
            // or label that would be opened read-only.
            if (CheckFileAccess(dbFullPath))
            {
                try
                {
                    this.InitializeConnection(moduleId, connectionString, changesetId, labelId);
                    toReturn = true;
                }
                catch (SQLiteException)
                {
                    // The failure is logged with the path and module, then rethrown unchanged so
                    // callers still see the SQLiteException.
                    LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, "An error has occurred in connecting to db. FullPath :[{0}], ModuleId: [{1}]", dbFullPath, moduleId), MessageLevel.Error);
                    throw;
                }
            }

            return toReturn;
        }

        /// <summary>
        /// Checks the file access.
        /// </summary>
        /// <param name="dbFullPath">The database full path.</param>
        /// <returns></returns>
        private bool CheckFileAccess(string dbFullPath)
        {
            // Returns false for a read-only file but throws for a missing one, so callers must
            // handle both outcomes.
            if (File.Exists(dbFullPath))
            {
                var attributes = File.GetAttributes(dbFullPath);
                if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, "The database ({0}) is readOnly so the application cannot establish a connection to it.", dbFullPath), MessageLevel.Error);
                    return false;
                }
            }
            else
            {
                var message = string.Format(CultureInfo.InvariantCulture, "The database ({0}) cannot be found.", dbFullPath);
                
                LoggingManager.Instance.LogMessage(message, MessageLevel.Error);
                throw new FileNotFoundException(message);
            }

            return true;
        }

        /// <summary>
        /// Disconnects from db.
        /// </summary>
        /// <param name="moduleId">The module id.</param>
        /// <param name="changesetId">The changeset id whose connection is desired. -1 is for the sql file.</param>
        /// <param name="labelId">The label id whose connection is desired</param>
        /// <exception cref="System.ArgumentException">The application cannot disconnect from db since the module id is either null or empty. ModuleId: {0}</exception>
        public void DisconnectFromDb(string moduleId, long changesetId, Guid labelId = default(Guid))
        {
            if (string.IsNullOrEmpty(moduleId))
            {
                throw new ArgumentException(string.Format("The application cannot disconnect from db since the module id is either null or empty. ModuleId: {0}", moduleId));
            }

            bool removeConnection = false;

            Tuple<SQLiteConnection, int> requestedConnection = null;

            // The kind of connection is chosen in this order: any changeset other than -1 first,
            // then a non-empty label, then the working copy. It must match the order used in
            // InitializeConnection and TryGetDbConnection, or a disconnect will decrement the
            // wrong entry.
            if (changesetId != -1)
            {
                lock (this.historySyncObject)
                {
                    ThreadSafeDictionary<long, Tuple<SQLiteConnection, int>> changesetConnections;
                    if (this.historyModuleDbConnection.TryGetValue(moduleId, out changesetConnections) &&
                        changesetConnections != null &&
                        changesetConnections.TryGetValue(changesetId, out requestedConnection))
                    {
                        // A count of 1 means this is the last user, so the entry is removed.
                        // Otherwise the tuple is replaced with the count lowered by one, since
                        // tuples are immutable. For example, a count of 3 becomes 2 and the
                        // connection stays open.
                        if (requestedConnection.Item2 == 1)
                        {
                            removeConnection = true;
                            changesetConnections.Remove(changesetId);

                            // An empty inner map is dropped so a later connect for this module
                            // goes through SetupDBConnectionDict again.
                            if (changesetConnections.Count == 0)
                            {
                                this.historyModuleDbConnection.Remove(moduleId);
                            }
                        }
                        else
                        {
                            changesetConnections[changesetId] = new Tuple<SQLiteConnection, int>(requestedConnection.Item1, requestedConnection.Item2 - 1);
                        }
                    }
                }
            }
            else if(Guid.Empty != labelId)
            {
                lock(this.labelSyncObject)
                {
                    ThreadSafeDictionary<Guid, Tuple<SQLiteConnection, int>> changesetConnections = null;
                    if(this.historyLabelsDbConnection.TryGetValue(moduleId,out changesetConnections) &&
                        changesetConnections != null &&
                        changesetConnections.TryGetValue(labelId, out requestedConnection))
                    {
                        if (requestedConnection.Item2 == 1)
                        {
                            removeConnection = true;
                            changesetConnections.Remove(labelId);

                            if (changesetConnections.Count == 0)
                            {
                                this.historyLabelsDbConnection.Remove(moduleId);
                            }
                        }
                        else
                        {
                            changesetConnections[labelId] = new Tuple<SQLiteConnection, int>(requestedConnection.Item1, requestedConnection.Item2 - 1);
                        }
                    }
                }
            }
            else
            {
                lock (this.currentSyncObject)
                {
                    // A disconnect for a module that was never connected does nothing.
                    if (this.moduleDbConnection.TryGetValue(moduleId, out requestedConnection) && requestedConnection.Item1 != null)
                    {
                        if (requestedConnection.Item2 == 1)
                        {
                            removeConnection = true;
                            this.moduleDbConnection.Remove(moduleId);
                            this.moduleDbTransaction.Remove(moduleId);
                        }
                        else
                        {
                            this.moduleDbConnection[moduleId] = new Tuple<SQLiteConnection, int>(requestedConnection.Item1, requestedConnection.Item2 - 1);
                        }
                    }
                }
            }

            // Closing happens outside the locks, and only when the last reference was removed.
            if (removeConnection && requestedConnection != null && requestedConnection.Item1 != null)
            {
                requestedConnection.Item1.Close();
                requestedConnection.Item1.Dispose();
            }
        }

        /// <summary>
        /// Clear Db connection.
        /// </summary>
        /// <param name="moduleId">The module id.</param>
        public void ClearDBConnection(string moduleId)
        {
            // Drops the working-copy connection whatever its count, so other holders of the same
            // connection are left with a disposed object. Its open transaction entry goes with it;
            // the id generator state is not touched here.
            Tuple<SQLiteConnection, int> requestedConnection = null;
            lock (this.currentSyncObject)
            {
                if (this.moduleDbConnection.TryGetValue(moduleId, out requestedConnection) && requestedConnection.Item1 != null)
                {
                    this.moduleDbConnection.Remove(moduleId);
                    this.moduleDbTransaction.Remove(moduleId);

                    requestedConnection.Item1.Close();
                    requestedConnection.Item1.Dispose();
                }
            }
        }

        /// <summary>
        /// Starts a new transaction
        /// </summary>
        /// <param name="moduleId">The module id.</param>
        /// <returns>True if the transaction started.</returns>
        public bool StartTransaction(string moduleId)
        {
            if (string.IsNullOrEmpty(moduleId))
            {
                LoggingManager.Instance.LogMessage("The application cannot begin a new transaction since the module id is either null or empty.", MessageLevel.Error);
                return false;
            }

            Tuple<SQLiteConnection, int> connection;
            SQLiteTransaction transaction = null;
            // Only the working-copy connection can carry a transaction. At most one transaction
            // per module is tracked at a time.
            if (this.moduleDbConnection.TryGetValue(moduleId, out connection))
            {                
                // None is begun while one is tracked: a second begin would nest in the first and
                // leave its commit committing nothing. The tracked one then fails the add.
                if (!this.moduleDbTransaction.TryGetValue(moduleId, out transaction))
                {
                    transaction = connection.Item1.BeginTransaction();
                }

                if (this.moduleDbTransaction.TryAdd(moduleId, transaction))
                {
                    return true;
                }

                LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, "A transaction has already been opened for this moduleId. Module Id; {0}", moduleId), MessageLevel.Error);
                return false;
            }

            LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, "No connection has been opened for this database. Module Id; {0}", moduleId), MessageLevel.Error);
            return false;
        }

        /// <summary>
        /// Ends an opened transaction
        /// </summary>
        /// <param name="moduleId">The module id.</param>
        /// <param name="toCommit">if set to <c>true</c>, the transaction will be committed.</param>
        /// <exception cref="System.ArgumentException">The application cannot end a an opened transaction since the module id is either null or empty. ModuleId: {0}</exception>
        public void EndTransaction(string moduleId, bool toCommit)
        {
            if (string.IsNullOrEmpty(moduleId))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The application cannot end a an opened transaction since the module id is either null or empty. ModuleId: {0}", moduleId));
            }

            SQLiteTransaction transaction = null;
            if (this.moduleDbTransaction.TryGetValue(moduleId, out transaction))
            {
                // The entry is removed only after a successful commit or rollback. If Commit
                // throws, the entry stays and a new StartTransaction for the module will fail.
                if (transaction != null)
                {
                    if (toCommit)
                    {
                        transaction.Commit();
                    }
                    else
                    {
                        transaction.Rollback();
                    }

                    this.moduleDbTransaction.Remove(moduleId);
                    transaction.Dispose();
                }
            }
            else
            {
                LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, "The application is trying to end a transaction that has not been started. Module Id; {0}", moduleId), MessageLevel.Warning);
            }
        }

        /// <summary>
        /// Gets the db connection.
        /// </summary>
        /// <param name="moduleId">The module id.</param>
        /// <param name="changesetId">If a module is in read only mode and not checked out, then a new connection is created for that revision.</param>
        /// <param name="labelId">If a module is in read only mode and checked out to a label, then a new connection is created for that revision.</param>
        /// <param name="conn">The connection.</param>
        /// <returns>True if the connection was retrieved.</returns>
        public bool TryGetDbConnection(string moduleId, long changesetId, out SQLiteConnection conn, Guid labelId = default(Guid))
        {
            Tuple<SQLiteConnection, int> requestedConnection;
            bool requestToReturn = false;
            conn = null;

            // This lookup takes no lock and does not change the reference count, so the connection
            // it returns may be closed by a concurrent disconnect.
            if (changesetId != -1)
            {
                ThreadSafeDictionary<long, Tuple<SQLiteConnection, int>> changesetConnections = null;
                if (this.historyModuleDbConnection.TryGetValue(moduleId, out changesetConnections) &&
                    changesetConnections != null &&
                    changesetConnections.TryGetValue(changesetId, out requestedConnection))
                {
                    requestToReturn = true;
                    conn = requestedConnection.Item1;
                }
            }
            else if (Guid.Empty != labelId)
            {
                ThreadSafeDictionary<Guid, Tuple<SQLiteConnection, int>> labelConnections;
                if( this.historyLabelsDbConnection.TryGetValue(moduleId,out labelConnections) &&
                    labelConnections != null &&
                    labelConnections.TryGetValue(labelId,out requestedConnection))
                {
                    requestToReturn = true;
                    conn = requestedConnection.Item1;
                }
            }else if (this.moduleDbConnection.TryGetValue(moduleId, out requestedConnection))
            {
                requestToReturn = true;
                conn = requestedConnection.Item1;
            }

            return requestToReturn;
        }

        /// <summary>
        /// Gets the db connection.
        /// </summary>
        /// <param name="moduleId">The module id.</param>
        /// <param name="conn">The connection.</param>
        /// <returns>True if the connection was retrieved.</returns>
        public bool TryGetDbConnection(string moduleId, out SQLiteConnection conn)
        {
            // Passing -1 with an empty label selects the working-copy connection.
            return this.TryGetDbConnection(moduleId, -1, out conn, default(Guid));
        }

        /// <summary>
        /// Initializes the connection. If there is no connection opened for the supplied module id, this method will open a new connection
        /// and sets for the module. Since all the connections are being pooled, this method opens the requested connection with the password. 
        /// </summary>
        /// <param name="moduleId">The module id.</param>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="changesetId">The changeset id whose connection is desired. -1 is for the sql file.</param>
        /// <param name="labelId">The label id whose connection is desired.</param>
        private void InitializeConnection(
            string moduleId,
            string connectionString,
            long changesetId,
            Guid labelId = default(Guid))
        {
            Tuple<SQLiteConnection, int> requestedConnection;
            // Each branch either raises an existing count by one or opens a new connection with a
            // count of 1. Every successful call must be matched by one DisconnectFromDb with the
            // same changeset and label.
            if (changesetId != -1)
            {
                ThreadSafeDictionary<long, Tuple<SQLiteConnection, int>> changesetConnections = null;
                lock (this.historySyncObject)
                {
                    if (this.historyModuleDbConnection.TryGetValue(moduleId, out changesetConnections))
                    {
                        if (changesetConnections.TryGetValue(changesetId, out requestedConnection))
                        {
                            changesetConnections[changesetId] = new Tuple<SQLiteConnection, int>(requestedConnection.Item1, requestedConnection.Item2 + 1);
                            return;
                        }

                        changesetConnections.Add(changesetId, new Tuple<SQLiteConnection, int>(this.OpenDBConnection(connectionString), 1));
                    }
                    else
                    {
                        changesetConnections = this.SetupDBConnectionDict<long>(connectionString, changesetId);
                        this.historyModuleDbConnection[moduleId] = changesetConnections;
                    }
                }
            }
            else if(Guid.Empty != labelId)
            {
                ThreadSafeDictionary<Guid, Tuple<SQLiteConnection, int>> labelConnections = null;
                lock(this.labelSyncObject)
                {
                    if(this.historyLabelsDbConnection.TryGetValue(moduleId,out labelConnections))
                    {
                        if(labelConnections.TryGetValue(labelId, out requestedConnection))
                        {
                            labelConnections[labelId] = new Tuple<SQLiteConnection, int>(requestedConnection.Item1, requestedConnection.Item2 + 1);
                            return;
                        }

                        labelConnections.Add(labelId, new Tuple<SQLiteConnection, int>(this.OpenDBConnection(connectionString), 1));
                    }
                    else
                    {
                        labelConnections = this.SetupDBConnectionDict<Guid>(connectionString, labelId);
                        this.historyLabelsDbConnection[moduleId] = labelConnections;
                    }
                }
            }
            else
            {
                lock (this.currentSyncObject)
                {
                    // The id generator is initialized on every connect, but it only reads the
                    // sequence table the first time it sees a module id.
                    if (this.moduleDbConnection.TryGetValue(moduleId, out requestedConnection))
                    {
                        this.moduleDbConnection[moduleId] = new Tuple<SQLiteConnection, int>(requestedConnection.Item1, requestedConnection.Item2 + 1);

                        this.idGenerator.Initialize(moduleId, requestedConnection.Item1);
                    }
                    else
                    {
                        // The generator is initialized before the entry is stored. If reading the
                        // sequence table throws, the connection that was just opened is closed.
                        var connection = new Tuple<SQLiteConnection, int>(this.OpenDBConnection(connectionString), 1);
                        try
                        {
                            this.idGenerator.Initialize(moduleId, connection.Item1);
                        }
                        catch
                        {
                            connection.Item1.Dispose();
                            throw;
                        }

                        this.moduleDbConnection.Add(moduleId, connection);
                    }
                }
            }
        }

        /// <summary>
        /// Sets up DB connection dictionary, this is used when opening a module in readOnly mode with/without checkedOut.
        /// </summary>
        /// <typeparam name="T">The valid random key types</typeparam>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="changeSetID">The keyvalue which will be used in the connectioln dictionary</param>
        /// <returns>THe database connection</returns>
        private ThreadSafeDictionary<T, Tuple<SQLiteConnection, int>> SetupDBConnectionDict<T>(string connectionString, T changeSetID)
        {
            var connection = this.OpenDBConnection(connectionString);
            ThreadSafeDictionary<T, Tuple<SQLiteConnection, int>> tempDict = new ThreadSafeDictionary<T, Tuple<SQLiteConnection, int>>();
            tempDict.Add(changeSetID, new Tuple<SQLiteConnection, int>(connection, 1));
            return tempDict;
        }

        /// <summary>
        /// Gets the connection string.
        /// </summary>
        /// <param name="moduleId">The module id.</param>
        /// <param name="changesetId">The changeset id whose connection is desired. -1 is for the sql file.</param>
        /// <param name="dbFullPath">The database full path.</param>
        /// <param name="labelId">The label id in which the module has been checked out to</param>
        /// <returns>The connection string</returns>
        private string GetConnectionString(string moduleId, long changesetId, string dbFullPath, Guid labelId = default(Guid))
        {
            var toReturn = string.Empty;

            // Only the working copy, with changeset -1 and an empty label, is opened writable.
            // Every changeset or label connection adds "Read Only=True".
            if (-1 == changesetId && Guid.Empty == labelId)
            {
                toReturn = string.Format(
                        CultureInfo.InvariantCulture,
                        connectionFormat,
                        dbFullPath,
                        versionConnString);
            }
            else
            {
                toReturn = string.Format(
                        CultureInfo.InvariantCulture,
                        connectionFormatReadOnly,
                        dbFullPath,
                        versionConnString,
                        readOnly);
            }

            return toReturn;
        }

        /// <summary>
        /// Gets the connection string.
        /// </summary>
        /// <param name="moduleId">The module id.</param>
        /// <param name="labelId">The label id whose connection is desired.</param>
        /// <param name="dbFullPath">The database full path.</param>
        /// <returns>The connection string</returns>
        private string GetConnectionString(string moduleId, string labelId, string dbFullPath)
        {
            return string.Format(
                    CultureInfo.InvariantCulture,
                    connectionFormatReadOnly,
                    dbFullPath,
                    versionConnString,
                    readOnly);
        }

        /// <summary>
        /// Opens the database connection using the supplied connection string
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <returns>The open connection to the database</returns>
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        private SQLiteConnection OpenDBConnection(string connectionString)
        {
            SQLiteCommand command = null;
            try
            {
                SQLiteConnection connection = new SQLiteConnection(connectionString);
                connection.Open();
                command = new SQLiteCommand("PRAGMA foreign_keys = ON;", connection);
                command.ExecuteNonQuery();
                return connection;
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();
                    command = null;
                }
            }
        }
    }
}
