/*
 * Loads and saves control-logic parameters in per-module SQLite databases that the connection
 * accessor resolves from a module id. Reading runs the main parameter query and, when the helper
 * supplies one, a reference-parameter reader. It turns each row into a Parameter linked to its
 * parent and connected tags from the caller's tag map. It then groups the results by tag id and,
 * within each tag, by parameter key. Create gives a new object a generated id and marks it Added,
 * and Save later inserts, deletes or updates according to that state. AddIsEditableEnabledColumn
 * migrates both parameter tables so the global read path can take IsEditableEnabled from its own
 * column.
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
    public class ParameterAccessor : IParameterAccessor
    {
        /// <summary>
        /// Resolves a module id (plus changeset and label on the read path) to an open connection;
        /// the public methods throw InvalidOperationException when it has none.
        /// </summary>
        private IDbConnectionAccessor dbConnectionAccessor;
        /// <summary>
        /// Used only by Create, to draw new parameter ids.
        /// </summary>
        private IIdGenerator idGenerator;
        /// <summary>
        /// Builds the reference-parameter reader and table and the insert, delete and update
        /// commands; the parameter names bound below must match the placeholders in those commands.
        /// </summary>
        private ParameterHelper parameterHelper;

        public ParameterAccessor(IIdGenerator idGenerator, IDbConnectionAccessor dbConnectionAccessor)
        {
            this.idGenerator = idGenerator;
            this.dbConnectionAccessor = dbConnectionAccessor;
            parameterHelper = new ParameterHelper();
        }

        /// <summary>
        /// The only public overload that can set isGlobal; it reads the latest data by passing
        /// changeset -1 and an empty label.
        /// </summary>
        public Dictionary<int, Dictionary<string, Parameter>> GetAllParameterList(string moduleId, Dictionary<int, Tag> tagList, bool isGlobal = false)
        {
            return GetAllParameterList(moduleId, tagList, -1L, Guid.Empty, isGlobal);
        }

        /// <summary>
        /// Reads the data stored under a label, with changeset -1 and isGlobal false.
        /// </summary>
        public Dictionary<int, Dictionary<string, Parameter>> GetAllParameterList(string moduleId, Dictionary<int, Tag> tagList, Guid labelId)
        {
            return GetAllParameterList(moduleId, tagList, -1L, labelId);
        }

        /// <summary>
        /// Shared read path. labelId defaults to new Guid(), which equals Guid.Empty, so callers
        /// that omit it behave the same as the first overload.
        /// </summary>
        private Dictionary<int, Dictionary<string, Parameter>> GetAllParameterList(string moduleId, Dictionary<int, Tag> tagList, long changesetId, Guid labelId = new Guid(), bool isGlobal = false)
        {
            if (string.IsNullOrEmpty(moduleId))
            {
                throw new ArgumentException(string.Format("The parameter list can't be retrieved when the moduleId is null or empty. moduleId: {0}", moduleId));
            }

            SQLiteConnection connection = null;
            Dictionary<int, Dictionary<string, Parameter>> parametersByTagId = new Dictionary<int, Dictionary<string, Parameter>>();
            List<Parameter> parameters = new List<Parameter>();
            // If no connection is obtained, the body is skipped and the null check after it
            // throws; the result is never partly filled.
            if (dbConnectionAccessor.TryGetDbConnection(moduleId, changesetId, out connection, labelId) && connection != null)
            {
                SQLiteCommand selectCommand = null;
                SQLiteDataReader reader = null;
                SQLiteDataReader newReader = null;
                // Every opened reader is recorded here so the finally block can close all of them,
                // even when the second query or the row parsing fails.
                IList<SQLiteDataReader> readerList = new List<SQLiteDataReader>();
                try
                {
                    selectCommand = new SQLiteCommand(string.Format(CultureInfo.InvariantCulture, DbQuery.GetParameters, QueryConstants.Parameter), connection);
                    reader = selectCommand.ExecuteReader();
                    readerList.Add(reader);

                    // The helper may return null, in which case only the main Parameter table is
                    // read.
                    newReader = parameterHelper.GetReaderForReferenceParameter(connection);
                    if (newReader != null)
                    {
                        readerList.Add(newReader);
                    }

                    foreach (SQLiteDataReader parameterReader in readerList)
                    {
                        // The flag is worked out per reader because the two tables may differ in
                        // whether they have the IsEditableEnabled column.
                        bool isReadFromNewColumn = CheckIfReadFromColumn(isGlobal, parameterReader);
                        IList<Parameter> parametersList = IterateReader(parameterReader, tagList, isReadFromNewColumn);
                        parameters.AddRange(parametersList);
                    }

                    // Rows from both tables go into one map. Example: rows (tag 5, key A), (tag 5,
                    // key B) and (tag 7, key C) give {5:{A,B}, 7:{C}}. Two rows with the same tag
                    // and key make ToDictionary throw ArgumentException, which the SQLiteException
                    // handler does not catch or log.
                    parametersByTagId = parameters.GroupBy(x => x.TagId).ToDictionary(tag => tag.Key, tag => tag.ToDictionary(param => param.Key, param => param));
                }
                catch (SQLiteException)
                {
                    LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, "An error has occurred in getting all the parameters from the database. ModuleId: {0}, Changeset Id: [{1}], Label Id: [{2}]", moduleId, changesetId, labelId), MessageLevel.Error);
                    throw;
                }
                finally
                {
                    // Readers are closed before their command is disposed.
                    foreach (SQLiteDataReader parameterReader in readerList)
                    {
                        CloseReader(parameterReader);
                    }

                    if (selectCommand != null)
                    {
                        selectCommand.Dispose();
                        selectCommand = null;
                    }
                }
            }

            // Reached after a successful read as well, so it only throws when the connection
            // lookup produced no connection.
            if (connection == null)
            {
                throw new InvalidOperationException(string.Format("Parameter list cannot be retrieved because the application has not opened connection to the database." +
                    "moduleId: {0} changesetId: {1} labelId: {2}", moduleId, changesetId, labelId));
            }

            return parametersByTagId;
        }

        /// <summary>
        /// Explicit-changeset overload; isGlobal is always false here.
        /// </summary>
        public Dictionary<int, Dictionary<string, Parameter>> GetAllParameterList(string moduleId, Dictionary<int, Tag> tagList, long changesetId, Guid labelId = new Guid())
        {
            return GetAllParameterList(moduleId, tagList, changesetId, labelId, false);
        }

        /// <summary>
        /// Builds the object in memory only; nothing is written until Save is called. The key uses
        /// the same helper as the read path, so new and loaded parameters share one key format.
        /// </summary>
        public Parameter Create(string moduleId, int tagId, string name, int index, string subId, ParameterType type, string baseClassValue, Tag parentTag)
        {
            // Create a new parameter id
            int nextParameterId = idGenerator.GetNextID(moduleId, QueryConstants.CombinedParametersGenerator);

            // Create a key for accessing using the parameter
            string key = DataManipulationHelper.CreateParameterKey(name, index, subId);
            // Both states are Added, so a later Save takes the insert branch.
            return new Parameter(nextParameterId, tagId, name, index, subId, key, type, baseClassValue, parentTag)
            {
                State = DataState.Added,
                PreviousState = DataState.Added
            };
        }

        /// <summary>
        /// Idempotent per table: a table is altered only when its column list lacks
        /// IsEditableEnabled, so repeated calls do nothing once both tables have it.
        /// </summary>
        public void AddIsEditableEnabledColumn(string moduleId)
        {
            if (string.IsNullOrEmpty(moduleId))
            {
                throw new ArgumentException("moduleId cannot be empty.", "moduleId");
            }

            IList<string> tableNameList = new List<string>
            {
                QueryConstants.Parameter,
                QueryConstants.ReferenceParameter
            };

            SQLiteCommand updateCommand = null;
            SQLiteConnection connection;

            if (dbConnectionAccessor.TryGetDbConnection(moduleId, out connection))
            {
                try
                {
                    // Creates the reference-parameter table first, so the column check below has a
                    // table to inspect.
                    parameterHelper.CreateReferenceParameterTable(connection);

                    foreach (string tableName in tableNameList)
                    {
                        if (!IsEditableEnabledColumnExistInParameterTable(connection, tableName))
                        {

                            // The column add and the copy run in one command; if the copy fails
                            // after the add, the column stays and the next call skips this table.
                            // The command made for an earlier table is disposed first.
                            updateCommand?.Dispose();
                            // The table name fills both placeholders of the query.
                            updateCommand = new SQLiteCommand(string.Format(DbQuery.AddIsEditableEnabledColumn, tableName, tableName), connection);
                            updateCommand.ExecuteNonQuery();
                        }
                    }
                }
                catch (SQLiteException)
                {
                    LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, "An error has occurred in adding new column and copying values. ModuleId: {0}", moduleId), MessageLevel.Error);
                    throw;
                }
                finally
                {
                    if (updateCommand != null)
                    {
                        updateCommand.Dispose();
                        updateCommand = null;
                    }
                }
            }
            else
            {
                // Unlike the read path, a missing connection is reported before any work is done.
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "The db connection for moduleId: {0} has not been opened yet.", moduleId));
            }
        }

        /// <summary>
        /// Writes one parameter according to its State. Nothing here resets State afterwards, so
        /// the caller must bring it back in sync before saving again.
        /// </summary>
        public void Save(string moduleId, Parameter parameter)
        {
            if (string.IsNullOrEmpty(moduleId))
            {
                throw new ArgumentException("Cannot save a parameter with an empty/null moduleId", "moduleId");
            }

            if (parameter == null)
            {
                throw new ArgumentNullException("parameter", "Parameter object is null.");
            }

            SQLiteCommand command = null;
            SQLiteConnection connection;

            if (dbConnectionAccessor.TryGetDbConnection(moduleId, out connection))
            {
                try
                {
                    // Any state other than Added, Removed or Modified, such as InSync, matches no
                    // case and returns without touching the database.
                    switch (parameter.State)
                    {
                        case DataState.Added:
                            command = parameterHelper.GetCommandForAddParameter(connection, parameter);
                            // Binds every stored field, because an insert needs the full row.
                            AddParameter(command, parameter);
                            break;

                        case DataState.Removed:
                            command = parameterHelper.GetCommandForDeleteParameter(connection, parameter);
                            // Only the id is needed to remove the row.
                            DeleteParameter(command, parameter.Id);
                            break;

                        case DataState.Modified:
                            command = parameterHelper.GetCommandForUpdateParameter(connection, parameter);
                            // Rewrites only the fields this accessor treats as editable; name,
                            // tag, index, sub id and type stay as first inserted.
                            UpdateParameter(command, parameter);
                            break;
                    }
                }
                catch (SQLiteException)
                {
                    LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, "An error has occurred in saving the parameter to the database. ModuleId: {0}, TagId: {1} ParameterId: {2} Parameter Key: {3}", moduleId, parameter.TagId, parameter.Id, parameter.Key), MessageLevel.Error);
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
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "The db connection for moduleId: {0} has not been opened yet.  The parameter with an id of {1} cannot be saved.", moduleId, parameter.Id));
            }
        }

        /// <summary>
        /// Iterate through the data reader to get the parameter list
        /// </summary>
        /// <param name="reader"> Data reader or cursor </param>
        /// <param name="tagList"> Reference of tagList which is read from database </param>
        /// <returns> Parameter list </returns>
        private IList<Parameter> IterateReader(SQLiteDataReader reader, Dictionary<int, Tag> tagList, bool isReadFromNewColumn)
        {
            // Reads the reader to its end, so it yields rows only once.
            IList<Parameter> parameterList = new List<Parameter>();
            while (reader.Read())
            {
                Parameter parameter = ReadParametersFromDb(reader, tagList, isReadFromNewColumn);
                parameterList.Add(parameter);
            }

            return parameterList;
        }

        /// <summary>
        /// Tolerates null so the finally block can pass every list entry without checking it first.
        /// </summary>
        private void CloseReader(SQLiteDataReader reader)
        {
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
        }

        /// <summary>
        /// Lists the table's columns through the GetParameterColumns query and looks for
        /// IsEditableEnabled in their Name field. A null connection returns false.
        /// </summary>
        private bool IsEditableEnabledColumnExistInParameterTable(SQLiteConnection sqliteConnection, string tableName)
        {
            bool hasIsEditableEnabledAdded = false;
            if (sqliteConnection != null)
            {
                SQLiteCommand sqliteCommand = null;
                SQLiteDataReader sqliteReader = null;

                try
                {
                    sqliteCommand = new SQLiteCommand(string.Format(CultureInfo.InvariantCulture, DbQuery.GetParameterColumns, tableName), sqliteConnection);
                    sqliteReader = sqliteCommand.ExecuteReader();
                    var nameIndex = sqliteReader.GetOrdinal(QueryConstants.Name);
                    while (sqliteReader.Read())
                    {
                        // string.Equals compares ordinally and is case-sensitive here, while
                        // HasColumn ignores case.
                        if (sqliteReader.GetString(nameIndex).Equals(QueryConstants.IsEditableEnabled))
                        {
                            hasIsEditableEnabledAdded = true;
                            break;
                        }
                    }
                }
                finally
                {
                    if (sqliteReader != null)
                    {
                        sqliteReader.Close();
                        sqliteReader.Dispose();
                    }

                    if (sqliteCommand != null)
                    {
                        sqliteCommand.Dispose();
                        sqliteCommand = null;
                    }
                }
            }

            return hasIsEditableEnabledAdded;
        }

        /// <summary>
        /// Checks the columns of the current result set, not of the table, and ignores case. It
        /// returns false when the set has no fields.
        /// </summary>
        private bool HasColumn(IDataRecord dr, string columnName)
        {
            for (int i = 0; i < dr.FieldCount; i++)
            {
                if (dr.GetName(i).Equals(columnName, StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }
            return false;
        }

        private void AddParameter(SQLiteCommand command, Parameter parameter)
        {
            command.Parameters.Add(QueryConstants.AtId, DbType.Int32).Value = parameter.Id;
            command.Parameters.Add(QueryConstants.AtTagId, DbType.Int32).Value = parameter.TagId;
            command.Parameters.Add(QueryConstants.AtName, DbType.String).Value = parameter.Name;
            command.Parameters.Add(QueryConstants.AtDataIndex, DbType.Int32).Value = parameter.DataIndex;
            command.Parameters.Add(QueryConstants.AtSubId, DbType.String).Value = parameter.SubId;
            command.Parameters.Add(QueryConstants.AtBaseClassValue, DbType.String).Value = parameter.BaseClassValue;
            command.Parameters.Add(QueryConstants.AtValue, DbType.String).Value = parameter.Value;
            command.Parameters.Add(QueryConstants.AtIsEditable, DbType.Boolean).Value = parameter.IsEditable;
            // The ParameterType enum is bound as its underlying integer, matching how
            // ReadParametersFromDb casts the stored value back.
            command.Parameters.Add(QueryConstants.AtType, DbType.Int32).Value = parameter.Type;
            command.Parameters.Add(QueryConstants.AtIsRuleEnabled, DbType.Boolean).Value = parameter.IsRuleEnabled;
            command.Parameters.Add(QueryConstants.AtConnectedTagId, DbType.Int32).Value = parameter.ConnectedTagId;
            command.Parameters.Add(QueryConstants.AtDisplayNo, DbType.Int32).Value = parameter.DisplayNo;

            // The insert uses Parameter.Id as the row id, so the id from Create must be unique in
            // the module.
            command.ExecuteNonQuery();
        }

        private void DeleteParameter(SQLiteCommand command, int parameterId)
        {
            if (command != null)
            {
                command.Parameters.Add(QueryConstants.AtId, DbType.Int32).Value = parameterId;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The null check lets a missing command turn the update into a no-op.
        /// </summary>
        private void UpdateParameter(SQLiteCommand command, Parameter parameter)
        {
            if (command != null)
            {
                command.Parameters.Add(QueryConstants.AtId, DbType.Int32).Value = parameter.Id;
                command.Parameters.Add(QueryConstants.AtValue, DbType.String).Value = parameter.Value;
                command.Parameters.Add(QueryConstants.AtIsEditable, DbType.Boolean).Value = parameter.IsEditable;
                command.Parameters.Add(QueryConstants.AtBaseClassValue, DbType.String).Value = parameter.BaseClassValue;
                command.Parameters.Add(QueryConstants.AtIsRuleEnabled, DbType.Boolean).Value = parameter.IsRuleEnabled;
                command.Parameters.Add(QueryConstants.AtDisplayNo, DbType.Int32).Value = parameter.DisplayNo;
                command.Parameters.Add(QueryConstants.AtConnectedTagId, DbType.Int32).Value = parameter.ConnectedTagId;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns true only when isGlobal is set and the reader's result set has the
        /// IsEditableEnabled column. Example: isGlobal false gives false even when the column
        /// exists; isGlobal true on a table without the column also gives false.
        /// </summary>
        private bool CheckIfReadFromColumn(bool isGlobal, SQLiteDataReader reader)
        {
            bool isReadFromNewColumn = false;

            if (isGlobal)
            {
                if (HasColumn(reader, QueryConstants.IsEditableEnabled))
                {
                    isReadFromNewColumn = true;
                }
                else
                {
                    isReadFromNewColumn = false;
                }
            }

            return isReadFromNewColumn;
        }

        /// <summary>
        /// When the column is not read, IsEditableEnabled copies IsEditable. This relies on
        /// IsEditable being assigned before this call.
        /// </summary>
        private bool ReadIsEditableEnabled(bool isReadFromNewColumn, Parameter parameter, SQLiteDataReader reader)
        {
            if (isReadFromNewColumn)
            {
                // A null value from the reader counts as enabled.
                return (reader[QueryConstants.IsEditableEnabled] == null) || Convert.ToBoolean(reader[QueryConstants.IsEditableEnabled]);
            }
            
            return parameter.IsEditable;
        }
        
        private Parameter ReadParametersFromDb(SQLiteDataReader reader, Dictionary<int, Tag> tagList, bool isReadFromNewColumn)
        {
            Parameter parameter = null;
            // Starts at -1 so the error log shows -1 for whichever id could not be converted.
            int id = -1;
            int tagId = -1;

            try
            {
                id = Convert.ToInt32(reader[QueryConstants.Id]);
                tagId = Convert.ToInt32(reader[QueryConstants.TagId]);
                string name = Convert.ToString(reader[QueryConstants.Name]);
                int dataIndex = Convert.ToInt32(reader[QueryConstants.DataIndex]);
                // A null sub id becomes an empty string before the key is built, so it yields the
                // same key as an empty sub id.
                string subId = reader[QueryConstants.SubId] != null ? Convert.ToString(reader[QueryConstants.SubId]) : string.Empty;
                string key = DataManipulationHelper.CreateParameterKey(name, dataIndex, subId);
                // The integer is cast without a range check, so a value outside ParameterType is
                // kept as it stands.
                ParameterType type = (ParameterType)Convert.ToInt32(reader[QueryConstants.Type]);
                string baseClassValue = reader[QueryConstants.BaseClassValue] != null ? Convert.ToString(reader[QueryConstants.BaseClassValue]) : string.Empty;
                Tag tag = null;
                if (tagList != null)
                {
                    // A tag id missing from the map leaves the parent tag null instead of failing.
                    tagList.TryGetValue(tagId, out tag);
                }

                parameter = new Parameter(id, tagId, name, dataIndex, subId, key, type, baseClassValue, tag);

                parameter.Value = reader[QueryConstants.Value] != null ? Convert.ToString(reader[QueryConstants.Value]) : string.Empty;
                parameter.IsEditable = Convert.ToBoolean(reader[QueryConstants.IsEditable]);
                // Must follow the IsEditable assignment above, because ReadIsEditableEnabled may
                // return parameter.IsEditable.
                parameter.IsEditableEnabled = ReadIsEditableEnabled(isReadFromNewColumn, parameter, reader);
                // Snapshot of the value as loaded, kept separate from IsEditable, which can change
                // later.
                parameter.LastSavedIsEditable = parameter.IsEditable;
                parameter.ConnectedTagId = Convert.ToInt32(reader[QueryConstants.ConnectedTagId]);
                parameter.IsRuleEnabled = Convert.ToBoolean(reader[QueryConstants.IsRuleEnabled]);
                parameter.DisplayNo = Convert.ToInt32(reader[QueryConstants.DisplayNo]);
                // -1 means no connected tag. The lookup runs only when the map has entries, and an
                // id not in the map leaves ConnectedTag null.
                if (parameter.ConnectedTagId != -1 && tagList != null && tagList.Count != 0)
                {
                    Tag connectedTag;
                    tagList.TryGetValue(parameter.ConnectedTagId, out connectedTag);
                    parameter.ConnectedTag = connectedTag;
                }
                // InSync means a Save right after loading writes nothing.
                parameter.State = DataState.InSync;
                parameter.MergeState = SynchronizationState.None;
                parameter.PreviousState = DataState.InSync;
            }
            catch (InvalidCastException)
            {
                LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, "An error has occurred in casting the parameter retrieved from the database. Parameter Id: [{0}], TagId: [{1}]", id, tagId), MessageLevel.Error);
                throw;
            }
            catch (FormatException)
            {
                LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, "An error has occurred in casting the parameter retrieved from the database. Parameter Id: [{0}], TagId: [{1}]", id, tagId), MessageLevel.Error);
                throw;
            }
            catch (OverflowException)
            {
                LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, "An error has occurred in casting the parameter retrieved from the database. Parameter Id: [{0}], TagId: [{1}]", id, tagId), MessageLevel.Error);
                throw;
            }

            return parameter;
        }
    }
}
