/*
 * Creates a throwaway module folder and runs the schema SQL on a new database file. It then makes
 * a write pass and a read pass through TagAccessor and ParameterAccessor, which share one
 * IdGenerator and one DbConnectionAccessor. Each pass sits between Initialize and Uninitialize for
 * the same module id.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Common;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums;

// Makes a module database from the shipped schema, saves a tag with one parameter, reopens the
// database and prints what it reads back.
string modulePath = Path.Combine(Path.GetTempPath(), "DataModelExample", Guid.NewGuid().ToString("N"));
Directory.CreateDirectory(modulePath);
// This connection only creates the tables, and it is disposed before the accessors open the same
// file.
using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(modulePath, "ControlLogic.db")))
{
    connection.Open();
    string schema = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ControlLogic", "ControlLogic.sql"));
    using (var command = new SQLiteCommand(schema, connection))
    {
        command.ExecuteNonQuery();
    }
}

const string moduleId = "PID01";
var idGenerator = new IdGenerator();
var connections = new DbConnectionAccessor(idGenerator);
var tags = new TagAccessor(connections, idGenerator, new IdSequenceAccessor(idGenerator, connections));
var parameters = new ParameterAccessor(idGenerator, connections);

tags.Initialize(moduleId, modulePath);
Tag tag = tags.Create(moduleId);
tag.ScanOrder = 1;
tags.Save(moduleId, tag);
// ParameterType declares no members, so the type is passed as a cast number.
Parameter name = parameters.Create(moduleId, tag.Id, "ETAG", 4, string.Empty, (ParameterType)1, string.Empty, tag);
name.Value = "FIC100";
parameters.Save(moduleId, name);
tags.Uninitialize(moduleId);

tags.Initialize(moduleId, modulePath);
Dictionary<int, Tag> loaded = tags.GetTagList(moduleId, modulePath);
foreach (KeyValuePair<int, Dictionary<string, Parameter>> tagParameters in parameters.GetAllParameterList(moduleId, loaded))
{
    foreach (Parameter parameter in tagParameters.Value.Values)
    {
        // The outer key is a tag id, so it indexes the loaded tags directly.
        Tag owner = loaded[tagParameters.Key];
        Console.WriteLine("Tag {0} (scan order {1}): {2} = {3}", owner.Id, owner.ScanOrder, parameter.Key, parameter.Value);
    }
}

tags.Uninitialize(moduleId);
// Pooled connections can keep the database file open, which would make the delete fail.
SQLiteConnection.ClearAllPools();
Directory.Delete(modulePath, true);
