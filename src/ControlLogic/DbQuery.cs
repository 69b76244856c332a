namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic
{
    /// <summary>
    /// Class to hold the SQL query as string values.
    /// </summary>
    public class DbQuery
    {
        #region Constructor
        /// <summary>
        ///   Default Constructor
        /// </summary>
        public DbQuery()
        {
        }
        #endregion

        #region Sqlite Queries
        #region SQLIteDBManager
        /// <summary>
        /// Query for table id sequence.
        /// </summary>
        public const string TableIdSequence = "SELECT name, seq FROM SQLITE_SEQUENCE";

        /// <summary>
        /// Query for vacuuming the sqlite db.
        /// </summary>
        public const string VacuumDB = "VACUUM";

        public const string CheckIfTableExisted = "SELECT name from sqlite_master WHERE type='table' AND name = @TableName";
        #endregion
        #region Tag
        /// <summary>
        /// Query for adding Tag.
        /// </summary>
        public const string AddTag = "INSERT INTO Tag (Id, IsMasterTag, ScanOrder, SystemTagId, ChxTagType, IsNameEditable)\r\n                                            VALUES (@Id, @IsMasterTag, @ScanOrder, @SystemTagId, @ChxTagType, @IsNameEditable)";

        /// <summary>
        /// Query for deleting Tag.
        /// </summary>
        public const string DeleteTag = "DELETE FROM Tag\r\n                                            WHERE Id = @Id";

        /// <summary>
        /// Query for updating Tag
        /// </summary>
        public const string UpdateTag = "UPDATE Tag\r\n                                                SET ScanOrder = @ScanOrder,\r\n                                                    IsNameEditable = @IsNameEditable,\r\n                                                    IsMasterTag = @IsMasterTag\r\n                                                WHERE Id = @Id";

        /// <summary>
        /// Query for getting Tags.
        /// </summary>
        public const string GetTags = @"SELECT * FROM Tag";

        /// <summary>
        /// Query for getting Tag.
        /// </summary>
        public const string GetTag = @"SELECT * FROM Tag WHERE Id= @Id";

        /// <summary>
        /// Query for getting parameter columns.
        /// </summary>
        public const string GetParameterColumns = @"PRAGMA table_info({0})";

        /// <summary>
        /// Adds a new column 'IsEditableEnabled' to the selected reference parameter table.
        /// </summary>
        public const string AddIsEditableEnabledColumn = "alter table {0} ADD COLUMN IsEditableEnabled BOOLEAN DEFAULT 1; \r\n                                                          UPDATE {1} set IsEditableEnabled = IsEditable";
        #endregion
        #region ReferenceParameter
        /// <summary>
        /// Query for adding parameter.
        /// </summary>
        public const string AddParameter = "INSERT INTO {0}(Id, TagId, Name, DataIndex, SubId, BaseClassValue, Value, IsEditable, Type, IsRuleEnabled, ConnectedTagId, DisplayNo)\r\n                                                VALUES(@Id, @TagId, @Name, @DataIndex, @SubId, @BaseClassValue, @Value, @IsEditable, @Type, @IsRuleEnabled, @ConnectedTagId, @DisplayNo)";

        /// <summary>
        /// Query for deleting parameter.
        /// </summary>
        public const string DeleteParameter = "DELETE FROM {0} \r\n                                                    WHERE Id = @Id";

        /// <summary>
        /// Query for updating parameter.
        /// </summary>
        public const string UpdateParameter = "UPDATE {0}\r\n                                                    SET Value = @Value, \r\n                                                        IsEditable = @IsEditable,\r\n                                                        IsRuleEnabled = @IsRuleEnabled,\r\n                                                        BaseClassValue = @BaseClassValue, \r\n                                                        DisplayNo = @DisplayNo,\r\n                                                        ConnectedTagId = @ConnectedTagId                                                    \r\n                                                    WHERE Id = @Id";

        /// <summary>
        /// Query for getting parameters.
        /// </summary>
        public const string GetParameters = "SELECT *\r\n                                              FROM {0}\r\n                                              ORDER BY TagId";

        /// <summary>
        /// Defines Reference Parameter Table
        /// </summary>
        internal const string AddReferenceParameterTable = "CREATE TABLE [ReferenceParameter] (\r\n                [Id] INTEGER  PRIMARY KEY AUTOINCREMENT NULL,\r\n                [TagId] INTEGER  NOT NULL REFERENCES Tag(Id) ON DELETE CASCADE,\r\n                [Name] NVARCHAR(50)  NULL,\r\n                [DataIndex] INTEGER  NULL,\r\n                [SubId] NVARCHAR(50)  NULL,\r\n                [BaseClassValue] NVARCHAR(1000)  NULL,\r\n                [Value] NVARCHAR(1000) NULL,\r\n                [IsEditable] BOOLEAN  NULL,\r\n                [Type] INTEGER  NULL,\r\n                [IsRuleEnabled] BOOLEAN NULL,\r\n                [ConnectedTagId] INTEGER  NULL,\r\n                [DisplayNo] INTEGER  NULL\r\n            )";
        #endregion
        #region History
        /// <summary>
        /// Query for adding history.
        /// </summary>
        public const string AddHistory = "INSERT INTO History \r\n                                            VALUES (@Id, @ModuleType, STRFTIME('%s','now'))";

        /// <summary>
        /// Query for adding history.
        /// </summary>
        public const string AddHistoryAllValues = "INSERT INTO History \r\n                                                    VALUES (@Id, @ModuleType, @LastSaved)";

        /// <summary>
        /// Query for updating History.
        /// </summary>
        public const string UpdateHistoryWithOtherTimeStamp = "UPDATE History \r\n                                                                SET LastSaved = @LastSaved\r\n                                                              WHERE Id = @Id";

        /// <summary>
        /// Query for updating History.
        /// </summary>
        public const string UpdateHistoryWithCurrentTimeStamp = "UPDATE History \r\n                                                                    SET LastSaved = STRFTIME('%s','now')\r\n                                                                  WHERE Id = @Id";

        /// <summary>
        /// Query for getting stored module types.
        /// </summary>
        public const string GetStoredModuleTypes = "SELECT Id, ModuleType \r\n                                                FROM History";

        /// <summary>
        /// Query for getting timestamp.
        /// </summary>
        public const string GetTimestamp = "SELECT LastSaved\r\n                                                FROM History\r\n                                                WHERE Id = @Id";
        #endregion
        #region IdSequence
        /// <summary>
        /// Query for adding new sequence.
        /// </summary>
        public const string AddNewSequence = "INSERT INTO IdSequence\r\n                                                VALUES (@Id, @SequenceCategory, @LastSequenceId)";

        /// <summary>
        /// Query for updating last sequence Id.
        /// </summary>
        public const string UpdateLastSequenceId = "UPDATE IdSequence\r\n                                                        SET LastSequenceId = @LastSequenceId\r\n                                                        WHERE Id = @Id";

        /// <summary>
        /// Query for getting sequence categories.
        /// </summary>
        public const string GetStoredSequenceCategories = "SELECT Id, SequenceCategory\r\n                                                                FROM IdSequence";

        /// <summary>
        /// Query for getting the last sequence Id.
        /// </summary>
        public const string GetLastSequenceId = "SELECT LastSequenceId\r\n                                                    FROM IdSequence\r\n                                                    WHERE Id = @Id";
        #endregion
        #region Db version up
        /// <summary>
        /// Query for adding ModuleRevision.
        /// </summary>
        public const string AddClassModuleRevisoin = "INSERT INTO ModuleRevisionSetting \r\n                                                    VALUES (@ControlLogicVersion, @IsLogicModified)";

        /// <summary>
        /// Query for getting ModuleRevision.
        /// </summary>
        public const string GetClassModuleRevision = "SELECT ControlLogicVersion, IsLogicModified \r\n                                                        FROM ModuleRevisionSetting LIMIT 1";

        /// <summary>
        /// Query for updating ModuleRevision.
        /// </summary>
        public const string UpdateClassModuleRevision = "UPDATE ModuleRevisionSetting \r\n                                                            SET ControlLogicVersion = @ControlLogicVersion,\r\n                                                                IsLogicModified = @IsLogicModified\r\n                                                            WHERE rowid in (SELECT rowid FROM ModuleRevisionSetting LIMIT 1)";

        /// <summary>
        /// Query for creating the ModuleRevisionSetting table.
        /// </summary>
        public const string CreateModuleRevisionSettingTable = "CREATE TABLE [ModuleRevisionSetting] (\r\n                                                                    [ControlLogicVersion] INTEGER NOT NULL DEFAULT 1,\r\n                                                                    [IsLogicModified]  BOOLEAN DEFAULT 0\r\n                                                                    )";
        #endregion
        #region Module Rule IO State
        /// <summary>
        /// Query for selecting ModuleRuleIOUpdateState.
        /// </summary>
        public const string SelectModuleRuleIOUpdateStates = @"SELECT * FROM ModuleRuleIOUpdateStates";

        /// <summary>
        /// Query for inserting ModuleRuleIOUpdateState.
        /// </summary>
        public const string InsertModuleRuleIOUpdateState = @"INSERT INTO ModuleRuleIOUpdateStates (IOTagName, SignalModificationToken) VALUES {0}";

        /// <summary>
        /// Query for deleting ModuleRuleIOUpdateState.
        /// </summary>
        public const string DeleteModuleRuleIOUpdateState = @"DELETE FROM ModuleRuleIOUpdateStates WHERE IOTagName IN ({0})";

        /// <summary>
        /// Query for updating ModuleRuleIOUpdateState.
        /// </summary>
        public const string UpdateModuleRuleIOUpdateState = @"UPDATE ModuleRuleIOUpdateStates SET SignalModificationToken = (CASE IOTagName {0} ELSE SignalModificationToken END)";

        /// <summary>
        /// Query to create ModuleRuleIOUpdateStatesTable
        /// </summary>
        public const string CreateModuleRuleIOUpdateStatesTable = "CREATE TABLE [ModuleRuleIOUpdateStates] ([IOTagName] text PRIMARY KEY NOT NULL,[SignalModificationToken] text)";
        #endregion
        #endregion

    }
}
