/*
 * Tests the SQLite connections that TagAccessor opens through DbConnectionAccessor for one module.
 * A working-copy connection stays registered until every Initialize has a matching Uninitialize. A
 * changeset connection, keyed by a number, rejects writes. Initialize checks its arguments, and a
 * transaction writes rows only when it is ended with true.
 */
using System;
using System.Data.SQLite;
using System.IO;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic;
using Xunit;

namespace DataModel.Tests
{
    public class DbConnectionTests
    {
        [Fact]
        public void WorkingCopyIsReferenceCountedAndChangesetIsReadOnly()
        {
            using (var db = new ModuleDatabase())
            {
                Assert.True(db.Tags.Initialize(ModuleDatabase.ModuleId, db.ModulePath));
                Assert.True(db.Tags.Initialize(ModuleDatabase.ModuleId, db.ModulePath));
                db.Tags.Uninitialize(ModuleDatabase.ModuleId);
                SQLiteConnection connection;
                Assert.True(db.Connections.TryGetDbConnection(ModuleDatabase.ModuleId, out connection));
                db.Tags.Save(ModuleDatabase.ModuleId, db.Tags.Create(ModuleDatabase.ModuleId));

                Assert.True(db.Tags.Initialize(ModuleDatabase.ModuleId, db.ModulePath, 7L));
                Assert.Single(db.Tags.GetTagList(ModuleDatabase.ModuleId, db.ModulePath, 7L));
                SQLiteConnection changeset;
                Assert.True(db.Connections.TryGetDbConnection(ModuleDatabase.ModuleId, 7L, out changeset));
                using (var command = new SQLiteCommand("DELETE FROM Tag", changeset))
                {
                    // A delete through the changeset connection fails, so that connection is
                    // read-only.
                    Assert.ThrowsAny<SQLiteException>(() => command.ExecuteNonQuery());
                }

                // Releasing changeset 7 removes only that connection; the working copy stays until
                // its own count reaches zero.
                db.Tags.Uninitialize(ModuleDatabase.ModuleId, 7L);
                Assert.False(db.Connections.TryGetDbConnection(ModuleDatabase.ModuleId, 7L, out changeset));
                db.Tags.Uninitialize(ModuleDatabase.ModuleId);
                Assert.False(db.Connections.TryGetDbConnection(ModuleDatabase.ModuleId, out connection));
            }
        }

        [Fact]
        public void ConnectRejectsMissingFileAndEmptyModuleId()
        {
            using (var db = new ModuleDatabase())
            {
                // A path with no database file throws FileNotFoundException, and an empty module
                // ID throws ArgumentException.
                Assert.Throws<FileNotFoundException>(() => db.Tags.Initialize(ModuleDatabase.ModuleId, Path.Combine(db.ModulePath, "missing")));
                Assert.Throws<ArgumentException>(() => db.Tags.Initialize(string.Empty, db.ModulePath));
            }
        }

        [Fact]
        public void RolledBackTransactionLeavesNothingAndCommittedKeepsItsRow()
        {
            using (var db = new ModuleDatabase())
            {
                db.Tags.Initialize(ModuleDatabase.ModuleId, db.ModulePath);
                db.Tags.StartTransaction(ModuleDatabase.ModuleId);
                db.Tags.Save(ModuleDatabase.ModuleId, db.Tags.Create(ModuleDatabase.ModuleId));
                // Ending with false rolls the save back, so the tag list is empty. The commit
                // below keeps its row through Vacuum.
                db.Tags.EndTransaction(ModuleDatabase.ModuleId, false);
                Assert.Empty(db.Tags.GetTagList(ModuleDatabase.ModuleId, db.ModulePath));

                db.Tags.StartTransaction(ModuleDatabase.ModuleId);
                Tag kept = db.Tags.Create(ModuleDatabase.ModuleId);
                db.Tags.Save(ModuleDatabase.ModuleId, kept);
                db.Tags.EndTransaction(ModuleDatabase.ModuleId, true);
                db.Tags.Vacuum(ModuleDatabase.ModuleId);
                Assert.Contains(kept.Id, db.Tags.GetTagList(ModuleDatabase.ModuleId, db.ModulePath).Keys);
            }
        }
    }
}
