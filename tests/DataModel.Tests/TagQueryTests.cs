/*
 * Tests the Tag extension methods and DataManipulationHelper. The first test saves a link block
 * and a reference block with named parameters, reloads tags and parameters separately, and
 * attaches each parameter dictionary to its tag, so the extensions see the reloaded values. The
 * second test round-trips parameter keys and system tag IDs through the helper's build and parse
 * pairs.
 */
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Common;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic.Extensions;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums;
using Xunit;

namespace DataModel.Tests
{
    public class TagQueryTests
    {
        private const string Module = ModuleDatabase.ModuleId;

        [Fact]
        public void ExtensionsReadNameTypeAndConnectorsOfLoadedTags()
        {
            using (var db = new ModuleDatabase())
            {
                db.Tags.Initialize(Module, db.ModulePath);
                Tag link = db.Tags.Create(Module);
                link.ChxTagType = ChronusTagType.LinkBlock;
                Tag reference = db.Tags.CreateReferenceTag(Module);
                db.Tags.Save(Module, link);
                db.Tags.Save(Module, reference);
                // Parameters are created with an empty value and assigned their real value before
                // Save, so the stored value is the one given here. The index argument (4 or 1)
                // becomes part of the parameter key.
                var values = new Dictionary<Parameter, string>
                {
                    { db.Parameters.Create(Module, link.Id, "RTAG", 4, string.Empty, (ParameterType)1, string.Empty, link), "LINK01" },
                    { db.Parameters.Create(Module, link.Id, "CNCT", 1, string.Empty, (ParameterType)1, string.Empty, link), "REF01.PV" },
                    { db.Parameters.Create(Module, reference.Id, "ETAG", 4, string.Empty, (ParameterType)1, string.Empty, reference), "REF01" },
                    { db.Parameters.Create(Module, reference.Id, "EINS", 4, string.Empty, (ParameterType)1, string.Empty, reference), "i/o" },
                };
                foreach (KeyValuePair<Parameter, string> pair in values)
                {
                    pair.Key.Value = pair.Value;
                    db.Parameters.Save(Module, pair.Key);
                }

                Dictionary<int, Tag> tags = db.Tags.GetTagList(Module, db.ModulePath);
                // Parameters come back grouped by tag ID, and each group replaces the Parameters
                // dictionary of the matching loaded tag.
                foreach (KeyValuePair<int, Dictionary<string, Parameter>> parameters in db.Parameters.GetAllParameterList(Module, tags))
                {
                    tags[parameters.Key].Parameters = parameters.Value;
                }

                Tag loadedLink = tags[link.Id];
                Tag loadedReference = tags[reference.Id];
                // The link block's name comes from its RTAG value and the reference block's from
                // ETAG. The reference block's type comes from EINS.
                Assert.Equal("LINK01", loadedLink.GetTagName());
                Assert.Equal("REF01", loadedReference.GetTagName());
                Assert.Equal("i/o", loadedReference.GetTagType());
                Assert.True(loadedLink.IsLinkBlock());
                Assert.False(loadedReference.IsLinkBlock());
                Assert.True(loadedReference.IsReferenceBlockIO());
                Assert.False(loadedLink.IsReferenceBlockIO());
                // Only the link's CNCT parameter counts as a connector, keyed "CNCT_1" from its
                // name and index 1.
                Assert.Equal("CNCT_1", Assert.Single(loadedLink.GetParameterConnectors()).Key);
                Assert.Empty(loadedReference.GetParameterConnectors());
                // A tag with no parameters gives an empty name instead of throwing.
                Assert.Equal(string.Empty, new Tag(9).GetTagName());
            }
        }

        [Fact]
        public void KeysAndSystemTagIdsRoundTrip()
        {
            string name;
            int index;
            string subId;
            // A key built from name, index and sub ID parses back to the same three parts,
            // including a sub ID that itself contains an underscore and an empty sub ID. A
            // non-numeric index part throws InvalidOperationException.
            DataManipulationHelper.ExtractParameterKeyElements(DataManipulationHelper.CreateParameterKey("PV", 3, "A_B"), out name, out index, out subId);
            Assert.Equal(new object[] { "PV", 3, "A_B" }, new object[] { name, index, subId });
            DataManipulationHelper.ExtractParameterKeyElements(DataManipulationHelper.CreateParameterKey("SV", 4, string.Empty), out name, out index, out subId);
            Assert.Equal(new object[] { "SV", 4, string.Empty }, new object[] { name, index, subId });
            Assert.Throws<System.InvalidOperationException>(() => DataManipulationHelper.ExtractParameterKeyElements("SV_X", out name, out index, out subId));

            // A system tag ID prefixes the raw number according to block type: "!" for a reference
            // block, "@" for a link block, none for a normal block. GetRawSystemTagId strips the
            // prefix, and throws when the remainder is not numeric.
            Assert.Equal("!7", DataManipulationHelper.CreateUniqueSystemTagId(7, ChronusTagType.ReferenceBlock));
            Assert.Equal("@7", DataManipulationHelper.CreateUniqueSystemTagId(7, ChronusTagType.LinkBlock));
            Assert.Equal("7", DataManipulationHelper.CreateUniqueSystemTagId(7, ChronusTagType.NormalFunctionBlock));
            Assert.Equal(new[] { 7, 7, 7 }, new[] { "!7", "@7", "7" }.Select(DataManipulationHelper.GetRawSystemTagId));
            Assert.Throws<System.InvalidOperationException>(() => DataManipulationHelper.GetRawSystemTagId("!x"));
        }
    }
}
