/*
 * Tests the two XML-backed stores for drawing sheets and the Guids bound to them, checking their
 * lookups after a save and a reload. Each test writes into a TempFolder and reads the file back
 * twice, once by path and once from a stream. It then runs the same checks on both results, so the
 * two Read overloads must agree. The binding test adds duplicate IDs in other letter case and
 * expects them merged. The sheet test expects a sparse file to be filled out to a fixed set of
 * numbered sheets.
 */
using System;
using System.IO;
using System.Linq;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.FCSDrawingSheetProperty;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.FCSSystemBinding;
using Xunit;

namespace DataModel.Tests
{
    public class BindingAndSheetFileTests
    {
        [Fact]
        public void SystemBindingRoundTripsWithItsLookUps()
        {
            using (var folder = new TempFolder())
            {
                Guid first = Guid.NewGuid();
                Guid second = Guid.NewGuid();
                Guid group = Guid.NewGuid();
                var binding = new SystemBinding();
                binding.AddEditorItem(new DefinedOnEditorItem { ID = first.ToString(), Assigned = true, DrawingNoFrom = 1, DrawingNoTo = 3 });
                binding.AddEditorItem(new DefinedOnEditorItem { ID = second.ToString(), IsFolderID = true });
                binding.AddEditorItem(new DefinedOnEditorItem { ID = second.ToString().ToUpperInvariant(), IsFolderID = true, AutoAssign = true });
                binding.AddAssignedDrawingSheet(2, 1280, 720);
                binding.AddAssignedGuid(2, first, true);
                binding.AddAssignedGuid(2, first, false);
                binding.AddAssignedGuid(5, second, false);
                binding.SetAssignedGroupID(5, group.ToString());
                var accessor = new SystemBindingAccessor();
                accessor.Save(folder.File("binding.xml"), binding);

                SystemBinding fromPath = accessor.Read(folder.File("binding.xml"));
                using (Stream stream = new MemoryStream(File.ReadAllBytes(folder.File("binding.xml"))))
                {
                    foreach (SystemBinding read in new[] { fromPath, accessor.Read(stream) })
                    {
                        Assert.Equal(2, read.GetAllEditorItem().Count);
                        Assert.Equal(3, read.GetEditorItem(first).DrawingNoTo);
                        Assert.True(read.GetEditorItem(second).AutoAssign);
                        Assert.Null(read.GetEditorItem(group));
                        Assert.True(read.IsAssignedApmGuidExist(first));
                        Assert.False(read.IsAssignedApmGuidExist(group));
                        Assert.Equal(new[] { first.ToString().ToUpperInvariant() }, read.GetAssignedGuids(2));
                        Assert.Equal(2, read.GetAssignedDrawingNumber(first));
                        Assert.Equal(5, read.GetAssignedDrawingNumber(group));
                        // A Guid bound to nothing gives drawing number 0, not an exception.
                        Assert.Equal(0, read.GetAssignedDrawingNumber(Guid.NewGuid()));
                        int sizeX;
                        int sizeY;
                        Assert.True(read.GetAssignedDrawingModuleSize(first, out sizeX, out sizeY));
                        Assert.Equal(new[] { 1280, 720 }, new[] { sizeX, sizeY });
                        Assert.False(read.GetAssignedDrawingModuleSize(Guid.NewGuid(), out sizeX, out sizeY));
                        Assert.True(read.IsGroupExist(5));
                        Assert.False(read.IsGroupExist(2));
                        Assert.False(read.IsGroupExist(9));
                    }
                }

                // Removing the only Guid on drawing 2 leaves that drawing empty, even though it
                // still has a size.
                Assert.True(fromPath.DeleteAssignedApmGuid(first));
                Assert.False(fromPath.IsAssignedApmGuidExist(first));
                Assert.True(fromPath.IsDrawingNoEmpty(2));
                Assert.True(fromPath.DeleteEditorItem(first));
                Assert.Null(fromPath.GetEditorItem(first));
                // A second delete of the same item reports false.
                Assert.False(fromPath.DeleteEditorItem(first));
            }
        }

        [Fact]
        public void DrawingSheetsAreFilledEditedAndSaved()
        {
            using (var folder = new TempFolder())
            {
                File.WriteAllText(folder.File("sheets.xml"), "<DrawingSheetProperty><DrawingSheet No=\"3\" DrawingSizeX=\"800\" DrawingSizeY=\"600\" Name=\"Feed\" Comment=\"Feed pumps\" IsSetCommentByName=\"true\" /><DrawingSheet No=\"7\" Name=\"Dryer\" /></DrawingSheetProperty>");
                var accessor = new DrawingSheetAccessor();
                DrawingSheetProperty sheets = accessor.Read(folder.File("sheets.xml"));
                Assert.Equal(500, sheets.GetAllDrawingSheetItem().Count);
                Assert.Equal(Enumerable.Range(1, 500), sheets.DrawingSheetItems.Select(s => s.DrawingNumber).OrderBy(n => n));
                Assert.Equal("Feed pumps", sheets.GetDrawingSheetItem(3).DrawingComment);
                Assert.True(sheets.GetDrawingSheetItem(3).IsSetCommentByName);
                Assert.Equal(new[] { 1024, 686 }, new[] { sheets.GetDrawingSheetItem(1).DrawingSizeX, sheets.GetDrawingSheetItem(1).DrawingSizeY });

                Assert.True(sheets.SetDrawingSheetName(7, "Dryer 2"));
                // Sheet 8 was not in the file, but it can be edited because the read filled it in.
                // Number 501 is past the filled range, so the setter returns false.
                Assert.True(sheets.SetDrawingSheetSize(8, 1600, 900));
                Assert.False(sheets.SetDrawingSheetName(501, "None"));
                accessor.Save(folder.File("sheets.xml"), sheets);
                using (FileStream stream = File.OpenRead(folder.File("sheets.xml")))
                {
                    DrawingSheetProperty read = accessor.Read(stream);
                    Assert.Equal(500, read.DrawingSheetItems.Count);
                    Assert.Equal("Dryer 2", read.GetDrawingSheetItem(7).DrawingName);
                    Assert.Equal(1600, read.GetDrawingSheetItem(8).DrawingSizeX);
                    // Only sheet 7 was renamed, so sheet 3 keeps the name it had in the file.
                    Assert.Equal("Feed", read.GetDrawingSheetItem(3).DrawingName);
                }

                // Two DrawingSheet elements with the same No make Read throw ArgumentException.
                File.WriteAllText(folder.File("duplicate.xml"), "<DrawingSheetProperty><DrawingSheet No=\"3\" /><DrawingSheet No=\"3\" /></DrawingSheetProperty>");
                Assert.Throws<ArgumentException>(() => accessor.Read(folder.File("duplicate.xml")));
            }
        }
    }
}
