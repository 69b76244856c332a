/*
 * Tests ParameterAccessor on a module that holds one plain tag and one reference tag. Create gives
 * each parameter a sequential Id and a Key built from name, number and, when not empty, sub ID.
 * Save writes, updates or deletes according to the parameter's DataState, splitting rows between
 * the Parameter and ReferenceParameter tables. GetAllParameterList rebuilds a map keyed by tag Id
 * and then by Key, pointing ParentTag and ConnectedTag at the very tag objects passed in. The last
 * test covers the IsEditableEnabled column added to existing tables.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Common;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums;
using Xunit;

namespace DataModel.Tests
{
    public class ParameterAccessorTests
    {
        private const string Module = ModuleDatabase.ModuleId;

        /// <summary>
        /// Counts rows through the module's working-copy connection. The table name is placed
        /// straight into the SQL, and the tests pass only fixed names.
        /// </summary>
        private static long Count(ModuleDatabase db, string table)
        {
            SQLiteConnection connection;
            db.Connections.TryGetDbConnection(Module, out connection);
            using (var command = new SQLiteCommand("SELECT COUNT(*) FROM " + table, connection))
            {
                return (long)command.ExecuteScalar();
            }
        }

        [Fact]
        public void SaveRoutesByParentTagAndWritesByState()
        {
            using (var db = new ModuleDatabase())
            {
                (Tag plain, Tag reference) = db.OpenWithSavedTags();

                Parameter first = db.Parameters.Create(Module, plain.Id, "SV", 4, string.Empty, (ParameterType)2, "0", plain);
                Assert.Equal(DataState.Added, first.State);
                Assert.Equal("SV_4", first.Key);
                // Changing the value of a parameter not yet saved leaves it Added.
                first.Value = "12.5";
                Assert.Equal(DataState.Added, first.State);
                Parameter referenced = db.Parameters.Create(Module, reference.Id, "PV", 4, "A", (ParameterType)2, "0", reference);
                Parameter tagName = db.Parameters.Create(Module, reference.Id, "ETAG", 4, string.Empty, (ParameterType)2, string.Empty, reference);
                // Ids run 1, 2, 3 in creation order for this module.
                Assert.Equal(new[] { 1, 2, 3 }, new[] { first.Id, referenced.Id, tagName.Id });
                db.Parameters.Save(Module, first);
                db.Parameters.Save(Module, referenced);
                db.Parameters.Save(Module, tagName);
                // Of the three rows, two are in Parameter and one is in ReferenceParameter. The
                // two parameters of the reference tag therefore go to different tables.
                Assert.Equal(2, Count(db, "Parameter"));
                Assert.Equal(1, Count(db, "ReferenceParameter"));

                Dictionary<int, Dictionary<string, Parameter>> loaded = db.Parameters.GetAllParameterList(Module, db.Tags.GetTagList(Module, db.ModulePath));
                Parameter edited = loaded[reference.Id]["PV_4_A"];
                // A loaded parameter starts InSync and needs no target-file sync. An edit makes it
                // Modified with PreviousState InSync, and then a sync is needed.
                Assert.Equal(DataState.InSync, edited.State);
                Assert.False(StateHelper.IsTargetSystemFileSyncingNeeded(edited));
                edited.Value = "7";
                Assert.Equal(DataState.Modified, edited.State);
                Assert.Equal(DataState.InSync, edited.PreviousState);
                Assert.True(StateHelper.IsTargetSystemFileSyncingNeeded(edited));
                db.Parameters.Save(Module, edited);
                Parameter removed = loaded[plain.Id]["SV_4"];
                // Saving with state Removed deletes the row. The plain tag then has no parameters
                // and is absent from the reloaded map.
                removed.State = DataState.Removed;
                db.Parameters.Save(Module, removed);

                loaded = db.Parameters.GetAllParameterList(Module, db.Tags.GetTagList(Module, db.ModulePath));
                Assert.Equal("7", loaded[reference.Id]["PV_4_A"].Value);
                Assert.False(loaded.ContainsKey(plain.Id));
            }
        }

        [Fact]
        public void GetAllParameterListKeysBothTablesAndResolvesTags()
        {
            using (var db = new ModuleDatabase())
            {
                (Tag plain, Tag reference) = db.OpenWithSavedTags();
                Parameter connector = db.Parameters.Create(Module, plain.Id, "CNCT", 1, "IN", (ParameterType)3, string.Empty, plain);
                // The connected tag, editability and display number are set after Create, so the
                // checks below show they survive a save and a reload.
                connector.ConnectedTagId = reference.Id;
                connector.IsEditable = false;
                connector.DisplayNo = 5;
                db.Parameters.Save(Module, connector);
                db.Parameters.Save(Module, db.Parameters.Create(Module, reference.Id, "PV", 4, string.Empty, (ParameterType)3, "1", reference));

                Dictionary<int, Tag> tags = db.Tags.GetTagList(Module, db.ModulePath);
                Dictionary<int, Dictionary<string, Parameter>> loaded = db.Parameters.GetAllParameterList(Module, tags);
                Parameter read = loaded[plain.Id]["CNCT_1_IN"];
                Assert.Equal(connector.Id, read.Id);
                Assert.Equal((ParameterType)3, read.Type);
                Assert.Equal("IN", read.SubId);
                Assert.False(read.IsEditable);
                // The stored IsEditable of false reads back, and IsEditableEnabled is also false
                // for this parameter.
                Assert.False(read.IsEditableEnabled);
                Assert.Equal(5, read.DisplayNo);
                // The test uses Assert.Same, so ParentTag and ConnectedTag are the instances from
                // the tags map, not copies.
                Assert.Same(tags[plain.Id], read.ParentTag);
                Assert.Same(tags[reference.Id], read.ConnectedTag);
                Assert.Equal(DataState.InSync, read.State);
                Assert.Equal("1", loaded[reference.Id]["PV_4"].BaseClassValue);
                // A parameter with no connected tag reads back with ConnectedTag null. The "1"
                // given to Create comes back as BaseClassValue.
                Assert.Null(loaded[reference.Id]["PV_4"].ConnectedTag);
            }
        }

        [Fact]
        public void IsEditableEnabledColumnIsAddedOnceAndReadWhenGlobal()
        {
            using (var db = new ModuleDatabase())
            {
                db.Tags.Initialize(Module, db.ModulePath);
                Tag plain = db.Tags.Create(Module);
                db.Tags.Save(Module, plain);
                Parameter locked = db.Parameters.Create(Module, plain.Id, "SV", 4, string.Empty, (ParameterType)1, "0", plain);
                locked.IsEditable = false;
                db.Parameters.Save(Module, locked);

                db.Parameters.AddIsEditableEnabledColumn(Module);
                SQLiteConnection connection;
                db.Connections.TryGetDbConnection(Module, out connection);
                using (var command = new SQLiteCommand("UPDATE Parameter SET IsEditable = 1", connection))
                {
                    command.ExecuteNonQuery();
                }

                db.Parameters.AddIsEditableEnabledColumn(Module);

                Dictionary<int, Tag> tags = db.Tags.GetTagList(Module, db.ModulePath);
                Parameter global = db.Parameters.GetAllParameterList(Module, tags, isGlobal: true)[plain.Id]["SV_4"];
                Assert.True(global.IsEditable);
                Assert.False(global.IsEditableEnabled);
                Assert.True(db.Parameters.GetAllParameterList(Module, tags)[plain.Id]["SV_4"].IsEditableEnabled);
                using (var command = new SQLiteCommand("SELECT COUNT(*) FROM pragma_table_info('ReferenceParameter') WHERE name = 'IsEditableEnabled'", connection))
                {
                    Assert.Equal(1L, command.ExecuteScalar());
                }
            }
        }
    }
}
