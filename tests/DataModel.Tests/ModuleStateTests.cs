/*
 * Tests per-module state kept in ControlLogic.db, plus one XML file form. ID sequences resume
 * after the last ID stored for their category. History keeps a timestamp per module type, and 0
 * stores the current time. The module revision row must be created before it can be updated. IO
 * update states are written according to each entry's DataState. The XML test uses the serializer
 * constructor, and a save followed by a read keeps each entry's DataState as it was.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Common;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums;
using Xunit;

namespace DataModel.Tests
{
    public class ModuleStateTests
    {
        private const string Module = ModuleDatabase.ModuleId;

        [Fact]
        public void IdSequenceResumesAfterTheStoredLastId()
        {
            using (var db = new ModuleDatabase())
            {
                db.Tags.Initialize(Module, db.ModulePath);
                // A last ID stored under category None does not touch the reference-block
                // sequence, which starts at "!1".
                db.IdSequences.SaveLastSequenceId(Module, IdSequenceCategory.None, "X7");
                Assert.Equal("!1", db.IdSequences.GetNextId(Module, ChronusTagType.ReferenceBlock));
                Assert.Equal("!2", db.IdSequences.GetNextId(Module, ChronusTagType.ReferenceBlock));
                // After "!41" is stored and the sequence accessor is released, the next ID is
                // "!42". The next call therefore resumes from the stored value, not from the "!2"
                // reached in memory.
                db.IdSequences.SaveLastSequenceId(Module, IdSequenceCategory.SystemTagIdForReferenceTag, "!41");
                db.IdSequences.Uninitialize(Module);
                Assert.Equal("!42", db.IdSequences.GetNextId(Module, ChronusTagType.ReferenceBlock));
                db.IdSequences.SaveLastSequenceId(Module, IdSequenceCategory.SystemTagIdForReferenceTag, "!42");
                db.Tags.Uninitialize(Module, false);

                // Open builds new accessors around a new IdGenerator, as a restarted host would.
                // The sequence still resumes at "!43" from the stored "!42".
                db.Open();
                db.Tags.Initialize(Module, db.ModulePath);
                Assert.Equal("!43", db.IdSequences.GetNextId(Module, ChronusTagType.ReferenceBlock));
                // LinkBlock has no sequence here, so asking for its next ID throws
                // InvalidOperationException.
                Assert.Throws<InvalidOperationException>(() => db.IdSequences.GetNextId(Module, ChronusTagType.LinkBlock));
            }
        }

        [Fact]
        public void HistoryTimestampIsSavedUpdatedAndStampedNow()
        {
            using (var db = new ModuleDatabase())
            {
                db.Tags.Initialize(Module, db.ModulePath);
                SQLiteConnection connection;
                db.Connections.TryGetDbConnection(Module, out connection);
                using (var command = new SQLiteCommand("INSERT INTO History VALUES (40, 1, 100)", connection))
                {
                    command.ExecuteNonQuery();
                }

                var history = new ControlLogicHistoryAccessor(db.IdGenerator, db.Connections);
                Assert.Equal(0, history.GetTimestamp(Module, ModuleType.PID));
                history.SaveTimeStamp(Module, ModuleType.PID, 1700000000);
                Assert.Equal(1700000000, history.GetTimestamp(Module, ModuleType.PID));
                history.SaveTimeStamp(Module, ModuleType.PID, 1800000000);
                Assert.Equal(1800000000, history.GetTimestamp(Module, ModuleType.PID));
                // A timestamp of 0 stores the current time. A new accessor reads it back within 60
                // seconds of now.
                history.SaveTimeStamp(Module, ModuleType.PID, 0);
                long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                Assert.InRange(new ControlLogicHistoryAccessor(db.IdGenerator, db.Connections).GetTimestamp(Module, ModuleType.PID), now - 60, now + 60);
                // An empty module ID throws ArgumentException.
                Assert.Throws<ArgumentException>(() => history.SaveTimeStamp(string.Empty, ModuleType.PID, 1));
            }
        }

        [Fact]
        public void ModuleRevisionIsCreatedUpdatedAndRead()
        {
            using (var db = new ModuleDatabase())
            {
                var revisions = new ModuleRevisionAccessor(db.Connections);
                Assert.True(revisions.Initialize(Module, db.ModulePath));
                Assert.False(revisions.IsTableExist(Module));
                Assert.Null(revisions.GetModuleRevision(Module));
                // Before CreateModuleRevisionInfo there is no table. Get returns null and Update
                // returns false.
                Assert.False(revisions.UpdateModuleRevision(Module, new ModuleRevision(true, 2)));
                Assert.True(revisions.CreateModuleRevisionInfo(Module));
                Assert.True(revisions.IsTableExist(Module));
                ModuleRevision created = revisions.GetModuleRevision(Module);
                // A newly created row starts at version 1 with IsLogicModified false.
                Assert.Equal(1, created.ControlLogicVersion);
                Assert.False(created.IsLogicModified);
                Assert.True(revisions.UpdateModuleRevision(Module, new ModuleRevision(true, 2)));
                ModuleRevision updated = revisions.GetModuleRevision(Module);
                Assert.Equal(2, updated.ControlLogicVersion);
                Assert.True(updated.IsLogicModified);
                // A second create throws InvalidOperationException. After Uninitialize, even the
                // table check throws, because the module has no connection.
                Assert.Throws<InvalidOperationException>(() => revisions.CreateModuleRevisionInfo(Module));
                revisions.Uninitialize(Module);
                Assert.Throws<InvalidOperationException>(() => revisions.IsTableExist(Module));
            }
        }

        [Fact]
        public void IOUpdateStatesAreAddedUpdatedAndDeletedByState()
        {
            using (var db = new ModuleDatabase())
            {
                var accessor = new ModuleRuleIOUpdateStatesAccessor(db.Connections);
                Assert.True(accessor.Initialize(Module, db.ModulePath));
                Assert.False(accessor.HasTable(Module, QueryConstants.ModuleRuleIOUpdateStates));
                accessor.CreateTable(Module, QueryConstants.ModuleRuleIOUpdateStates);
                // Calling CreateTable again on an existing table does not throw.
                accessor.CreateTable(Module, QueryConstants.ModuleRuleIOUpdateStates);
                Assert.True(accessor.HasTable(Module, QueryConstants.ModuleRuleIOUpdateStates));

                var states = new IOUpdateStates();
                // The apostrophe in the tag name must survive the save and the read.
                states.UpdateSet.Add(new IOUpdateState { IOTagName = "FIC'01", SignalModificationToken = "t1", DataState = DataState.Added });
                states.UpdateSet.Add(new IOUpdateState { IOTagName = "TIC02", SignalModificationToken = "t2", DataState = DataState.Added });
                // Entries not marked Added are not inserted. Only the first two come back, each
                // with state NoChanges.
                states.UpdateSet.Add(new IOUpdateState { IOTagName = "NEW03", SignalModificationToken = "t3" });
                accessor.Save(Module, states);

                IOUpdateStates read = accessor.GetIOUpdateStates(Module);
                Assert.Equal(new[] { "FIC'01:t1", "TIC02:t2" }, read.UpdateSet.Select(x => x.IOTagName + ":" + x.SignalModificationToken).OrderBy(x => x));
                Assert.All(read.UpdateSet, x => Assert.Equal(DataState.NoChanges, x.DataState));

                read.UpdateSet[0].SignalModificationToken = "t9";
                read.UpdateSet[0].DataState = DataState.Updated;
                read.UpdateSet[1].DataState = DataState.Deleted;
                // Saving applies each entry's state: the Updated entry keeps its new token "t9",
                // and the Deleted one is removed.
                accessor.Save(Module, read);
                IOUpdateState kept = Assert.Single(accessor.GetIOUpdateStates(Module).UpdateSet);
                Assert.Equal(read.UpdateSet[0].IOTagName, kept.IOTagName);
                Assert.Equal("t9", kept.SignalModificationToken);
                // CreateTable accepts only the IO update states table name, and any other name
                // throws InvalidOperationException.
                Assert.Throws<InvalidOperationException>(() => accessor.CreateTable(Module, "Other"));
            }
        }

#pragma warning disable CS0612
        /// <summary>
        /// This test uses the file-based load and save that take a serializer instead of a database
        /// connection.
        /// </summary>
        [Fact]
        public void IOUpdateStatesXmlRoundTrips()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            var accessor = new ModuleRuleIOUpdateStatesAccessor(new XmlSerializer<IOUpdateStates>());
            var states = new IOUpdateStates();
            states.UpdateSet.Add(new IOUpdateState { IOTagName = "FIC01", SignalModificationToken = "t1", DataState = DataState.Added });
            states.UpdateSet.Add(new IOUpdateState { IOTagName = "TIC02", SignalModificationToken = "t2" });
            try
            {
                accessor.SaveIOUpdateStates(states, path);
                IOUpdateStates fromPath = accessor.ReadIOUpdateStates(path);
                using (var stream = new MemoryStream(File.ReadAllBytes(path)))
                {
                    // The stream is left at position 5, yet the full content is expected back, so
                    // reading does not begin at the current position.
                    stream.Position = 5;
                    IOUpdateStates fromStream = accessor.ReadIOUpdateStates(stream);
                    foreach (IOUpdateStates read in new[] { fromPath, fromStream })
                    {
                        // The XML form keeps each entry's DataState, both Added and the default
                        // None, unlike the database save.
                        Assert.Equal(new[] { "FIC01:t1:Added", "TIC02:t2:None" }, read.UpdateSet.Select(x => x.IOTagName + ":" + x.SignalModificationToken + ":" + x.DataState));
                    }
                }

                // An empty path throws ArgumentNullException, exactly that type.
                Assert.Throws<ArgumentNullException>(() => accessor.ReadIOUpdateStates(string.Empty));
            }
            finally
            {
                // The file lives in the shared temp folder, so the test deletes it even when an
                // assertion fails.
                File.Delete(path);
            }
        }
#pragma warning restore CS0612
    }
}
