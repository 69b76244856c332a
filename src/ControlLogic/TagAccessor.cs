using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Common;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Logging;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic
{

    /// <summary>
    /// The abstraction for the tag accessor.
    /// </summary>
    public class TagAccessor : ITagAccessor
    {
        #region Fields 
        private const string dbName = "ControlLogic.db";

        private IDbConnectionAccessor dbConnectionAccessor;

        private IIdGenerator idGenerator;

        private IIdSequenceAccessor idSequenceAccessor;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor to initalize the tag accessor
        /// </summary>
        /// <param name="dbConnectionAccessor">The database connection accessor to use.</param>
        /// <param name="idGenerator">The ID generator to assign to a module.</param>        
        /// <param name="idSequenceAccessor">The accessor for the system tag id sequences.</param>
        public TagAccessor(IDbConnectionAccessor dbConnectionAccessor, IIdGenerator idGenerator, IIdSequenceAccessor idSequenceAccessor)
        {
            this.dbConnectionAccessor = dbConnectionAccessor;
            this.idGenerator = idGenerator;
            this.idSequenceAccessor = idSequenceAccessor;
        }
        #endregion

        #region ITagAccessor Members

        /// <summary>
        /// Dispose the database connection of the module.
        /// </summary>
        /// <param name="moduleId">The module id of the module.</param>
        public void ClearDBConnection(string moduleId)
        {
            this.dbConnectionAccessor.ClearDBConnection(moduleId);
        }

        /// <summary>
        /// Uninitialize the tag accessor.
        /// </summary>
        /// <param name="moduleId">The module ID.</param>
        /// <param name="labelId">The label id.</param>
        public void Uninitialize(string moduleId, Guid labelId)
        {
            Uninitialize(moduleId, -1, labelId, true);
        }

        /// <summary>
        /// Uninitialize the tag accessor.
        /// </summary>
        /// <param name="moduleId">The module ID.</param>
        /// <param name="changesetId">The changeset id.</param>
        public void Uninitialize(string moduleId, long changesetId)
        {
            Uninitialize(moduleId, changesetId, default(Guid), true);
        }

        /// <summary>
        /// Uninitialize the tag accessor.
        /// </summary>
        /// <param name="moduleId">The module ID.</param>
        /// <param name="retainTableIdSequence">Whether to retain unique table id sequence while uninitializing</param>
        public void Uninitialize(string moduleId, bool retainTableIdSequence = true)
        {
            Uninitialize(moduleId, -1, default(Guid), retainTableIdSequence);
        }

        /// <summary>
        /// Uninitializes the id generator manually.
        /// </summary>
        /// <param name="moduleId">The module id of the module.</param>
        public void UninitializeIdGenerator(string moduleId)
        {
            if (string.IsNullOrEmpty(moduleId))
            {
                throw new ArgumentException("Module Id cannot be null or empty string");
            }

            this.idGenerator.UnInitialize(moduleId);
            this.idSequenceAccessor.Uninitialize(moduleId);
        }

        /// <summary>
        /// Disconnects from the database and, if asked, resets the id sequences of the module.
        /// </summary>
        /// <param name="moduleId">The module ID.</param>
        /// <param name="changesetId">The changeset id.</param>
        /// <param name="labelId">The label id.</param>
        /// <param name="retainTableIdSequence">Whether to retain unique table id sequence while uninitializing</param>
        private void Uninitialize(string moduleId, long changesetId, Guid labelId, bool retainTableIdSequence = true)
        {
            this.dbConnectionAccessor.DisconnectFromDb(moduleId, changesetId, labelId);
            // Id sequences are kept by default so that ids keep rising across reconnects;
            // resetting them could hand out ids already in use.
            if (!retainTableIdSequence)
            {
                this.idGenerator.UnInitialize(moduleId);
                this.idSequenceAccessor.Uninitialize(moduleId);
            }
        }

        /// <summary>
        /// Creates a new tag object
        /// </summary>
        /// <param name="moduleId">module ID</param>
        /// <returns>The tag object.</returns>
        public Tag Create(string moduleId)
        {
            if (string.IsNullOrEmpty(moduleId))
            {
                throw new ArgumentException(string.Format("The tag can't be created when the moduleId is null or empty. moduleId: {0}",
                       moduleId));
            }

            // New tags start with both State and PreviousState set to New, so the first Save
            // inserts them.
            Tag tag = new Tag(this.idGenerator.GetNextID(moduleId, QueryConstants.Tag)) { State = DataState.New, PreviousState = DataState.New };
            return tag;
        }

        public Tag CreateReferenceTag(string moduleId)
        {
            if (string.IsNullOrEmpty(moduleId))
            {
                throw new ArgumentException(string.Format("The reference tag can't be created when the moduleId is null or empty. moduleId: {0}",
                       moduleId));
            }

            Tag tag = this.Create(moduleId);
            // Only reference tags draw a SystemTagId from the ReferenceBlock sequence; plain tags
            // keep the default "-1".
            tag.SystemTagId = idSequenceAccessor.GetNextId(moduleId, ChronusTagType.ReferenceBlock);
            tag.ChxTagType = ChronusTagType.ReferenceBlock;

            return tag;
        }

        /// <summary>
        /// Gets all the possible tag objects.
        /// </summary>
        /// <param name="moduleId">module ID</param>
        /// <param name="modulePath">The module path</param>
        /// <returns>Dictionary of tag objects</returns>
        public Dictionary<int, Tag> GetTagList(string moduleId, string modulePath)
        {
            return GetTagList(moduleId, modulePath, -1, default(Guid));
        }

        /// <summary>
        /// Gets all the possible tag objects.
        /// </summary>
        /// <param name="moduleId">module ID</param>
        /// <param name="modulePath">The module path</param>
        /// <param name="labelId">The label Id for the proper database file</param>
        /// <returns>Dictionary of tag objects</returns>
        public Dictionary<int, Tag> GetTagList(string moduleId, string modulePath, Guid labelId)
        {
            return GetTagList(moduleId, modulePath, -1, labelId);
        }

        /// <summary>
        /// Gets all the possible tag objects.
        /// </summary>
        /// <param name="moduleId">module ID</param>
        /// <param name="modulePath">The module path</param>
        /// <param name="changesetId">The changeset Id for the proper database</param>
        /// <param name="labelId">The label Id for the proper database file</param>
        /// <returns>Dictionary of tag objects</returns>
        public Dictionary<int, Tag> GetTagList(string moduleId, string modulePath, long changesetId, Guid labelId = default(Guid))
        {
            if (string.IsNullOrEmpty(moduleId))
            {
                throw new ArgumentException(string.Format("The tag list can't be retrieved when the moduleId is null or empty. moduleId: {0}",
                       moduleId));
            }

            if (string.IsNullOrEmpty(modulePath))
            {
                throw new ArgumentException(string.Format("The tag list can't be retrieved when the modulePath is null or empty. moduleId: {0}",
                       moduleId));
            }

            Dictionary<int, Tag> tags = new Dictionary<int, Tag>();
            SQLiteConnection connection = null;
            // A true result with a null connection is treated the same as failure and falls
            // through to the exception below.
            if (this.dbConnectionAccessor.TryGetDbConnection(moduleId, changesetId, out connection, labelId) && connection != null) 
            {
                SQLiteCommand command = null;
                SQLiteDataReader reader = null;

                try
                {
                    command = new SQLiteCommand(DbQuery.GetTags, connection);

                    reader = command.ExecuteReader();

                    while (reader.Read())
                    {
                        Tag tag = this.ReadTagFromDb(reader);
                        // Dictionary.Add throws on a duplicate Id; Id is the table key, so each
                        // row has a distinct Id.
                        tags.Add(tag.Id, tag);
                    }
                }
                catch (SQLiteException)
                {
                    LoggingManager.Instance.LogMessage(string.Format("An error has occurred in getting all the taglist from the database." +
                        "ModuleId: [{0}], ModulePath: [{1}], Changeset Id: [{2}], Label Id: [{3}]", moduleId, modulePath, changesetId, labelId), MessageLevel.Error);
                    throw;
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                        reader.Dispose();
                    }

                    if (command != null)
                    {
                        command.Dispose();
                        command = null;
                    }
                }
            }

            // Reached only when no connection was found, because a successful read returns the
            // filled dictionary.
            if (connection == null)
            {
                throw new InvalidOperationException(string.Format("Tag list cannot be retrieved because the application has not opened connection to the database." +
                    "moduleId: {0} changesetId: {1} labelId: {2} modulePath: {3}", moduleId, changesetId, labelId, modulePath));
            }

            return tags;
        }

        /// <summary>
        /// Saves the tag object into the database.
        /// </summary>
        /// <param name="moduleId">module ID</param>
        /// <param name="tag">The tag object to save.</param>
        public void Save(string moduleId, Tag tag)
        {
            if (string.IsNullOrEmpty(moduleId))
            {
                throw new ArgumentException("Cannot save a tag with an empty/null moduleId", "moduleId");
            }

            if (tag == null)
            {
                throw new ArgumentNullException("tag", "Tag object is null.");
            }

            SQLiteCommand command = null;
            SQLiteConnection connection = null;
            if (this.dbConnectionAccessor.TryGetDbConnection(moduleId, out connection))
            {
                try
                {
                    // Tags in any other state, such as UnModified, fall through the switch and are
                    // not written.
                    switch (tag.State)
                    {
                        case DataState.New:
                            {
                                command = new SQLiteCommand(DbQuery.AddTag, connection);

                                this.AddTag(command, tag);
                            }
                            break;
                        case DataState.Deleted:
                            {

                                command = new SQLiteCommand(DbQuery.DeleteTag, connection);

                                // Reference parameters of the tag are removed by the ON DELETE
                                // CASCADE on ReferenceParameter.TagId, as long as foreign keys are
                                // enforced.
                                this.DeleteTag(command, tag.Id);
                            }
                            break;
                        case DataState.Updated:
                            {
                                // Only the scan order and the two flags are saved; SystemTagId and
                                // ChxTagType stay as they were inserted.
                                command = new SQLiteCommand(DbQuery.UpdateTag, connection);

                                this.UpdateTag(command, tag);
                            }
                            break;
                    }
                }
                catch (SQLiteException)
                {
                    LoggingManager.Instance.LogMessage(
                        string.Format(CultureInfo.InvariantCulture, "An error has occurred in saving the tag in the database. ModuleId: {0}, TagId: {1}, Tag State:{2}", moduleId, tag.Id, tag.State.ToString()),
                        MessageLevel.Error);
                    throw;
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
            else
            {
                throw new InvalidOperationException(string.Format("The db connection for moduleId: {0} has not been opened yet.  The tag with an id of {1} cannot be saved.", moduleId, tag.Id));
            }
        }

        /// <summary>
        /// Starts a new transaction.
        /// </summary>
        /// <param name="moduleId">The module Id where the transaction is to begin.</param>
        public void StartTransaction(string moduleId)
        {
            if (!this.dbConnectionAccessor.StartTransaction(moduleId))
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "An error has occured in starting a transaction. ModuleId: [{0}]", moduleId));
            }
        }

        /// <summary>
        /// Ends an ongoing transaction.
        /// </summary>
        /// <param name="moduleId">The module Id where the transaction is present.</param>
        /// <param name="isCommitted">True if the transaction is to be committed; False if it is to be rolled back.</param>
        public void EndTransaction(string moduleId, bool isCommitted)
        {
            this.dbConnectionAccessor.EndTransaction(moduleId, isCommitted);
        }

        /// <summary>
        /// Vacuums the database to reorganize the data.
        /// </summary>
        /// <param name="moduleId">The module Id where vacuuming will be done.</param>
        public void Vacuum(string moduleId)
        {
            if (string.IsNullOrEmpty(moduleId))
            {
                throw new ArgumentException("Cannot save a tag with an empty/null moduleId", "moduleId");
            }

            SQLiteCommand command = null;
            SQLiteConnection connection = null;
            if (this.dbConnectionAccessor.TryGetDbConnection(moduleId, out connection))
            {
                try
                {
                    command = new SQLiteCommand(DbQuery.VacuumDB, connection);

                    // SQLite refuses VACUUM inside an open transaction, so call it outside
                    // StartTransaction and EndTransaction.
                    command.ExecuteNonQuery();
                }
                catch (SQLiteException)
                {
                    LoggingManager.Instance.LogMessage(
                        string.Format(CultureInfo.InvariantCulture, "An error has occurred in vacuuming the database. ModuleId: {0}", moduleId),
                        MessageLevel.Error);
                    throw;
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
            else
            {
                throw new InvalidOperationException(string.Format("The db connection for moduleId: {0} has not been opened yet.  Vacuum cannot be done for this module's database.", moduleId));
            }
        }

        /// <summary>
        /// Converts a sqlite reader object into a tag object.
        /// </summary>
        /// <param name="reader">The sqlite reader object.</param>
        /// <returns>A tag object.</returns>
        private Tag ReadTagFromDb(SQLiteDataReader reader)
        {
            Tag tag = null;
            try
            {
                // Every column must be non-null, because Convert on DBNull throws
                // InvalidCastException, which is logged and rethrown.
                tag = new Tag(Convert.ToInt32(reader[QueryConstants.Id]));
                tag.IsMasterTag = Convert.ToBoolean(reader[QueryConstants.IsMasterTag]);
                tag.IsNameEditable = Convert.ToBoolean(reader[QueryConstants.IsNameEditable]);
                tag.ScanOrder = Convert.ToInt32(reader[QueryConstants.ScanOrder]);
                tag.SystemTagId = Convert.ToString(reader[QueryConstants.SystemTagId]);
                tag.ChxTagType = (ChronusTagType)Convert.ToInt32(reader[QueryConstants.ChxTagType]);
                // Records the stored scan order as the last saved one, so later edits can be
                // compared against the database value.
                tag.LastSavedScanOrder = tag.ScanOrder;
                // The property setters above report updates through StateHelper, so the state is
                // reset afterwards; moving these lines earlier would leave a freshly loaded tag
                // marked as changed.
                tag.State = DataState.UnModified;
                tag.MergeState = SynchronizationState.NoChange;
                tag.PreviousState = DataState.UnModified;
            }
            catch (InvalidCastException)
            {
                LoggingManager.Instance.LogMessage(
                   "An error has occurred in casting data from the database.",
                   MessageLevel.Error);
                throw;
            }

            return tag;
        }

        /// <summary>
        /// Returns a Boolean indicating whether the application has connected to the database.
        /// </summary>
        /// <param name="moduleId">The module Id where all data will be saved.</param>
        /// <param name="modulePath">The path of the module where all data will be saved.</param>
        /// <returns>Boolean indicating whether the application has connected to the database.</returns>
        public bool Initialize(string moduleId, string modulePath)
        {
            return this.Initialize(moduleId, modulePath, -1, default(Guid));
        }

        /// <summary>
        /// Returns a Boolean indicating whether the application has connected to the database.
        /// </summary>
        /// <param name="moduleId">The module Id where all data will be saved.</param>
        /// <param name="modulePath">The path of the module where all data will be saved.</param>
        /// <param name="labelId">The label Id for the proper database file</param>
        /// <returns>Boolean indicating whether the application has connected to the database.</returns>
        public bool Initialize(string moduleId, string modulePath, Guid labelId)
        {
            return this.Initialize(moduleId, modulePath, -1, labelId);
        }

        /// <summary>
        /// Returns a Boolean indicating whether the application has connected to the database.
        /// </summary>
        /// <param name="moduleId">The module Id where all data will be saved.</param>
        /// <param name="modulePath">The path of the module where all data will be saved.</param>
        /// <param name="changesetId">The changeset Id for the proper database</param>
        /// <returns>Boolean indicating whether the application has connected to the database.</returns>
        public bool Initialize(string moduleId, string modulePath, long changesetId)
        {
            return this.Initialize(moduleId, modulePath, changesetId, default(Guid));
        }

        /// <summary>
        /// Returns a Boolean indicating whether the application has connected to the database.
        /// </summary>
        /// <param name="moduleId">The module Id where all data will be saved.</param>
        /// <param name="modulePath">The path of the module where all data will be saved.</param>
        /// <param name="changesetId">The changeset Id for the proper database</param>
        /// <param name="labelId">The label Id for the proper database file</param>
        /// <returns>Boolean indicating whether the application has connected to the database.</returns>
        private bool Initialize(string moduleId, string modulePath, long changesetId, Guid labelId)
        {
            try
            {
                // Each module has its own database file, named ControlLogic.db, inside the
                // module's folder.
                string dbPath = Path.Combine(modulePath, TagAccessor.dbName);
                return this.dbConnectionAccessor.ConnectToDb(moduleId, dbPath, changesetId, labelId);
            }
            catch (SQLiteException)
            {
                LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, "Cannot connect to the database. ModuleId: {0}, ModulePath: {1}, ChangesetId: {2}, Label Id: {3}", moduleId, modulePath, changesetId, labelId), MessageLevel.Error);
                throw;
            }
        }

        /// <summary>
        /// Creates Database path for module by combining all strings.
        /// </summary>
        /// <param name="moduleId">module ID</param>
        /// <param name="modulePath">Path of the module</param>
        /// <returns>DB path</returns>
        private string GetDbPath(string moduleId, string modulePath)
        {
            return Path.Combine(modulePath, TagAccessor.dbName);
        }

        private void AddTag(SQLiteCommand command, Tag tag)
        {
            command.Parameters.Add(QueryConstants.AtId, System.Data.DbType.Int32).Value = tag.Id;
            command.Parameters.Add(QueryConstants.AtScanOrder, System.Data.DbType.Int32).Value = tag.ScanOrder;
            command.Parameters.Add(QueryConstants.AtIsMasterTag, System.Data.DbType.Boolean).Value = tag.IsMasterTag;
            command.Parameters.Add(QueryConstants.AtSystemTagId, System.Data.DbType.String).Value = tag.SystemTagId;
            // The enum is bound boxed; ReadTagFromDb reads it back through Convert.ToInt32 and
            // casts it to ChronusTagType.
            command.Parameters.Add(QueryConstants.AtChxTagType, System.Data.DbType.Int32).Value = tag.ChxTagType;
            command.Parameters.Add(QueryConstants.AtIsNameEditable, System.Data.DbType.Boolean).Value = tag.IsNameEditable;
            command.ExecuteNonQuery();
        }

        private void DeleteTag(SQLiteCommand command, int tagId)
        {
            command.Parameters.Add(QueryConstants.AtId, System.Data.DbType.Int32).Value = tagId;
            command.ExecuteNonQuery();
        }

        private void UpdateTag(SQLiteCommand command, Tag tag)
        {
            command.Parameters.Add(QueryConstants.AtId, System.Data.DbType.Int32).Value = tag.Id;
            command.Parameters.Add(QueryConstants.AtScanOrder, System.Data.DbType.Int32).Value = tag.ScanOrder;
            command.Parameters.Add(QueryConstants.AtIsNameEditable, System.Data.DbType.Boolean).Value = tag.IsNameEditable;
            command.Parameters.Add(QueryConstants.AtIsMasterTag, System.Data.DbType.Boolean).Value = tag.IsMasterTag;
            command.ExecuteNonQuery();
        }
       #endregion
    }
}
