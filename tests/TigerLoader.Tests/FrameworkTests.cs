/*
 * Checks framework objects in isolation: the update description file in text and XML form, and
 * version detection in bootloader images. It also covers the three CRC modes, the byte layout of a
 * saved CPU EEPROM, order-code masks in product configuration rules, switch mode codes and the
 * local file system explorer. No test needs a device, and file-based tests work in their own
 * folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Diagnostics.Diagnoses;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Objects;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Checksum;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.IO;
using Xunit;

namespace TigerLoader.Tests
{
    public class FrameworkTests
    {
        /// <summary>
        /// The text uses CRLF and is converted to Environment.NewLine before writing, so the text
        /// save below can be compared with the input character for character on any platform.
        /// </summary>
        private const string UpdateText =
            "UPDATE=app|boot\r\nPORT=Serial1\r\nFLAGS=OffsetDuringRcs\r\n" +
            "FILE=flash.txt->/flash/flash.txt\r\nFILE=e7.bin->/flash/EEPROM7.TXT\r\nEND\r\n";

        [Fact]
        public void UpdateFileIsParsedAndSavedAsTextAndXml()
        {
            using (var folder = new TestFolder())
            {
                var update = new Update(folder.File("update.txt", UpdateText.Replace("\r\n", Environment.NewLine)));
                Assert.Equal(new[] { "app", "boot" }, update.Images.Select(i => i.ImageName));
                // Both update flags are expected to be true here. In this input, only the FILE
                // lines name the flash and EEPROM targets.
                Assert.True(update.UpdateFlash);
                Assert.True(update.UpdateCPUEeprom);
                Assert.Equal("e7.bin", update.Files[1].LocalFilePath);

                // Save picks the format from the extension. A .txt save writes the original text
                // back unchanged, and a .xml save goes through XmlSerializer, so XmlSerializer can
                // read it back.
                update.Save(folder.File("saved.txt"));
                Assert.Equal(File.ReadAllText(folder.File("update.txt")), File.ReadAllText(folder.File("saved.txt")));

                update.Save(folder.File("saved.xml"));
                Update fromXml;
                using (var reader = new StreamReader(folder.File("saved.xml")))
                    fromXml = (Update)new XmlSerializer(typeof(Update)).Deserialize(reader);
                Assert.Equal("/flash/flash.txt", fromXml.Files[0].RemoteFilePath);
                Assert.Equal("PORT=Serial1", fromXml.Port.ToString());
                Assert.True(fromXml.UpdateCPUEeprom);

                // The extension check is case-sensitive, so .TXT is rejected, and an unknown key
                // in an update file fails the parse.
                Assert.Throws<Exception>(() => update.Save(folder.File("saved.TXT")));
                Assert.Throws<Exception>(() => new Update(folder.File("bad.txt", "UPDATE=a\nBOGUS=1\n")));
            }
        }

        [Fact]
        public void BootloaderImageVersionIsReadAndCompared()
        {
            using (var folder = new TestFolder())
            {
                string primaryPath = folder.File("primary.bin");
                // The primary image holds the version text, NUL padding and then the PRIMBOOT
                // marker. The secondary one holds SBOOT followed by a V-prefixed version, and an
                // image with neither gives Unknown.
                File.WriteAllBytes(primaryPath, Encoding.ASCII.GetBytes("junk1.05\0\0\0\0PRIMBOOTjunk"));
                var primary = new BootloaderImage(primaryPath);
                Assert.Equal(BootloaderType.Primary, primary.Type);
                Assert.Equal("Primary bootloader, version 1.05", primary.ToString());

                string secondaryPath = folder.File("secondary.bin");
                File.WriteAllBytes(secondaryPath, Encoding.ASCII.GetBytes("xxSBOOT V2.10yy"));
                var secondary = new BootloaderImage(secondaryPath);
                Assert.Equal(BootloaderType.Secondary, secondary.Type);
                Assert.Equal(new Version(2, 10), secondary.Version);

                Assert.Equal(BootloaderType.Unknown, new BootloaderImage(folder.File("none.bin", "nothing here")).Type);

                // Versions compare by numeric parts, so 1.05 becomes 1.5 with minor 5. That is
                // below the 1.6 minimum, so an update is needed, and the available 1.5 is not
                // newer, so none is offered. Compared as decimals, 1.5 would beat 1.05 and the
                // second assertion would fail.
                var primaryBootloader = new PrimaryBootloader { MinimumVersion = "1.6", CurrentVersion = primary.Version.ToString(), AvailableVersion = "1.5" };
                Assert.True(primaryBootloader.UpdateNeeded);
                Assert.False(primaryBootloader.UpdateAvailable);
                // Likewise 2.10 has minor 10, above the 2.1 minimum, and 2.11 is newer still. So
                // no update is needed, but one is available.
                var secondaryBootloader = new SecondaryBootloader { MinimumVersion = "2.1", CurrentVersion = secondary.Version.ToString(), AvailableVersion = "2.11" };
                Assert.False(secondaryBootloader.UpdateNeeded);
                Assert.True(secondaryBootloader.UpdateAvailable);
            }
        }

        [Fact]
        public void CrcModesGiveTheirKnownCheckValues()
        {
            // The string "123456789" is the customary CRC check input, and each mode must return
            // its two check bytes in the order shown.
            byte[] check = Encoding.ASCII.GetBytes("123456789");
            Assert.Equal(new byte[] { 0xBB, 0x3D }, new CRC(CRC.CRCMode.CRC16).ComputeChecksumBytes(check, check.Length));
            Assert.Equal(new byte[] { 0x29, 0xB1 }, new CRC(CRC.CRCMode.CRC16_CCITT).ComputeChecksumBytes(check, check.Length));
            Assert.Equal(new byte[] { 0xAE, 0xE7 }, new CRC(CRC.CRCMode.CRC16_IBM).ComputeChecksumBytes(check, check.Length));
        }

        [Fact]
        public void CpuEepromIsSavedWithHeaderFieldsAndCrc()
        {
            using (var folder = new TestFolder())
            {
                var eeprom = new CPUEeprom
                {
                    RearPortMAC1 = "00-11-22-33-44-55",
                    FrontPortMAC2 = "AA-BB-CC-DD-EE-0F",
                    HwRevision = "B",
                    SerialNumber = "SN1234",
                    ProductionDate = "2026-12-13"
                };
                eeprom.Save(folder.File("eeprom7.txt"));
                byte[] bytes = File.ReadAllBytes(folder.File("eeprom7.txt"));

                // The 44 bytes hold two fixed header bytes and then the two MACs as 12 raw bytes
                // from offset 2. After them come the revision character at 14, the serial text
                // from 16 and the date text from 31. A CRC16_IBM checksum at 42 and 43 covers
                // offsets 2 to 41.
                Assert.Equal(44, bytes.Length);
                Assert.Equal(83, bytes[0]);
                Assert.Equal(42, bytes[1]);
                Assert.Equal(new byte[] { 0x00, 0x11, 0x22, 0x33, 0x44, 0x55, 0xAA, 0xBB, 0xCC, 0xDD, 0xEE, 0x0F }, bytes.Skip(2).Take(12));
                Assert.Equal((byte)'B', bytes[14]);
                Assert.Equal("SN1234", Encoding.ASCII.GetString(bytes, 16, 6));
                Assert.Equal("2026-12-13", Encoding.ASCII.GetString(bytes, 31, 10));
                byte[] covered = bytes.Skip(2).Take(40).ToArray();
                Assert.Equal(new CRC(CRC.CRCMode.CRC16_IBM).ComputeChecksumBytes(covered, covered.Length), bytes.Skip(42));
            }
        }

        [Fact]
        public void ProductConfigurationRuleIsParsedAndMatchedAgainstOrderCodes()
        {
            // The rule text is mask="datapoint;datapoint"="description".
            var rule = new ProductConfigurationRule("1MRK**A=\"LD0.GGIO1.Ena=1;LD0.GGIO2.Ena=0\"=\"Two inputs\"");
            Assert.Equal("1MRK**A", rule.OrderCodeMask);
            Assert.Equal(new[] { "LD0.GGIO1.Ena=1", "LD0.GGIO2.Ena=0" }, rule.DataPoints);
            Assert.Equal("Two inputs", rule.Description);
            // Each * matches exactly one character and the length must agree. Here 12 fills the
            // two stars, B differs from A, and a trailing X is one character too many. Text
            // without an equals sign throws.
            Assert.True(rule.OrderCodeMatches("1MRK12A"));
            Assert.False(rule.OrderCodeMatches("1MRK12B"));
            Assert.False(rule.OrderCodeMatches("1MRK12AX"));
            Assert.Throws<Exception>(() => new ProductConfigurationRule("no equal sign"));
        }

        [Fact]
        public void SwitchModeHelperMapsCodesAndNames()
        {
            // Codes are matched exactly, so a leading space gives Unknown. Names map back to
            // codes, and unknown names and Unknown both fall back to "1".
            Assert.Equal(SwitchMode.HSR, EthernetSwitchModeDiagnoseHelper.GetSwitchMode("2"));
            Assert.Equal(SwitchMode.Unknown, EthernetSwitchModeDiagnoseHelper.GetSwitchMode(" 2"));
            Assert.Equal("3", EthernetSwitchModeDiagnoseHelper.GetValue("PRP"));
            Assert.Equal("1", EthernetSwitchModeDiagnoseHelper.GetValue("bogus"));
            Assert.Equal("1", EthernetSwitchModeDiagnoseHelper.GetValue(SwitchMode.Unknown));
        }

        [Fact]
        public void LocalFileSystemExplorerListsAFolder()
        {
            using (var folder = new TestFolder())
            {
                folder.File("a.txt", "12345");
                folder.File("readme", "no extension");
                Directory.CreateDirectory(folder.File("sub"));
                var explorer = new LocalFileSystemExplorer();
                // Paths come back in full. GetFiles has no set order, hence the sort, and a file
                // without an extension is listed too.
                Assert.Equal(new[] { folder.File("sub") }, explorer.GetDirectories(folder.Path));
                Assert.Equal(new[] { folder.File("a.txt"), folder.File("readme") }, explorer.GetFiles(folder.Path).OrderBy(f => f));
                Assert.True(explorer.FileExists(folder.File("a.txt")));
                Assert.False(explorer.DirectoryExists(folder.File("a.txt")));
                // GetFileDetails lists only the two files, not the subfolder. Once sorted, the
                // first entry is a.txt with its 5 bytes.
                var details = explorer.GetFileDetails(folder.Path).OrderBy(d => d.FilePath).ToList();
                Assert.Equal(2, details.Count);
                Assert.Equal(5, details[0].Size);
                Assert.All(details, d => Assert.False(d.IsDirectory));
            }
        }
    }
}
