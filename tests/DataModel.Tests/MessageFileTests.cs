/*
 * Tests four compressed message stores: annunciator, operator guide, printout and signal event
 * data. Each is saved and read back both by path and from a stream, and the same checks run on
 * both results. The tests check the MaximumElementNumber and StationName headers and the element
 * order. They check the equality helpers, which skip some fields, and the header-keyed indexers on
 * printout and signal event elements. They also check ReadUsedAlarmProfiles, which returns profile
 * ID to revision pairs only for elements whose ID is set and whose revision parses as a number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Message;
using Xunit;

namespace DataModel.Tests
{
    public class MessageFileTests
    {
        private static AnnunciatorElement MakeAnnunciator(string number, string profileId, string revision)
        {
            var element = new AnnunciatorElement(number) { TagName = "AN" + number, Message = "Level high " + number, Label = 2, AlarmLevel = 3 };
            element["ALARM_PROFILE_ID"] = profileId;
            element["ALARM_PROFILE_REVISION"] = revision;
            return element;
        }

        /// <summary>
        /// This is the operator guide counterpart of MakeAnnunciator. Color and Label are fixed, so
        /// the tests change Color to break equality.
        /// </summary>
        private static OperatorGuideElement MakeGuide(string number, string profileId, string revision)
        {
            var element = new OperatorGuideElement(number) { Message = "Check pump " + number, Color = "Y", RelatedWindowName = "W" + number, Label = "L" };
            element["ALARM_PROFILE_ID"] = profileId;
            element["ALARM_PROFILE_REVISION"] = revision;
            return element;
        }

        [Fact]
        public void AnnunciatorDataRoundTripsAndNamesItsProfiles()
        {
            using (var folder = new TempFolder())
            {
                var data = new AnnunciatorData(200) { StationName = "FCS0101" };
                data.Elements.Add(MakeAnnunciator("1", "P1", "3"));
                data.Elements.Add(MakeAnnunciator("2", "P2", "x"));
                // An element with Alarm set to null must still save and read back, in order, as
                // AN3.
                data.Elements.Add(new AnnunciatorElement("3") { TagName = "AN3", Alarm = null });
                var accessor = new AnnunciatorDataAccessor();
                accessor.Save(data, folder.File("an.gz"));

                AnnunciatorData fromPath = accessor.Read(folder.File("an.gz"));
                using (FileStream stream = File.OpenRead(folder.File("an.gz")))
                {
                    foreach (AnnunciatorData read in new[] { fromPath, accessor.Read(stream) })
                    {
                        Assert.Equal(200u, read.MaximumElementNumber);
                        Assert.Equal("FCS0101", read.StationName);
                        Assert.Equal(new[] { "AN1", "AN2", "AN3" }, read.Elements.Select(e => e.TagName));
                        Assert.True(read.Elements[0].IsAnnunciatorDataEqual(data.Elements[0]));
                        Assert.Equal("3", read.Elements[0]["ALARM_PROFILE_REVISION"]);
                    }
                }

                // Only P1 comes back, with revision 3 parsed as a number from the string "3".
                Assert.Equal(new Dictionary<string, ulong> { { "P1", 3 } }, accessor.ReadUsedAlarmProfiles(folder.File("an.gz")));
                // An empty path on Save and a file that does not exist on Read both throw
                // ArgumentException rather than a file-system exception.
                Assert.Throws<ArgumentException>(() => accessor.Save(data, string.Empty));
                Assert.Throws<ArgumentException>(() => accessor.Read(folder.File("missing.gz")));
            }
        }

        [Fact]
        public void OperatorGuideDataRoundTripsAndNamesItsProfiles()
        {
            using (var folder = new TempFolder())
            {
                var data = new OperatorGuideData(100) { StationName = "FCS0102" };
                data.Elements.Add(MakeGuide("1", "P1", "5"));
                data.Elements.Add(MakeGuide("2", string.Empty, "0"));
                data.Elements.Add(new OperatorGuideElement("3") { RelatedWindowName = "W3", Alarm = null });
                var accessor = new OperatorGuideDataAccessor();
                accessor.Save(data, folder.File("og.gz"));

                OperatorGuideData fromPath = accessor.Read(folder.File("og.gz"));
                using (FileStream stream = File.OpenRead(folder.File("og.gz")))
                {
                    foreach (OperatorGuideData read in new[] { fromPath, accessor.Read(stream) })
                    {
                        Assert.Equal(100u, read.MaximumElementNumber);
                        Assert.Equal("FCS0102", read.StationName);
                        Assert.Equal(new[] { "W1", "W2", "W3" }, read.Elements.Select(e => e.RelatedWindowName));
                        // This compares the element with the empty profile ID, checking that it
                        // reads back equal.
                        Assert.True(read.Elements[1].IsOGDataEqual(data.Elements[1]));
                    }
                }

                using (FileStream stream = File.OpenRead(folder.File("og.gz")))
                {
                    Assert.Equal(new Dictionary<string, ulong> { { "P1", 5 } }, accessor.ReadUsedAlarmProfiles(stream));
                }

                // An empty path on Read throws ArgumentException.
                Assert.Throws<ArgumentException>(() => accessor.Read(string.Empty));
            }
        }

        [Fact]
        public void ElementComparisonsNoticeOneChangedField()
        {
            AnnunciatorElement annunciator = MakeAnnunciator("1", "P1", "3");
            AnnunciatorElement annunciatorCopy = MakeAnnunciator("1", "P9", "9");
            // The two elements differ only in profile ID and revision, and they still compare
            // equal, so IsAnnunciatorDataEqual skips those two values. A changed Help does count.
            Assert.True(annunciator.IsAnnunciatorDataEqual(annunciatorCopy));
            annunciatorCopy.Help = "HW0001";
            Assert.False(annunciator.IsAnnunciatorDataEqual(annunciatorCopy));

            OperatorGuideElement guide = MakeGuide("1", "P1", "3");
            OperatorGuideElement guideCopy = MakeGuide("1", "P1", "3");
            Assert.True(guide.IsOGDataEqual(guideCopy));
            guideCopy.Color = "R";
            Assert.False(guide.IsOGDataEqual(guideCopy));
            OperatorGuideElement moved = MakeGuide("1", "P1", "3");
            moved.ElementNumber = "7";
            // With true as the second argument, a differing ElementNumber is not counted. Without
            // it, the moved element is unequal.
            Assert.True(guide.IsOGDataEqual(moved, true));
            Assert.False(guide.IsOGDataEqual(moved));
        }

        [Fact]
        public void PrintoutMessagesRoundTripAndIndexByHeader()
        {
            using (var folder = new TempFolder())
            {
                var data = new PrintoutMessageData(50);
                data.PrintoutMessages.Add(new PrintoutMessage { ElementNumber = 1, Message = "Batch %1 done", Data1 = "BATCH.PV", Format1 = "F4.0", Label = "A" });
                data.PrintoutMessages.Add(new PrintoutMessage { ElementNumber = 2, Message = "Shift report", Data3 = "FIC.SV", Format3 = "F6.2" });
                var accessor = new PrintoutMessageAccessor();
                accessor.Save(folder.File("pr.gz"), data);

                PrintoutMessageData fromPath = accessor.Load(folder.File("pr.gz"));
                using (FileStream stream = File.OpenRead(folder.File("pr.gz")))
                {
                    foreach (PrintoutMessageData read in new[] { fromPath, accessor.Load(stream) })
                    {
                        Assert.Equal(50u, read.MaximumElementNumber);
                        Assert.Equal(2, read.PrintoutMessages.Count);
                        PrintoutMessage first = read.PrintoutMessages[0];
                        // The indexer takes a header constant. For ElementNumber it returns the
                        // number itself, which compares equal to the int 1.
                        Assert.Equal(1, first[PrintoutMessage.HeaderElementNumber]);
                        Assert.Equal("Batch %1 done", first[PrintoutMessage.HeaderMessage]);
                        Assert.Equal("BATCH.PV", first[PrintoutMessage.HeaderData1]);
                        Assert.Equal("F4.0", first[PrintoutMessage.HeaderFormat1]);
                        Assert.Equal("A", first[PrintoutMessage.HeaderLabel]);
                        Assert.Equal("F6.2", read.PrintoutMessages[1][PrintoutMessage.HeaderFormat3]);
                        // HeaderFCS is a header that the element does not answer to, so the
                        // indexer throws ArgumentException.
                        Assert.Throws<ArgumentException>(() => first[PrintoutMessage.HeaderFCS]);
                    }
                }

                // Saving into a subfolder that does not exist throws DirectoryNotFoundException,
                // so Save does not create folders.
                Assert.Throws<DirectoryNotFoundException>(() => accessor.Save(folder.File("missing/pr.gz"), data));
            }
        }

        [Fact]
        public void SignalEventsRoundTripAndIndexByHeader()
        {
            using (var folder = new TempFolder())
            {
                var data = new SignalEventData(20);
                data.SignalEvents.Add(new SignalEvent { ElementNumber = 1, SignalName = "START", DestinationTagName = "SEQ01", Parameter2 = "2", Comment = "Start", Label = "A" });
                data.SignalEvents.Add(new SignalEvent { ElementNumber = 2, SignalName = "STOP", DestinationTagName = "SEQ02" });
                var accessor = new SignalEventAccessor();
                accessor.Save(folder.File("se.gz"), data);

                SignalEventData fromPath = accessor.Load(folder.File("se.gz"));
                using (FileStream stream = File.OpenRead(folder.File("se.gz")))
                {
                    foreach (SignalEventData read in new[] { fromPath, accessor.Load(stream) })
                    {
                        Assert.Equal(20u, read.MaximumElementNumber);
                        SignalEvent first = read.SignalEvents[0];
                        Assert.Equal(1, first[SignalEvent.HeaderElementNumber]);
                        Assert.Equal("START", first[SignalEvent.HeaderSignalName]);
                        Assert.Equal("SEQ01", first[SignalEvent.HeaderTagName]);
                        Assert.Equal("2", first[SignalEvent.HeaderParameter2]);
                        Assert.Equal("Start", first[SignalEvent.HeaderComment]);
                        Assert.Equal("A", first[SignalEvent.HeaderLabel]);
                        Assert.Equal("SEQ02", read.SignalEvents[1][SignalEvent.HeaderTagName]);
                        // As with printouts, the FCS header is not served by an element's indexer
                        // and throws ArgumentException.
                        Assert.Throws<ArgumentException>(() => first[SignalEvent.HeaderFCS]);
                    }
                }
            }
        }
    }
}
