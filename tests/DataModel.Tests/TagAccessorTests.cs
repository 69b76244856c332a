/*
 * Tests the tag and parameter accessors against a ModuleDatabase fixture. Create hands out tags in
 * the New state with increasing IDs, and Save acts on each tag's State to insert, update, delete
 * or do nothing. Each GetTagList call returns its own Tag objects, so an earlier loaded copy can
 * go stale. Further cases cover the changeset overloads, refusal when the accessors are used
 * without Initialize or with an empty module ID, and ID continuation after the database is
 * reopened.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Common;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums;
using Xunit;

namespace DataModel.Tests
{
    public class TagAccessorTests
    {
        /// <summary>
        /// The fixture's module ID, passed to every accessor call in this class.
        /// </summary>
        private const string Module = ModuleDatabase.ModuleId;

        [Fact]
        public void SaveInsertsUpdatesAndDeletesByState()
        {
            using (var db = new ModuleDatabase())
            {
                db.Tags.Initialize(Module, db.ModulePath);
                Tag plain = db.Tags.Create(Module);
                Assert.Equal(DataState.New, plain.State);
                Assert.Equal(1, plain.Id);
                // Editing a New tag leaves it New, so the later Save still inserts it rather than
                // updating it.
                plain.ScanOrder = 3;
                Assert.Equal(DataState.New, plain.State);
                Tag reference = db.Tags.CreateReferenceTag(Module);
                Assert.Equal(ChronusTagType.ReferenceBlock, reference.ChxTagType);
                // A reference block's system tag ID is "!" plus a counter that advances with each
                // reference tag. The second reference tag, created only to check "!2", is never
                // saved.
                Assert.Equal("!1", reference.SystemTagId);
                Assert.Equal("!2", db.Tags.CreateReferenceTag(Module).SystemTagId);
                db.Tags.Save(Module, plain);
                db.Tags.Save(Module, reference);
                Parameter referenceParameter = db.Parameters.Create(Module, reference.Id, "SV", 4, string.Empty, (ParameterType)1, "0", reference);
                db.Parameters.Save(Module, referenceParameter);

                // This copy is loaded before the update and saved again at the end. It is still
                // UnModified, so that Save is expected to write nothing, and ScanOrder stays 9.
                Tag stale = db.Tags.GetTagList(Module, db.ModulePath)[plain.Id];
                Dictionary<int, Tag> loaded = db.Tags.GetTagList(Module, db.ModulePath);
                Assert.Equal(DataState.UnModified, loaded[plain.Id].State);
                Assert.Equal(3, loaded[plain.Id].ScanOrder);
                // Setting a property on a loaded tag moves it from UnModified to Updated and keeps
                // the earlier state in PreviousState.
                loaded[plain.Id].ScanOrder = 9;
                Assert.Equal(DataState.Updated, loaded[plain.Id].State);
                Assert.Equal(DataState.UnModified, loaded[plain.Id].PreviousState);
                db.Tags.Save(Module, loaded[plain.Id]);
                // Marking the tag Deleted and saving removes its row. After this,
                // GetAllParameterList over the remaining tags comes back empty.
                loaded[reference.Id].State = DataState.Deleted;
                db.Tags.Save(Module, loaded[reference.Id]);

                loaded = db.Tags.GetTagList(Module, db.ModulePath);
                Assert.Equal(9, loaded[plain.Id].ScanOrder);
                Assert.False(loaded.ContainsKey(reference.Id));
                Assert.Empty(db.Parameters.GetAllParameterList(Module, loaded));

                db.Tags.Save(Module, stale);
                Assert.Equal(9, db.Tags.GetTagList(Module, db.ModulePath)[plain.Id].ScanOrder);
            }
        }

        [Fact]
        public void GetTagListReadsColumnsFromWorkingCopyAndChangeset()
        {
            using (var db = new ModuleDatabase())
            {
                db.Tags.Initialize(Module, db.ModulePath);
                Tag reference = db.Tags.CreateReferenceTag(Module);
                reference.IsMasterTag = true;
                reference.IsNameEditable = false;
                db.Tags.Save(Module, reference);
                // Initializes changeset 3. The loop then expects the same single tag, with every
                // listed column intact, from both the working-copy read and the changeset read.
                db.Tags.Initialize(Module, db.ModulePath, 3L);

                foreach (Dictionary<int, Tag> tags in new[] { db.Tags.GetTagList(Module, db.ModulePath), db.Tags.GetTagList(Module, db.ModulePath, 3L) })
                {
                    Tag read = Assert.Single(tags).Value;
                    Assert.Equal(reference.Id, read.Id);
                    Assert.Equal("!1", read.SystemTagId);
                    Assert.Equal(ChronusTagType.ReferenceBlock, read.ChxTagType);
                    Assert.True(read.IsMasterTag);
                    Assert.False(read.IsNameEditable);
                    // ScanOrder was never set on this tag, so -1 is what an unset value reads back
                    // as.
                    Assert.Equal(-1, read.ScanOrder);
                    Assert.Equal(DataState.UnModified, read.State);
                    Assert.Equal(SynchronizationState.NoChange, read.MergeState);
                }
            }
        }

        [Fact]
        public void SaveAndCreateRefuseWithoutConnectionOrModuleId()
        {
            using (var db = new ModuleDatabase())
            {
                // Initialize has not run on this database, so Save and GetTagList are expected to
                // throw InvalidOperationException.
                Assert.Throws<InvalidOperationException>(() => db.Tags.Save(Module, new Tag(1) { State = DataState.New }));
                Assert.Throws<InvalidOperationException>(() => db.Parameters.Save(Module, new Parameter(1, 1, "SV", 4, string.Empty, "SV_4", (ParameterType)1, "0", new Tag(1))));
                Assert.Throws<InvalidOperationException>(() => db.Tags.GetTagList(Module, db.ModulePath));
                // An empty or null module ID is rejected with ArgumentException.
                Assert.Throws<ArgumentException>(() => db.Tags.Create(string.Empty));
                Assert.Throws<ArgumentException>(() => db.Tags.CreateReferenceTag(null));
                Assert.Throws<ArgumentException>(() => db.Parameters.Create(string.Empty, 1, "SV", 4, string.Empty, (ParameterType)1, "0", new Tag(1)));
            }
        }

        [Fact]
        public void IdsContinueAfterReopeningTheDatabase()
        {
            using (var db = new ModuleDatabase())
            {
                (Tag plain, Tag reference) = db.OpenWithSavedTags();
                db.Parameters.Save(Module, db.Parameters.Create(Module, plain.Id, "SV", 4, string.Empty, (ParameterType)1, "0", plain));
                db.Parameters.Save(Module, db.Parameters.Create(Module, reference.Id, "PV", 4, string.Empty, (ParameterType)1, "0", reference));
                db.Parameters.Save(Module, db.Parameters.Create(Module, reference.Id, "MV", 4, string.Empty, (ParameterType)1, "0", reference));
                // After Uninitialize, Open and Initialize, IDs carry on from the saved rows rather
                // than restarting at 1. Two saved tags make the next tag ID 3, and three saved
                // parameters make the next parameter ID 4.
                db.Tags.Uninitialize(Module);

                db.Open();
                db.Tags.Initialize(Module, db.ModulePath);
                Assert.Equal(3, db.Tags.Create(Module).Id);
                Assert.Equal(4, db.Parameters.Create(Module, plain.Id, "HH", 4, string.Empty, (ParameterType)1, "0", plain).Id);
            }
        }
    }
}
