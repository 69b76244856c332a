/*
 * Tests the alarm, alarm profile, tuning parameter, soft switch and design information readers and
 * writers. Each test writes files into a temporary folder, reads them back through the path
 * overload and the stream overload, and checks what comes back. Every test builds its own input,
 * either through the data model types or as literal XML, so each expected value can be traced from
 * the input to its assertion. The tuning parameter reader looks in a fixed machine-wide folder, so
 * that test writes there and removes its folders in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.AlarmAttribute;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.AlarmProfile;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Common;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.ModuleContent;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Switch;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.TP;
using Xunit;
using AlarmProfileAttribute = Welbetor.IA.daltaRix.ChronusENG.DataModel.AlarmProfile.AlarmAttribute;

namespace DataModel.Tests
{
    public class AlarmAndSettingsFileTests
    {
        /// <summary>
        /// Builds an alarm with a profile id, a profile revision and a priority of 3. The revision
        /// is an object so that callers can pass a string or null.
        /// </summary>
        private static Alarm MakeAlarm(int tagId, string profileId, object revision)
        {
            var alarm = new Alarm(tagId, "TAG" + tagId, "PID", "HI");
            alarm.AlarmAttributes.Add(new AlarmProfileAttribute("ALARM_PROFILE_ID", profileId));
            alarm.AlarmAttributes.Add(new AlarmProfileAttribute("ALARM_PROFILE_REVISION", revision));
            alarm.AlarmAttributes.Add(new AlarmProfileAttribute("PRIORITY", 3));
            return alarm;
        }

        [Fact]
        public void AlarmAttributesRoundTripAndNameTheirProfiles()
        {
            using (var folder = new TempFolder())
            {
                // There are two setpoint entries for model PID: HI has every field and LO has only
                // its data item, so a lookup of HH finds nothing.
                File.WriteAllText(folder.File("setpoints.xml"), "<ArrayOfAlarmSetpointInfo><AlarmSetpointInfo Model=\"PID\" AlarmStatus=\"HI\"><DataItem>PH</DataItem><DataType>2</DataType><DataSize>4</DataSize><RangeType>PV</RangeType></AlarmSetpointInfo><AlarmSetpointInfo Model=\"PID\" AlarmStatus=\"LO\"><DataItem>PL</DataItem></AlarmSetpointInfo></ArrayOfAlarmSetpointInfo>");
                var accessor = new AlarmsAccessor(folder.File("setpoints.xml"));
                string path = folder.File("alarms.xml");
                // The revisions go in as strings, yet ReadUsedAlarmProfiles below must return them
                // as the ulong values 3 and 7.
                accessor.SaveAlarmAttributes(path, new List<Alarm> { MakeAlarm(1, "P1", "3"), MakeAlarm(2, "P2", "7") });

                List<Alarm> fromPath = accessor.ReadAlarmAttributes(path);
                using (FileStream stream = File.OpenRead(path))
                {
                    // The same assertions run on the list read by path and on the list read from a
                    // stream, so both overloads must agree.
                    foreach (List<Alarm> alarms in new[] { fromPath, accessor.ReadAlarmAttributes(stream) })
                    {
                        Assert.Equal(new[] { "TAG1", "TAG2" }, alarms.Select(a => a.TagName));
                        Assert.All(alarms, a => Assert.Equal(DataState.Clean, a.State));
                        // PRIORITY was added as the int 3 and must read back equal to the boxed
                        // int 3.
                        Assert.Equal(3, alarms[0]["PRIORITY"].Value);
                        // Attributes are compared by value: the same profile and revision match,
                        // but a revision of 8 instead of 7 does not.
                        Assert.True(alarms[1].IsAlarmAttributesEqual(MakeAlarm(2, "P2", "7")));
                        Assert.False(alarms[1].IsAlarmAttributesEqual(MakeAlarm(2, "P2", "8")));
                    }
                }

                Assert.Equal(new Dictionary<string, ulong> { { "P1", 3 }, { "P2", 7 } }, accessor.ReadUsedAlarmProfiles(path));
                accessor.SaveAlarmAttributes(folder.File("bare.xml"), new List<Alarm> { new Alarm(3, "TAG3", "PID", "HI"), MakeAlarm(4, "P4", "1") });
                // TAG3 has no profile attributes, so only P4 is listed as a used profile.
                Assert.Equal(new Dictionary<string, ulong> { { "P4", 1 } }, accessor.ReadUsedAlarmProfiles(folder.File("bare.xml")));
                // A null revision equals another null revision but not a revision that is set.
                Assert.True(MakeAlarm(5, "P5", null).IsAlarmAttributesEqual(MakeAlarm(5, "P5", null)));
                Assert.False(MakeAlarm(5, "P5", null).IsAlarmAttributesEqual(MakeAlarm(5, "P5", "1")));
                AlarmSetpointInfo setpoint = accessor.GetAlarmSetpointInfo("PID", "HI");
                Assert.Equal("PH", setpoint.DataItem);
                Assert.Equal(4, setpoint.DataSize);
                Assert.Null(accessor.GetAlarmSetpointInfo("PID", "HH"));

                // The history file must hold one uppercase GUID and nothing else.
                accessor.SaveAlarmHistoryFile(folder.File("history.txt"));
                Assert.Matches(new Regex("^[0-9A-F]{8}-[0-9A-F]{4}-[0-9A-F]{4}-[0-9A-F]{4}-[0-9A-F]{12}$"), File.ReadAllText(folder.File("history.txt")));
                // Assert.Throws matches the exact exception type, so an empty path must raise a
                // plain ArgumentException with this message.
                ArgumentException empty = Assert.Throws<ArgumentException>(() => accessor.SaveAlarmAttributes(string.Empty, new List<Alarm>()));
                Assert.Equal("alarmAttributesFilePath cannot be null or empty.", empty.Message);
                // A reader made without a setpoints file must refuse a lookup with
                // ArgumentException.
                Assert.Throws<ArgumentException>(() => new AlarmsReader().GetAlarmSetpointInfo("PID", "HI"));
            }
        }

        [Fact]
        public void AlarmProfilesRoundTripAndOtherFilesAreRefused()
        {
            using (var folder = new TempFolder())
            {
                // P1 gets a name attribute and a value with a line break. P2 has no attributes and
                // the largest ulong revision, so the test can check that none of these are lost in
                // the file.
                var first = new AlarmProfile("P1") { AlarmProfileRevision = 4 };
                first.Attributes.Add("ALARM_PROFILE_NAME", new AlarmProfileAttribute("ALARM_PROFILE_NAME", "Pump"));
                first.Attributes.Add("PRIORITY", new AlarmProfileAttribute("PRIORITY", "high\nlow"));
                var second = new AlarmProfile("P2") { AlarmProfileRevision = 18446744073709551615 };
                var accessor = new AlarmProfileAccessor();
                accessor.SaveAlarmProfiles(new[] { first, second }, folder.File("profiles.xml"));

                IList<AlarmProfile> read = accessor.GetAlarmProfiles(folder.File("profiles.xml"));
                Assert.Equal(new[] { "P1", "P2" }, read.Select(p => p.AlarmProfileID));
                Assert.Equal(4UL, read[0].AlarmProfileRevision);
                Assert.Equal(ulong.MaxValue, read[1].AlarmProfileRevision);
                Assert.Equal("Pump", read[0].AlarmProfileName);
                Assert.Equal("high\nlow", read[0]["PRIORITY"]);
                Assert.Empty(read[1].Attributes);
                // A null name is saved and must read back as an empty string.
                read[0].AlarmProfileName = null;
                accessor.SaveAlarmProfiles(read, folder.File("profiles.xml"));
                Assert.Equal(string.Empty, accessor.GetAlarmProfiles(folder.File("profiles.xml"))[0].AlarmProfileName);

                // This hand-written file has two attributes in one profile, and their values must
                // read back as the strings 1 and 2.
                File.WriteAllText(folder.File("compact.xml"), "<AlarmProfiles><AlarmProfile ID=\"P3\" Revision=\"1\"><AlarmAttribute Name=\"A\"><Value>1</Value></AlarmAttribute><AlarmAttribute Name=\"B\"><Value>2</Value></AlarmAttribute></AlarmProfile></AlarmProfiles>");
                AlarmProfile compact = Assert.Single(accessor.GetAlarmProfiles(folder.File("compact.xml")));
                Assert.Equal(new object[] { "1", "2" }, new[] { compact["A"], compact["B"] });

                // A well-formed file with another root element must be refused with
                // FileFormatException.
                File.WriteAllText(folder.File("other.xml"), "<Alarms />");
                Assert.Throws<FileFormatException>(() => accessor.GetAlarmProfiles(folder.File("other.xml")));
                // Reading from a stream must fail with the same exception.
                using (var stream = new MemoryStream(new byte[] { 60, 97 }))
                {
                    Assert.Throws<FileFormatException>(() => accessor.GetAlarmProfiles(stream));
                }
            }
        }

        [Fact]
        public void TuningParametersAndSettingsPerModelAreRead()
        {
            // The paths as TuningParameterReader builds them; on Linux the backslashes are part of
            // the folder names.
            const string Configuration = @"Welbetor\IA\daltaRix\Products\ChronusENG\Template\ApplicationDesign\Configuration";
            string commonData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string standard = Path.Combine(commonData, Configuration, "TuningParameterSettings.xml");
            string userFolder = Path.Combine(commonData, Configuration + @"\UserDefinedTPSettings");
            Directory.CreateDirectory(Path.GetDirectoryName(standard));
            Directory.CreateDirectory(userFolder);
            try
            {
                // Only the folders exist at this point, so asking for settings without the
                // standard file must throw FileNotFoundException.
                Assert.Throws<FileNotFoundException>(() => new TuningParameterReader().GetTuningParameterSettings("PID"));
                File.WriteAllText(standard, "<ArrayOfTuningParameterSetting><TuningParameterSetting Model=\"PID\" DataItem=\"P\" Type=\"Standard\" /><TuningParameterSetting Model=\"PID\" DataItem=\"I\" Type=\"Standard\" /><TuningParameterSetting Model=\"PVI\" DataItem=\"SH\" Type=\"Detail\" /></ArrayOfTuningParameterSetting>");
                File.WriteAllText(Path.Combine(userFolder, "a.xml"), "<ArrayOfTuningParameterSetting><TuningParameterSetting Model=\"PID\" DataItem=\"P\" Type=\"Detail\" /><TuningParameterSetting Model=\"PID\" DataItem=\"D\" Type=\"Detail\" /><TuningParameterSetting Model=\"USER\" DataItem=\"X\" Type=\"Detail\" /></ArrayOfTuningParameterSetting>");
                File.WriteAllText(Path.Combine(userFolder, "b.xml"), "not xml");

                var reader = new TuningParameterReader();
                // The expected PID result lists the standard entries first, in file order, and
                // then D from the user file. The user's P does not replace the standard one, the
                // PVI entry is filtered out, and the unreadable b.xml must not make the call fail.
                Assert.Equal(new[] { "P:Standard", "I:Standard", "D:Detail" }, reader.GetTuningParameterSettings("PID").Select(s => s.DataItem + ":" + s.Type));
                // A model that appears only in a user file is still found.
                Assert.Equal("X", Assert.Single(reader.GetTuningParameterSettings("USER")).DataItem);
                // An unknown model gives an empty list, not an exception.
                Assert.Empty(reader.GetTuningParameterSettings("UNKNOWN"));
            }
            finally
            {
                // The files sit in the machine-wide folder, so they are removed even when an
                // assertion fails.
                Directory.Delete(Path.GetDirectoryName(standard), true);
                Directory.Delete(userFolder, true);
            }

            using (var folder = new TempFolder())
            {
                // The second parameter gives only TagID and DataItem, so its ValueEditable must
                // default to true.
                File.WriteAllText(folder.File("tp.xml"), "<ArrayOfTuningParameter><TuningParameter TagID=\"3\" TagName=\"FIC100\" Model=\"PID\" DataItem=\"P\" DataType=\"2\" DataSize=\"4\" RangeType=\"PV\"><Usage>Fixed</Usage><UsageEditable>false</UsageEditable><Value>100.0</Value></TuningParameter><TuningParameter TagID=\"4\" DataItem=\"I\" /></ArrayOfTuningParameter>");
                var reader = new TuningParameterReader();
                using (FileStream stream = File.OpenRead(folder.File("tp.xml")))
                {
                    foreach (IList<TuningParameter> parameters in new[] { reader.ReadTuningParameters(folder.File("tp.xml")), reader.ReadTuningParameters(stream) })
                    {
                        Assert.Equal(2, parameters.Count);
                        Assert.Equal("FIC100", parameters[0].TagName);
                        // The Usage element text Fixed must map to the enum member of that name.
                        Assert.Equal(TuningParameterUsage.Fixed, parameters[0].Usage);
                        Assert.False(parameters[0].UsageEditable);
                        Assert.Equal("100.0", parameters[0].Value);
                        Assert.True(parameters[1].ValueEditable);
                    }
                }
            }
        }

        [Fact]
        public void SoftSwitchesRoundTripThroughGzip()
        {
            using (var folder = new TempFolder())
            {
                // The constructor arguments are the maximum element number, the start of the
                // system reserved range and its count, as the first assertion reads them back.
                var data = new SoftSwitchData(64, 60, 4);
                data.SoftSwitches.Add(new SoftSwitch { ElementNumber = 1, TagName = "SW0001", TagComment = "Pump start", Label = 2 });
                data.SoftSwitches.Add(new SoftSwitch { ElementNumber = 2, TagName = "SW0002", Security = 5 });
                var accessor = new SwitchAccessor();
                accessor.Save(folder.File("switch.gz"), data);

                SoftSwitchData fromPath = accessor.Load(folder.File("switch.gz"));
                using (FileStream stream = File.OpenRead(folder.File("switch.gz")))
                {
                    foreach (SoftSwitchData read in new[] { fromPath, accessor.Load(stream) })
                    {
                        Assert.Equal(new uint[] { 64, 60, 4 }, new[] { read.MaximumElementNumber, read.SystemReservedStartElementNumber, read.SystemReservedCount });
                        Assert.Equal(new[] { "SW0001", "SW0002" }, read.SoftSwitches.Select(s => s.TagName));
                        Assert.Equal("Pump start", read.SoftSwitches[0].TagComment);
                        Assert.Equal(5, read.SoftSwitches[1].Security);
                        // SystemReservedDefaultValue is never set here, yet it must read back with
                        // the comment System Reserved.
                        Assert.Equal("System Reserved", read.SystemReservedDefaultValue.TagComment);
                    }
                }

                // Save does not create a missing folder; it throws DirectoryNotFoundException.
                Assert.Throws<DirectoryNotFoundException>(() => accessor.Save(folder.File("missing/switch.gz"), data));
            }
        }

        [Fact]
        public void DesignInformationRoundTrips()
        {
            using (var folder = new TempFolder())
            {
                // The timestamp must survive the round trip exactly, down to the second.
                var data = new DesignInformationData { ControlLogicModifiedDateTime = new DateTime(2026, 3, 4, 5, 6, 7) };
                data.NarrativeData.Add(new NarrativeSection { Name = "Overview", FileName = "Overview.RTF", FileSize = 120 });
                data.NarrativeData.Add(new NarrativeSection { Name = "Alarms", FileName = "alarms.rtf" });
                var accessor = new DesignInformationDataAccessor(new XmlSerializer<DesignInformationData>());
                accessor.WriteData(folder.File("design.xml"), data);

                DesignInformationData read = accessor.ReadData(folder.File("design.xml"));
                Assert.Equal(data.ControlLogicModifiedDateTime, read.ControlLogicModifiedDateTime);
                Assert.Equal(new[] { "Overview", "Alarms" }, read.NarrativeData.Sections.Select(s => s.Name));
                // PhysicalFileName is the lower-case form of FileName, so Overview.RTF becomes
                // overview.rtf.
                Assert.Equal("overview.rtf", read.NarrativeData.Sections[0].PhysicalFileName);
                Assert.Equal(120, read.NarrativeData.Sections[0].FileSize);
                // Assert.Throws checks the exact type: an empty read path must raise
                // ArgumentNullException, while a null write path must raise a plain
                // ArgumentException.
                Assert.Throws<ArgumentNullException>(() => accessor.ReadData(string.Empty));
                Assert.Throws<ArgumentException>(() => accessor.WriteData(null, data));
            }
        }
    }
}
