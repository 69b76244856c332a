/*
 * Hands out numeric sequence ids per module and category, and stores a caller-supplied last id
 * string in a per-module SQLite IdSequence table. GetNextId maps a tag type to a category, and
 * GetNextSequenceId either increments the in-memory value or, on first use, reads the stored last
 * id through GetLastSequenceId and adds one. SaveLastSequenceId writes an id string back and
 * inserts a category row the first time one is needed. Both paths share
 * SequenceCategoryStoredPerModule, which caches each category's table row Id so later calls can
 * skip the lookup query. Uninitialize drops both caches for a module, so the next call for it
 * rereads the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Common;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Logging;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic
{
    /// <summary>
    /// Keeps all state in two dictionaries keyed by module id, so one instance serves many modules,
    /// each reached through its own connection from dbConnectionAccessor.
    /// </summary>
    public class IdSequenceAccessor : IIdSequenceAccessor
    {
        #region Private Fields

        /// <summary>
        /// Per module, the IdSequence row Id of each category, as read by
        /// GetStoredSequenceCategories or added after an insert; this row Id, not the category, is
        /// what the update and read queries bind as their Id parameter.
        /// </summary>
        private Dictionary<string, Dictionary<IdSequenceCategory, int>> SequenceCategoryStoredPerModule;

        /// <summary>
        /// Per module, the last number handed out by GetNextSequenceId for each category; it lives
        /// only in memory and this class never writes it to the database.
        /// </summary>
        private Dictionary<string, Dictionary<IdSequenceCategory, int>> incrementedIdSequence;

        /// <summary>
        /// Supplies the module's SQLiteConnection; a module without an open connection makes
        /// SaveLastSequenceId and GetLastSequenceId throw InvalidOperationException.
        /// </summary>
        private IDbConnectionAccessor dbConnectionAccessor;

        /// <summary>
        /// Produces the row Id used when a category is inserted into the table for the first time.
        /// </summary>
        private IIdGenerator idGenerator;

        #endregion Private Fields

        /// <summary>
        /// Both caches start empty, so the first call for any module goes to the database.
        /// </summary>
        public IdSequenceAccessor(IIdGenerator idGenerator, IDbConnectionAccessor dbConnectionAccessor)
        {
            this.idGenerator = idGenerator;
            this.dbConnectionAccessor = dbConnectionAccessor;
            SequenceCategoryStoredPerModule = new Dictionary<string, Dictionary<IdSequenceCategory, int>>();
            incrementedIdSequence = new Dictionary<string, Dictionary<IdSequenceCategory, int>>();
        }

        /// <summary>
        /// Saves the last sequence id.
        /// </summary>
        /// <param name="moduleId">id of the module that will save the timestamp.</param>
        /// <param name="lastSequenceId">The last sequence identifier.</param>
        public void SaveLastSequenceId(
            string moduleId,
            IdSequenceCategory idSequenceCategory,
            string lastSequenceId)
        {
            // A null or empty moduleId is rejected before any connection lookup or database work.
            if (string.IsNullOrEmpty(moduleId))
            {
                throw new ArgumentException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "The lastSequenceId can't be saved when the moduleId is null or empty. moduleId: {0}, lastSequenceId: {1}",
                        moduleId,
                        lastSequenceId));
            }

            SQLiteConnection sqliteConnection;
            // Without a connection nothing is written, and the else branch throws
            // InvalidOperationException.
            if (dbConnectionAccessor.TryGetDbConnection(
                    moduleId,
                    -1L,
                    out sqliteConnection,
                    default(Guid)))
            {
                // Each branch below creates exactly one command in this variable, so the single
                // finally block disposes it whether the query succeeds or throws.
                SQLiteCommand sqliteCommand = null;
                try
                {
                    int id;

                    Dictionary<IdSequenceCategory, int> sequenceCategoryRecord = new Dictionary<IdSequenceCategory, int>();

                    // The fast path needs both the module and this category in the cache; a cached
                    // module that lacks this category still falls through to the database read.
                    if (SequenceCategoryStoredPerModule.TryGetValue(moduleId, out sequenceCategoryRecord) &&
                        sequenceCategoryRecord.TryGetValue(idSequenceCategory, out id))
                    {
                        // If in-memory db has stored module types already, update directly without querying the sqlite database.
                        sqliteCommand = new SQLiteCommand(
                            DbQuery.UpdateLastSequenceId,
                            sqliteConnection);

                        UpdateLastSequenceId(id, sqliteCommand, lastSequenceId);
                    }
                    else
                    {
                        // If in-memory db does not have stored module types yet, retrieved from sqlite database then save to in-memory db.
                        sequenceCategoryRecord = GetStoredSequenceCategories(
                                sqliteConnection);

                        // A category with no IdSequence row yet gets a row inserted with a freshly
                        // generated Id. The in-memory record is only created here or by
                        // GetSequenceCategoryId.
                        if (!sequenceCategoryRecord.ContainsKey(idSequenceCategory))
                        {
                            id = idGenerator.GetNextID(moduleId, QueryConstants.History);

                            sqliteCommand = new SQLiteCommand(
                                DbQuery.AddNewSequence,
                                sqliteConnection);

                            // The insert stores lastSequenceId as the new row's first value, so a
                            // new category needs no separate update.
                            AddSequenceCategory(idSequenceCategory, id, lastSequenceId, sqliteCommand);

                            sequenceCategoryRecord.Add(idSequenceCategory, id);
                            // The whole record read from the database, plus the new entry, is
                            // cached, so later calls for any of its categories take the fast path.
                            SequenceCategoryStoredPerModule[moduleId] = sequenceCategoryRecord;
                        }
                        else
                        {
                            // The record read here is not stored back into
                            // SequenceCategoryStoredPerModule.
                            sequenceCategoryRecord.TryGetValue(idSequenceCategory, out id);

                            sqliteCommand = new SQLiteCommand(
                            DbQuery.UpdateLastSequenceId,
                            sqliteConnection);

                            UpdateLastSequenceId(id, sqliteCommand, lastSequenceId);
                        }
                    }
                }
                catch (SQLiteException exception)
                {
                    // Only SQLiteException is translated here: it is logged as Critical and
                    // rethrown as InvalidOperationException with the original as its inner
                    // exception. An InvalidOperationException raised inside
                    // GetStoredSequenceCategories passes through uncaught.
                    string logMessage = string.Format(
                        CultureInfo.InvariantCulture,
                        "An error has occurred in saving the timestamp to History Table. ModuleId: [{0}], Message: [{1}], StackTrace: [{2}]",
                        moduleId,
                        exception.Message,
                        exception.StackTrace);
                    LoggingManager.Instance.LogMessage(logMessage, MessageLevel.Critical);
                    throw new InvalidOperationException(logMessage, exception);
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
                        string.Format(
                            CultureInfo.InvariantCulture,
                            "No db connection has been opened for this moduleId[{0}] so control logic timestamp can't be saved.",
                           moduleId));
            }
        }

        /// <summary>
        /// Gets the next identifier.
        /// </summary>
        /// <param name="moduleId">The module identifier.</param>
        /// <returns>Returns the generated Id.</returns>
        public string GetNextId(string moduleId, ChronusTagType chxTagType)
        {
            // Any tag type other than ReferenceBlock throws here, before any database access.
            IdSequenceCategory idSequenceCategory = GetIdSequenceCategoryEquivalent(chxTagType);
            // The numeric id is always combined with ChronusTagType.ReferenceBlock, the only type
            // the switch in GetIdSequenceCategoryEquivalent lets through.
            return DataManipulationHelper.CreateUniqueSystemTagId(
                    GetNextSequenceId(moduleId, idSequenceCategory),
                    ChronusTagType.ReferenceBlock);
        }

        /// <summary>
        /// Removes the Idsequence entities that corresponds to the given module id.
        /// </summary>
        /// <param name="moduleId">The module identifier.</param>
        public void Uninitialize(string moduleId)
        {
            // Dropping the counters discards increments that were never saved, so the next
            // GetNextId rereads the stored last id and continues from that value plus one. A null
            // moduleId makes ContainsKey throw ArgumentNullException.
            if (incrementedIdSequence.ContainsKey(moduleId))
            {
                incrementedIdSequence.Remove(moduleId);
            }

            if (SequenceCategoryStoredPerModule.ContainsKey(moduleId))
            {
                SequenceCategoryStoredPerModule.Remove(moduleId);
            }
        }

        #region Private Methods

        /// <summary>
        /// Gets the equivalent IdSequenceCategory of ChronusTagType.
        /// </summary>
        /// <param name="chxTagType">The CHXTag type.</param>
        /// <exception cref="InvalidOperationException">is thrown when the CHXTag type does not exist in the IdSequenceCategory.</exception>
        /// <returns>Returns the equivalent Id Sequence Category.</returns>
        private IdSequenceCategory GetIdSequenceCategoryEquivalent(ChronusTagType chxTagType)
        {
            switch (chxTagType)
            {
                case ChronusTagType.ReferenceBlock:
                    {
                        return IdSequenceCategory.SystemTagIdForReferenceTag;
                    }
                default:
                    {
                        throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture,
                        "The given chronus tag type [{0}] does not have an Id Sequence Category Equivalent.",
                        chxTagType));
                    }
            }
        }

        /// <summary>
        /// Returns one more than the cached value, or the start value derived from the database on
        /// first use, and caches the result as the new last value. Example: a cached 1001 gives
        /// 1002 and caches 1002; with nothing cached and a stored "B1000" it gives 1001. After the
        /// first call, repeated calls for the same category do not touch the database.
        /// </summary>
        private int GetNextSequenceId(string moduleId, IdSequenceCategory idSequenceCategory)
        {
            Dictionary<IdSequenceCategory, int> moduleIdSequenceCache;
            int idSequenceValue;

            if (incrementedIdSequence.TryGetValue(moduleId, out moduleIdSequenceCache))
            {
                if (moduleIdSequenceCache.TryGetValue(idSequenceCategory, out idSequenceValue))
                {
                    idSequenceValue++;
                }
                else
                {
                    // The database read uses SystemTagIdForReferenceTag rather than
                    // idSequenceCategory; the two are equal because
                    // GetIdSequenceCategoryEquivalent yields only that category.
                    idSequenceValue = ExtractNextNumericIdFromString(moduleId, IdSequenceCategory.SystemTagIdForReferenceTag);
                }
            }
            else
            {
                moduleIdSequenceCache = new Dictionary<IdSequenceCategory, int>();
                idSequenceValue = ExtractNextNumericIdFromString(moduleId, IdSequenceCategory.SystemTagIdForReferenceTag);
            }

            // Both levels are written back because the module dictionary may have just been
            // created in the else branch above.
            moduleIdSequenceCache[idSequenceCategory] = idSequenceValue;
            incrementedIdSequence[moduleId] = moduleIdSequenceCache;

            return idSequenceValue;
        }

        /// <summary>
        /// Gets the last sequence identifier from the lastSequenceId for a particular idSequenceCategory
        /// then convert to numeric and increment it by one.
        /// </summary>
        /// <param name="moduleId">The module identifier.</param>
        /// <param name="idSequenceCategory">The identifier sequence category.</param>
        /// <returns>Returns the converted and incremented id.</returns>
        private int ExtractNextNumericIdFromString(string moduleId, IdSequenceCategory idSequenceCategory)
        {
            int nextIdSequence;
            string lastSequenceId = GetLastSequenceId(moduleId, idSequenceCategory);

            // Removes the string char in the first letter only. ex. "B1000" the B is removed and the last saved id is converted to int so when it is converted to 1000.
            // Then increment the values from last saved id so the new id will be 1001.
            if (lastSequenceId != string.Empty &&
                int.TryParse(lastSequenceId.Substring(1), out nextIdSequence))
            {
                nextIdSequence++;
            }
            else
            {
                // A missing row, an empty value or a remainder that does not parse restarts
                // numbering at 1; for example "B" leaves an empty string after Substring(1).
                nextIdSequence = 1;
            }

            return nextIdSequence;
        }

        /// <summary>
        /// Gets the last sequence id.
        /// </summary>
        /// <param name="moduleId">id of the module that the sequence id is need to be retrieved.</param>
        /// <returns>LastSequenceId as string</returns>
        /// <exception cref="System.InvalidOperationException">No db connection has been opened for this moduleId [moduleId] so the id sequence can't be retrieved.</exception>
        private string GetLastSequenceId(
            string moduleId,
            IdSequenceCategory idSequenceCategory)
        {
            SQLiteConnection sqliteConnection;
            SQLiteCommand sqliteCommand = null;
            SQLiteDataReader sqliteDataReader = null;
            // This stays empty when the query returns no row, and ExtractNextNumericIdFromString
            // treats that as no earlier id.
            string retrievedLastSequenceId = string.Empty;
            string logMessage = "An error has occurred in getting the lastSequenceId from IdSequence Table. ModuleId: [{0}], Message: [{1}], StackTrace: [{2}]";

            if (dbConnectionAccessor.TryGetDbConnection(moduleId, out sqliteConnection))
            {
                try
                {
                    // Resolves the category's row Id from the cache, or else from the database.
                    // For a category with no row, the failed TryGetValue leaves 0, and the query
                    // below runs with that value.
                    int id = GetSequenceCategoryId(moduleId, idSequenceCategory, sqliteConnection);

                    sqliteCommand = new SQLiteCommand(
                                DbQuery.GetLastSequenceId,
                                sqliteConnection);

                    sqliteCommand.Parameters.Add(QueryConstants.AtId, DbType.Int32).Value = id;

                    sqliteDataReader = sqliteCommand.ExecuteReader();

                    // If several rows come back, the value from the last row read is the one kept.
                    while (sqliteDataReader.Read())
                    {
                        // Convert.ToString turns a NULL column (DBNull) into an empty string.
                        retrievedLastSequenceId = Convert.ToString(sqliteDataReader[QueryConstants.LastSequenceId]);
                    }
                }
                catch (FormatException formatException)
                {
                    // The Format, InvalidCast and Overflow cases can come from the Convert.ToInt32
                    // calls in GetStoredSequenceCategories, reached through GetSequenceCategoryId.
                    // Each case, like SQLiteException, is logged as Critical and rethrown as
                    // InvalidOperationException with the original as its inner exception.
                    string logMsg = string.Format(
                        CultureInfo.InvariantCulture,
                        logMessage,
                        moduleId,
                        formatException.Message,
                        formatException.StackTrace);
                    LoggingManager.Instance.LogMessage(logMsg, MessageLevel.Critical);
                    throw new InvalidOperationException(logMsg, formatException);
                }
                catch (InvalidCastException invalidCastException)
                {
                    string logMsg = string.Format(
                        CultureInfo.InvariantCulture,
                        logMessage,
                        moduleId,
                        invalidCastException.Message,
                        invalidCastException.StackTrace);
                    LoggingManager.Instance.LogMessage(logMsg, MessageLevel.Critical);
                    throw new InvalidOperationException(logMsg, invalidCastException);
                }
                catch (OverflowException overflowException)
                {
                    string logMsg = string.Format(
                        CultureInfo.InvariantCulture,
                        logMessage,
                        moduleId,
                        overflowException.Message,
                        overflowException.StackTrace);
                    LoggingManager.Instance.LogMessage(logMsg, MessageLevel.Critical);
                    throw new InvalidOperationException(logMsg, overflowException);
                }
                catch (SQLiteException sqliteException)
                {
                    string logMsg = string.Format(
                        CultureInfo.InvariantCulture,
                        logMessage,
                        moduleId,
                        sqliteException.Message,
                        sqliteException.StackTrace);
                    LoggingManager.Instance.LogMessage(logMsg, MessageLevel.Critical);
                    throw new InvalidOperationException(logMsg, sqliteException);
                }
                finally
                {
                    // The reader is closed before its command is disposed; both are null-checked
                    // because an exception can occur before either one is created.
                    if (sqliteDataReader != null)
                    {
                        sqliteDataReader.Close();
                        sqliteDataReader.Dispose();
                    }

                    if (sqliteCommand != null)
                    {
                        sqliteCommand.Dispose();
                        sqliteCommand = null;
                    }
                }

                return retrievedLastSequenceId;
            }
            else
            {
                throw new InvalidOperationException(
                    string.Format(
                    CultureInfo.InvariantCulture,
                    "No db connection has been opened for this moduleId[{0}] so id sequence can't be retrieved.",
                    moduleId));
            }
        }

        /// <summary>
        /// Returns the category's IdSequence row Id, and reads every stored category from the
        /// database whenever the module or the category is missing from the cache. An empty result
        /// is not cached, so a module with no rows queries the table on each call. A category still
        /// missing after the read yields 0 from TryGetValue, not the initial -1.
        /// </summary>
        private int GetSequenceCategoryId(string moduleId, IdSequenceCategory idSequenceCategory, SQLiteConnection sqliteConnection)
        {
            int retrievedId = -1;

            Dictionary<IdSequenceCategory, int> sequenceCategoryRecord = new Dictionary<IdSequenceCategory, int>();

            if (SequenceCategoryStoredPerModule.Count <= 0 ||
                !SequenceCategoryStoredPerModule.TryGetValue(moduleId, out sequenceCategoryRecord) ||
                sequenceCategoryRecord.Count <= 0 ||
                !sequenceCategoryRecord.TryGetValue(idSequenceCategory, out retrievedId))
            {
                sequenceCategoryRecord = GetStoredSequenceCategories(sqliteConnection);

                if (sequenceCategoryRecord.Count > 0)
                {
                    SequenceCategoryStoredPerModule[moduleId] = sequenceCategoryRecord;
                }

                sequenceCategoryRecord.TryGetValue(idSequenceCategory, out retrievedId);
            }

            return retrievedId;
        }

        /// <summary>
        /// Reads every row the GetStoredSequenceCategories query returns on this connection into a
        /// category-to-Id map, casting the stored integer straight to the enum. A category that
        /// appears twice makes Dictionary.Add throw ArgumentException, which is not caught here.
        /// SQLiteException is logged as Critical and rethrown as InvalidOperationException.
        /// </summary>
        private Dictionary<IdSequenceCategory, int> GetStoredSequenceCategories(
            SQLiteConnection sqliteConnection)
        {
            SQLiteCommand sqliteCommand = null;

            SQLiteDataReader sqliteDataReader = null;

            Dictionary<IdSequenceCategory, int> sequenceCategoryRecord = new Dictionary<IdSequenceCategory, int>();

            try
            {
                sqliteCommand = new SQLiteCommand(
                                        DbQuery.GetStoredSequenceCategories,
                                        sqliteConnection);

                sqliteDataReader = sqliteCommand.ExecuteReader();

                while (sqliteDataReader.Read())
                {
                    int readId = Convert.ToInt32(sqliteDataReader[QueryConstants.Id]);
                    IdSequenceCategory readIdSequenceCategory = (IdSequenceCategory)Convert.ToInt32(sqliteDataReader[QueryConstants.SequenceCategory]);
                    sequenceCategoryRecord.Add(readIdSequenceCategory, readId);
                }
            }
            catch (SQLiteException sqliteException)
            {
                string logMessage = string.Format(
                    CultureInfo.InvariantCulture,
                    "An error has occurred in getting the stored module types from History Table. Message: [{0}], StackTrace: [{1}]",
                    sqliteException.Message,
                    sqliteException.StackTrace);
                LoggingManager.Instance.LogMessage(logMessage, MessageLevel.Critical);
                throw new InvalidOperationException(logMessage, sqliteException);
            }
            finally
            {
                if (sqliteDataReader != null)
                {
                    sqliteDataReader.Close();
                    sqliteDataReader.Dispose();
                }

                if (sqliteCommand != null)
                {
                    sqliteCommand.Dispose();
                    sqliteCommand = null;
                }
            }

            return sequenceCategoryRecord;
        }

        /// <summary>
        /// The command is executed here and disposed by SaveLastSequenceId.
        /// </summary>
        private void UpdateLastSequenceId(int id, SQLiteCommand command, string lastSequenceId)
        {
            // id selects the row by its IdSequence Id, so the caller must first resolve it from
            // the cache or from GetStoredSequenceCategories.
            command.Parameters.Add(QueryConstants.AtId, DbType.Int32).Value = id;
            command.Parameters.Add(QueryConstants.AtLastSequenceId, DbType.String).Value = lastSequenceId;
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Inserts a new IdSequence row holding the generated id, the category and the given last
        /// id string; SaveLastSequenceId creates the command from DbQuery.AddNewSequence and
        /// disposes it.
        /// </summary>
        private void AddSequenceCategory(IdSequenceCategory idSequenceCategory, int id, string lastSequenceId, SQLiteCommand command)
        {
            command.Parameters.Add(QueryConstants.AtId, DbType.Int32).Value = id;
            // The enum is written as its integer value so GetStoredSequenceCategories can cast it
            // back.
            command.Parameters.Add(QueryConstants.AtSequenceCategory, DbType.Int32).Value = idSequenceCategory;
            command.Parameters.Add(QueryConstants.AtLastSequenceId, DbType.String).Value = lastSequenceId;
            command.ExecuteNonQuery();
        }

        #endregion Private Methods
    }
}
