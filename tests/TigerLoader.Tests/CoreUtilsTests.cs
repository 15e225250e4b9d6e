/*
 * Exercises the core utility layer without a device. A sectioned script is split into a priority,
 * commands and rule lists, and command lines are tokenized and rebuilt. Plus-code and
 * product-configuration rules expand an order number and plus codes into flash option lines,
 * product info text becomes a binary EEPROM image and is read back, and IED infos round-trip
 * through a file. Several of these types keep static state, so the rule managers are reset before
 * and after use. Each Assert.Throws<Exception> passes only if exactly System.Exception is thrown,
 * not a subclass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TigerLoaderCoreUtils;
using Xunit;

namespace TigerLoader.Tests
{
    public class CoreUtilsTests
    {
        [Fact]
        public void ScriptFileIsParsedIntoItsSections()
        {
            using (var folder = new TestFolder())
            {
                var parser = new ScriptParser();
                // The blank line after the priority value is not kept as a command, and each rule
                // line is stored verbatim, quotes included.
                parser.ParseScriptFile(folder.File("script.txt",
                    "[Priority]\n3\n\n[Commands]\nSetIP \"127.0.0.1\"\nCloseAll\n[PlusCodeRules]\nA01=\"LD0.X=1;LD0.Y=2\"\n" +
                    "[ProductConfigurationRules]\n1MRK*=\"LD0.Z=1\"=\"Desc\"\n"));
                Assert.Equal(3, parser.Priority);
                Assert.Equal(new[] { "SetIP \"127.0.0.1\"", "CloseAll" }, parser.Commands);
                Assert.Equal(new[] { "A01=\"LD0.X=1;LD0.Y=2\"" }, parser.PlusCodeRules);
                Assert.Equal(new[] { "1MRK*=\"LD0.Z=1\"=\"Desc\"" }, parser.ProductConfigurationRules);
                Assert.True(parser.CommandsExist && parser.PlusCodeRulesExist && parser.ProductConfigurationRulesExist);

                // The same parser is reused, so this checks that a second parse replaces the
                // earlier state. Sections that are present but hold only blank lines report
                // nothing, and a missing [Priority] section leaves Priority null instead of the
                // earlier 3.
                parser.ParseScriptFile(folder.File("empty.txt", "[Commands]\n\n[PlusCodeRules]\n"));
                Assert.False(parser.CommandsExist);
                Assert.False(parser.PlusCodeRulesExist);
                Assert.Null(parser.Priority);

                // A line that comes before any section header is rejected.
                Assert.Throws<Exception>(() => parser.ParseScriptFile(folder.File("bad.txt", "SetIP x\n")));
            }
        }

        [Fact]
        public void CommandLineIsParsedAndTurnedBack()
        {
            // Command names are matched against a static list of supported commands, so
            // registering Put here lasts for the rest of the run.
            InfoManager.AddSupportedCommand("Put");
            // The expected results show the tokenizing rules. The name takes the registered
            // spelling, and a quoted argument keeps its spaces. Outside quotes a backslash-quote
            // yields a literal quote (CN3340"LLN0). Inside quotes a backslash before the closing
            // quote stays a backslash (c:\), while the quote still ends the argument.
            var command = new Command("put \"sw\\my file.txt\" /flash/a.txt CN3340\\\"LLN0 \"c:\\\"");
            Assert.Equal("Put", command.CommandName);
            Assert.Equal(new[] { "sw\\my file.txt", "/flash/a.txt", "CN3340\"LLN0", "c:\\" }, command.Arguments);
            // FullCommandLine rebuilds the line by quoting every argument, without escaping the
            // quote inside the third one.
            Assert.Equal("Put \"sw\\my file.txt\" \"/flash/a.txt\" \"CN3340\"LLN0\" \"c:\\\"", command.FullCommandLine);
            // An unregistered name is kept as written rather than rejected.
            Assert.Equal("NoSuchCommand", new Command("NoSuchCommand a").CommandName);

            // Each script line becomes its own Command, in the same order.
            var manager = new CommandManager(new List<string> { "Put a b", "Put c d" });
            Assert.Equal(2, manager.Commands.Count);
            Assert.Equal(new[] { "c", "d" }, manager.Commands[1].Arguments);
            var scripts = new ProductionScriptManager(new List<string> { "line 1", "line 2" });
            Assert.Equal("line 2", scripts.ProductionScriptLines[1].ScriptLine);
        }

        [Fact]
        public void FlashIsGeneratedFromOrderNumberAndPlusCodesAndReadBack()
        {
            using (var folder = new TestFolder())
            {
                // Rules left by other tests are cleared first, and again at the end, because the
                // managers are static.
                PlusCodeRuleManager.Reset();
                ProductConfigurationRuleManager.Reset();
                // A * in a mask matches one character, so A0* covers A05, while C01 must match
                // exactly.
                PlusCodeRuleManager.ParsePlusCodeRules(new List<string> { "A0*=\"LD0.A=1;LD0.B=1\"", "C01=\"LD0.C=1\"" });
                string log;
                // A05 adds A and B and C01 adds C. X99 matches no rule, so it is skipped with a
                // log line rather than failing the save.
                FlashGenerator.SaveFlash(folder.File("flash.txt"), "ORD1", new List<string> { "A05", "X99", "C01" }, out log);
                Assert.Contains("Plus code X99 ignored", log);

                // The order number and the option lines come back in the order the plus codes were
                // given.
                var flash = new Flash(FlashGenerator.ParseFlashContent(folder.File("flash.txt"), out log));
                Assert.Equal("ORD1", flash.OrderNumber);
                Assert.Equal(new[] { "LD0.A=1", "LD0.B=1", "LD0.C=1" }, flash.Options);

                // An unknown plus code gives an empty value list from one lookup but an exception
                // from the other.
                Assert.Empty(PlusCodeRuleManager.GetPlusCodeRuleValues("Z00"));
                Assert.Throws<Exception>(() => PlusCodeRuleManager.GetPlusCodeRule("Z00"));
                PlusCodeRuleManager.Reset();
            }
        }

        [Fact]
        public void ProductConfigurationRulesAddOrderNumberAndPlusCodeValues()
        {
            using (var folder = new TestFolder())
            {
                PlusCodeRuleManager.Reset();
                ProductConfigurationRuleManager.Reset();
                // Each rule is mask="datapoints"="description". The masks are chosen so that both
                // the order number and the plus code can match more than one rule.
                ProductConfigurationRuleManager.ParseProductConfigurationRules(new List<string>
                {
                    "PCR**=\"LD0.P=1;LD0.Q=1\"=\"all PCR\"",
                    "PCR1*=\"LD0.R=1\"=\"PCR1\"",
                    "PC*=\"LD0.S=1\"=\"plus code\"",
                    "P**=\"LD0.T=1\"=\"second plus code rule\""
                });
                string log;
                FlashGenerator.SaveFlash(folder.File("flash.txt"), "PCR12", new List<string> { "PC7" }, out log);
                var flash = new Flash(File.ReadAllText(folder.File("flash.txt")));
                // PC7 matches both PC* and P**, but only S, from the first, is expected. The order
                // number PCR12 matches PCR** and PCR1*, giving P and Q and then R. Plus-code
                // values are expected before order-number values.
                Assert.Equal(new[] { "LD0.S=1", "LD0.P=1", "LD0.Q=1", "LD0.R=1" }, flash.Options);
                ProductConfigurationRuleManager.Reset();
            }
        }

        [Fact]
        public void EepromIsGeneratedFromProductInfoAndReadBack()
        {
            using (var folder = new TestFolder())
            {
                // Each line is name;category;variable;value, and these five entries fill the
                // EEPROM fields asserted below.
                string prodInfo = folder.File("prodinfo.txt",
                    "MAC1;CPU;LD0.MAC1;00-1A-2B-3C-4D-5E\nMAC2;CPU;LD0.MAC2;00-1A-2B-3C-4D-5F\nHwRevision;CPU;LD0.HwRev;C\n" +
                    "SerialNumber;CPU;LD0.Ser;T123456\nProductionDate;GeneralInfo;LD0.PD;2026-12-01\n");
                EepromGenerator.SaveEeprom7(folder.File("eeprom7.txt"), prodInfo);
                // Setting Content makes the generator decode these bytes. CPUEepromObject and
                // UpdateProdInfoManager both read from it, so it must be set first.
                EepromGenerator.Content = File.ReadAllBytes(folder.File("eeprom7.txt"));

                CPUEeprom eeprom = EepromGenerator.CPUEepromObject;
                Assert.Equal("00-1A-2B-3C-4D-5F", eeprom.FrontPortMAC2);
                Assert.Equal("C", eeprom.HwRevision);
                Assert.Equal("2026-12-01", eeprom.ProductionDate);
                Assert.False(EepromGenerator.ContainsDefaultValues(eeprom));

                EepromGenerator.UpdateProdInfoManager();
                Assert.Equal("00-1A-2B-3C-4D-5E", EepromGenerator.ProdInfoManager.MAC1);
                // The serial number comes back padded with NUL characters, hence the trim.
                Assert.Equal("T123456", EepromGenerator.ProdInfoManager.IEDSerialNumber.TrimEnd('\0'));

                // An EEPROM whose fields hold the filler values shown here counts as default,
                // while the one just read does not.
                Assert.True(EepromGenerator.ContainsDefaultValues(new CPUEeprom
                {
                    RearPortMAC1 = "00-00-00-00-00-00", FrontPortMAC2 = "00-00-00-00-00-00", HwRevision = "X",
                    SerialNumber = "XXXXXXXXXXXX\0\0", ProductionDate = "YYYY-MM-DD"
                }));

                // Product info without MAC lines makes the save throw, and no output file is left
                // behind.
                Assert.Throws<Exception>(() => EepromGenerator.SaveEeprom7(folder.File("e.txt"), folder.File("nomac.txt", "HwRevision;CPU;x;C\n")));
                Assert.False(File.Exists(folder.File("e.txt")));
            }
        }

        [Fact]
        public void IedInfoIsSavedParsedAndReported()
        {
            using (var folder = new TestFolder())
            {
                var manager = new IEDInfoManager();
                manager.AddIEDInfo(new IEDInfo(InfoName.SerialNumber, InfoCategory.CPU, "LD0.Ser", "T1"));
                manager.AddIEDInfo(new IEDInfo(InfoName.ModuleBOM, InfoCategory.Slot3XGGIO100, "LD3.BOM", "No such variable."));
                manager.AddIEDInfo(new IEDInfo(InfoName.ID, InfoCategory.LHMI, "LD1.ID", "ID7"));
                manager.SaveIEDInfosToFile(folder.File("infos.txt"));

                var loaded = new IEDInfoManager();
                loaded.ParseIEDInfosFromFile(folder.File("infos.txt"));
                // Lookups go by variable name, and an unknown variable throws instead of returning
                // null.
                Assert.Equal("T1", loaded.GetIEDInfo("LD0.Ser").Value);
                Assert.Equal(InfoName.ID, loaded.GetIEDInfo("LD1.ID").Info);
                // The ModuleBOM info is still stored, yet InfosAvailable reports false for its
                // category while its value is "No such variable.".
                Assert.Single(loaded.GetIEDInfos(InfoCategory.Slot3XGGIO100));
                Assert.True(loaded.InfosAvailable(InfoCategory.CPU));
                Assert.False(loaded.InfosAvailable(InfoCategory.Slot3XGGIO100));
                Assert.Throws<Exception>(() => loaded.GetIEDInfo("LD9.None"));

                // SaveIEDInfo writes a readable report under bracketed category headings, with
                // lines ending in ": value".
                loaded.SaveIEDInfo(folder.File("report.txt"));
                string report = File.ReadAllText(folder.File("report.txt"));
                Assert.Contains("[CPU]", report);
                Assert.Contains(": T1", report);

                // Slot3XGGIO100 gives index 3, and Slot1XAGGIO120 gives logical node XAGGIO120 and
                // connector X120. A non-slot category such as CPU throws.
                Assert.Equal(3, loaded.GetSlotIndex(InfoCategory.Slot3XGGIO100));
                Assert.Equal("XAGGIO120", loaded.GetSlotLN(InfoCategory.Slot1XAGGIO120));
                Assert.Equal("X120", loaded.GetSlotConnection(InfoCategory.Slot1XAGGIO120));
                Assert.Throws<Exception>(() => loaded.GetSlotIndex(InfoCategory.CPU));

                // A line with three fields instead of four fails the whole parse.
                File.WriteAllText(folder.File("bad.txt"), "SerialNumber;CPU;only three\n");
                Assert.Throws<Exception>(() => loaded.ParseIEDInfosFromFile(folder.File("bad.txt")));
            }
        }

        [Fact]
        public void ModeCommandHelpersGiveDefaultsAndRejectUnknownModes()
        {
            // The mode is matched regardless of case. Bootloader gets a fixed default address
            // whatever the current one, Application keeps the current address, and anything else
            // throws with a message naming the bad argument.
            Assert.Equal("192.168.2.10", CommandUtils.GetDefaultIPForModeCommand("10.0.0.5", "Bootloader"));
            Assert.Equal("10.0.0.5", CommandUtils.GetDefaultIPForModeCommand("10.0.0.5", "APPLICATION"));
            var error = Assert.Throws<Exception>(() => CommandUtils.GetDefaultIPForModeCommand("10.0.0.5", "service"));
            Assert.Contains("service is not a valid first argument", error.Message);
            Assert.Equal("90", CommandUtils.GetSecondArgumentForModeCommand());
            // The third argument depends on the address passed in: false for the first one here,
            // true for the other.
            Assert.Equal("false", CommandUtils.GetThirdArgumentForModeCommand("192.168.0.254"));
            Assert.Equal("true", CommandUtils.GetThirdArgumentForModeCommand("10.0.0.5"));
        }
    }
}
