-- Schema of a new module database, ControlLogic.db.
-- ReferenceParameter, ModuleRevisionSetting and ModuleRuleIOUpdateStates are created by the
-- library itself when first needed.
CREATE TABLE [Tag] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [IsMasterTag] BOOLEAN NULL,
    [ScanOrder] INTEGER NULL,
    [SystemTagId] NVARCHAR(50) NULL,
    [ChxTagType] INTEGER NULL,
    [IsNameEditable] BOOLEAN NULL
);

CREATE TABLE [Parameter] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [TagId] INTEGER NOT NULL,
    [Name] NVARCHAR(50) NULL,
    [DataIndex] INTEGER NULL,
    [SubId] NVARCHAR(50) NULL,
    [BaseClassValue] NVARCHAR(1000) NULL,
    [Value] NVARCHAR(1000) NULL,
    [IsEditable] BOOLEAN NULL,
    [Type] INTEGER NULL,
    [IsRuleEnabled] BOOLEAN NULL,
    [ConnectedTagId] INTEGER NULL,
    [DisplayNo] INTEGER NULL
);

CREATE TABLE [IdSequence] (
    [Id] INTEGER PRIMARY KEY NOT NULL,
    [SequenceCategory] INTEGER NOT NULL,
    [LastSequenceId] NVARCHAR(50) NULL
);

CREATE TABLE [History] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [ModuleType] INTEGER NOT NULL,
    [LastSaved] INTEGER NULL
);
