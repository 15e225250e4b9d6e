/*
 * Drives CoreFacade end to end against the device at Device.Host, whose remote files are checked
 * through the local folder Device.Root. It covers scripts, single commands, certificates, MMS,
 * firmware update, log and output files, abort, and the console program. Each test builds a fresh
 * facade through NewCore, which collects reported events in a list, accepts every SSL certificate
 * and sets the IP; the test then checks those events, the report text and files under Device.Root.
 * Process-wide state, such as the MMS folder variable and the static rule managers, is set or
 * reset inside the tests that use it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using TigerLoaderCore.PublicCore;
using TigerLoaderCoreUtils;
using Xunit;

namespace TigerLoader.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// An Open with connection name "ied", type FTPS, the number 30000, then user and password;
        /// every argument of a command is double-quoted.
        /// </summary>
        private static readonly string OpenAdmin = string.Format("Open \"ied\" \"FTPS\" \"30000\" \"{0}\" \"{1}\"", Device.User, Device.Password);

        /// <summary>
        /// The event and certificate handlers are attached before ClearReport and SetIP, so the
        /// events those calls raise are already collected.
        /// </summary>
        private static CoreFacade NewCore(List<string> events)
        {
            Assert.True(Directory.Exists(Device.Root));
            var core = new CoreFacade();
            core.ReportEventEvent += events.Add;
            core.AcceptSSLCertificateEvent += args => args.Valid = true;
            core.ClearReport();
            Assert.True(core.SetIP(Device.Host));
            return core;
        }

        private static string Script(TestFolder folder, params string[] commands)
        {
            // Writes a file with only a [Commands] section, one command a line; each call
            // overwrites script.txt in the same folder.
            return folder.File("script.txt", "[Commands]\n" + string.Join("\n", commands) + "\n");
        }

        [Fact]
        public void ScriptRunsFileOperationsOnTheDevice()
        {
            using (var folder = new TestFolder())
            {
                var events = new List<string>();
                CoreFacade core = NewCore(events);
                folder.File("hello.txt", "hello device");
                // A nested folder and a .bin file are made first, so that both the recursive
                // folder Delete and the wildcard Delete have something to remove.
                Directory.CreateDirectory(Path.Combine(Device.Root, "script", "old", "deeper"));
                File.WriteAllText(Path.Combine(Device.Root, "script", "old", "deeper", "x.txt"), "x");
                File.WriteAllText(Path.Combine(Device.Root, "script", "extra.bin"), "x");

                // Remote paths are given with both '/' and '\', and Rename's last argument is a
                // bare new name in the same folder. Local "sw" paths must resolve into the test
                // folder, since back.txt and win.txt are read from there.
                Assert.True(core.ExecuteScript(Script(folder, OpenAdmin,
                    "Put \"ied\" \"sw\\hello.txt\" \"/script/hello.txt\"",
                    "Dir \"ied\" \"/script\"",
                    "Exist \"ied\" \"/script/hello.txt\"",
                    "Rename \"ied\" \"/script/hello.txt\" \"renamed.txt\"",
                    "Get \"ied\" \"/script/renamed.txt\" \"sw/back.txt\"",
                    "Put \"ied\" \"sw\\hello.txt\" \"\\script\\win.txt\"",
                    "Exist \"ied\" \"\\script\\win.txt\"",
                    "Get \"ied\" \"\\script\\win.txt\" \"sw\\win.txt\"",
                    "Delete \"ied\" \"/script/old\"",
                    "Delete \"ied\" \"/script/*.bin\"",
                    "CheckConnection \"ied\"",
                    "Close \"ied\"")));

                Assert.Equal("hello device", File.ReadAllText(folder.File("back.txt")));
                Assert.Equal("hello device", File.ReadAllText(folder.File("win.txt")));
                // A wildcard Delete removes only the files that match the pattern.
                Assert.Equal(new[] { "renamed.txt", "win.txt" },
                    Directory.GetFileSystemEntries(Path.Combine(Device.Root, "script")).Select(Path.GetFileName).OrderBy(n => n));
                // The Dir listing must show hello.txt with its size, 12, which is the length of
                // "hello device".
                Assert.Contains(events, e => e.Contains("12 ") && e.Contains("hello.txt"));
                // Status is commands reached over commands in the script: here all 13 of 13.
                Assert.Equal("13/13", core.GetScriptExecutionStatus());
            }
        }

        [Fact]
        public void FailingCommandFailsTheScriptAndClosesTheConnection()
        {
            using (var folder = new TestFolder())
            {
                var events = new List<string>();
                CoreFacade core = NewCore(events);
                // Exist on a missing path makes the script fail at its second command.
                Assert.False(core.ExecuteScript(Script(folder, OpenAdmin,
                    "Exist \"ied\" \"/nothing/here.txt\"",
                    "Close \"ied\"")));
                // A missing parent folder means the path does not exist; it is no error.
                Assert.Contains(events, e => e.EndsWith("Info: Remote path /nothing/here.txt does not exist."));
                int failure = events.FindIndex(e => e.Contains("Command execution failed."));
                Assert.True(failure > 0);
                // After the failing command the open FTPS connection must still be closed.
                Assert.Contains(events.Skip(failure), e => e.Contains("Closing FTPSProvider connection... Done."));
                // The run stopped at command 2 of 3, so Close never ran.
                Assert.Equal("2/3", core.GetScriptExecutionStatus());

                // An unknown command name fails the script and is reported by name; a script with
                // no commands also fails.
                Assert.False(NewCore(events).ExecuteScript(Script(folder, "Close \"ied\"", "Bogus \"x\"")));
                Assert.Contains(events, e => e.Contains("Command Bogus not found."));
                Assert.False(NewCore(events).ExecuteScript(folder.File("empty.txt", "[Commands]\n")));
            }
        }

        [Fact]
        public void SingleCommandsAreValidatedAndRun()
        {
            var events = new List<string>();
            CoreFacade core = NewCore(events);
            // Validation accepts the lowercase name and three arguments for Open, while other
            // opens here pass up to six, so Open's later arguments are optional; the connection
            // type is not checked until execution.
            Assert.True(core.ValidateCommand("open \"a\" \"FTPS\" \"100\""));
            Assert.False(core.ValidateCommand("Bogus"));
            Assert.False(core.ValidateCommand("Close"));
            Assert.Contains(events, e => e.Contains("Command Close argument count mismatch. Should contain 1 attributes but contained 0."));
            Assert.False(core.ExecuteCommand("Open \"x\" \"TELNET\" \"100\""));
            Assert.Contains("Unknown connection type TELNET", core.GetReport());
            Assert.True(core.ExecuteCommand("SetOrdNum \"1MRK\""));
            Assert.Contains("Info: ", core.GetLastEvent());

            // The list must hold command names only: no inherited object methods and no property
            // getters or event add methods, whose names begin with get_ and add_.
            List<string> commands = core.GetSupportedCommands();
            Assert.Contains("FwUpdate", commands);
            Assert.Contains("CloseAll", commands);
            Assert.DoesNotContain("ToString", commands);
            Assert.DoesNotContain(commands, c => c.StartsWith("add_") || c.StartsWith("get_"));
        }

        [Fact]
        public void RefusedCertificateMakesOpenFail()
        {
            var events = new List<string>();
            CoreFacade core = NewCore(events);
            string subject = null;
            // This handler runs after NewCore's accepting one and sets Valid back to false, so the
            // last handler's answer is what counts.
            core.AcceptSSLCertificateEvent += args => { subject = args.Certificate.Subject; args.Valid = false; };
            Assert.False(core.ExecuteCommand(OpenAdmin));
            Assert.Equal("CN=IED stand-in", subject);
            Assert.False(core.SSLCertificateValid);
            Assert.Contains(events, e => e.Contains("Warning: SSL certificate is not valid."));

            // With no handler to accept it, the certificate is refused.
            var unattended = new CoreFacade();
            Assert.True(unattended.SetIP(Device.Host));
            Assert.False(unattended.ExecuteCommand(OpenAdmin));
            Assert.False(unattended.SSLCertificateValid);
        }

        [Fact]
        public void FactoryOpensWithOneTimePassword()
        {
            var events = new List<string>();
            CoreFacade core = NewCore(events);
            // With a last argument of true, the open succeeds even though the password is only a
            // dash; with false and a made-up password, it fails.
            Assert.True(core.ExecuteCommand("Open \"f\" \"FTPS\" \"30000\" \"FACTORY\" \"-\" \"true\""));
            Assert.True(core.SSLCertificateValid);
            Assert.True(core.ExecuteCommand("Close \"f\""));
            Assert.False(core.ExecuteCommand("Open \"f\" \"FTPS\" \"30000\" \"FACTORY\" \"guess\" \"false\""));
        }

        [Fact]
        public void MmsVariablesAreWrittenAndRead()
        {
            using (var folder = new TestFolder())
            {
                // The file uses the LD/variable=value lines that the MMS connection reads from the
                // folder this variable names, and the variable must be set before Open because
                // Connect reads it then.
                folder.File("variables.txt", "LD0/LLN0$Mod$stVal=1\nLD0/LPHD1$PhyNam$serNum=T1\n");
                Environment.SetEnvironmentVariable("TIGERLOADER_MMS_DIR", folder.Path);
                var events = new List<string>();
                CoreFacade core = NewCore(events);
                Assert.True(core.ExecuteCommand("Open \"m\" \"MMS\" \"5000\" \"IED1\""));
                Assert.True(core.ExecuteCommand("Write \"m\" \"LD0/LLN0$Mod$stVal\" \"5\""));
                Assert.True(core.ExecuteCommand("Read \"m\" \"LD0/LLN0$Mod$stVal\""));
                Assert.Contains(events, e => e.EndsWith("Info: LD0/LLN0$Mod$stVal = 5"));
                // An unknown variable fails; a data point with no '/' fails as well, since it
                // cannot be split into logical device and variable.
                Assert.False(core.ExecuteCommand("Read \"m\" \"LD0/LLN0$Nothing\""));
                Assert.False(core.ExecuteCommand("Read \"m\" \"NoDevice\""));
                Assert.True(core.ExecuteCommand("Close \"m\""));
                // The written value must be saved back into variables.txt.
                Assert.Contains("LD0/LLN0$Mod$stVal=5", File.ReadAllText(folder.File("variables.txt")));

                Environment.SetEnvironmentVariable("TIGERLOADER_MMS_DIR", null);
                // With the variable cleared, Connect finds no folder, so Open fails.
                Assert.False(core.ExecuteCommand("Open \"m\" \"MMS\" \"5000\" \"IED1\""));
            }
        }

        [Fact]
        public void FirmwareUpdateSendsGeneratedFlashAndEeprom()
        {
            using (var folder = new TestFolder())
            {
                // The rule managers are static and this script fills them, so they are reset
                // before and after the test to keep its rules out of other tests.
                PlusCodeRuleManager.Reset();
                ProductConfigurationRuleManager.Reset();
                folder.File("app.bin", "application image");
                folder.File("flash.txt", "shipped flash");
                // Each FILE line maps a local source to a remote target. The flash and EEPROM
                // targets must receive generated content, while the local flash.txt stays
                // unchanged and no local eeprom.bin is created.
                string update = folder.File("update.txt",
                    "UPDATE=app\nPORT=Rear\nFILE=flash.txt->/fw/flash.txt\nFILE=eeprom.bin->/fw/eeprom7.txt\nFILE=sw\\app.bin->/fw/app.bin\nEND\n");
                string prodInfo = folder.File("prodinfo.txt",
                    "HwRevision;LHMI;h;A\nSerialNumber;LHMI;s;L01\nMAC1;CPU;a;00-1A-2B-3C-4D-5E\nMAC2;CPU;b;00-1A-2B-3C-4D-5F\nHwRevision;CPU;c;C\nSerialNumber;CPU;d;T99\nProductionDate;CPU;e;2026-12-01\n");
                // Plus code B01 has a rule and Z99 has none, and the mask FW** matches order
                // number FW12, so both rule values can reach the flash file.
                File.WriteAllText(folder.File("script.txt"),
                    "[Commands]\n" + OpenAdmin + "\nMkDir \"ied\" \"/fw\"\nFwUpdate \"ied\"\nClose \"ied\"\n" +
                    "[PlusCodeRules]\nB01=\"LD0.B=1\"\n[ProductConfigurationRules]\nFW**=\"LD0.O=1\"=\"order\"\n");

                var events = new List<string>();
                CoreFacade core = NewCore(events);
                var progress = new List<int>();
                core.UpdateProgressEvent += progress.Add;
                Assert.True(core.SetOrdNum("FW12"));
                Assert.True(core.SetPlusCode("B01;Z99"));
                Assert.True(core.SetProdInfo(prodInfo));
                Assert.True(core.SetUpdateInstructions(update));
                Assert.True(core.SetReportFwUpdateProgress());
                // A missing EEPROM file is refused without stopping the settings made before or
                // the script after.
                Assert.False(core.SetEeprom(folder.File("missing.bin")));
                Assert.True(core.ExecuteScript(folder.File("script.txt")));

                // Three FILE lines give integer percentages 100 × 1/3 = 33, 100 × 2/3 = 66 and
                // 100, so the values are cut down, not rounded.
                Assert.Equal(new[] { 33, 66, 100 }, progress);
                string flash = File.ReadAllText(Path.Combine(Device.Root, "fw", "flash.txt"));
                Assert.Contains("LD0.LPHD1.PhyNam.eOrdNum=FW12", flash);
                Assert.Contains("LD0.O=1", flash);
                byte[] eeprom = File.ReadAllBytes(Path.Combine(Device.Root, "fw", "eeprom7.txt"));
                Assert.Equal(44, eeprom.Length);
                Assert.Equal(0x5F, eeprom[13]);
                // The CPU's hardware revision and serial number, not the LHMI module's.
                Assert.Equal((byte)'C', eeprom[14]);
                Assert.Equal("T99", System.Text.Encoding.ASCII.GetString(eeprom, 16, 3));
                Assert.Equal("shipped flash", File.ReadAllText(folder.File("flash.txt")));
                Assert.False(File.Exists(folder.File("eeprom.bin")));
                Assert.Equal("application image", File.ReadAllText(Path.Combine(Device.Root, "fw", "app.bin")));

                // A fresh facade has no connection named ied open, so FwUpdate on its own fails.
                Assert.False(NewCore(events).ExecuteCommand("FwUpdate \"ied\""));
                PlusCodeRuleManager.Reset();
                ProductConfigurationRuleManager.Reset();
            }
        }

        [Fact]
        public void LogAndOutputFilesSilentAndDebugModes()
        {
            // The log and output file paths stay set for the rest of the run, so they are kept.
            string log = Path.Combine(Path.GetTempPath(), "tl-log-" + Guid.NewGuid().ToString("N") + ".txt");
            string output = Path.ChangeExtension(log, ".out");
            using (var folder = new TestFolder())
            {
                var events = new List<string>();
                CoreFacade core = NewCore(events);
                Assert.True(core.SetLogfile(log));
                Assert.True(core.SetOutputFile(output));
                // An output file in a folder that does not exist is refused and reported, and the
                // output file set before stays in use.
                Assert.False(core.SetOutputFile(Path.Combine(folder.Path, "nodir", "out.txt")));
                Assert.Contains(events, e => e.Contains("Failed to set output file."));
                Assert.True(core.SetSilent());
                Assert.True(core.SetDebug());
                Assert.True(core.ExecuteScript(Script(folder, OpenAdmin, "Close \"ied\"")));

                string text = File.ReadAllText(output);
                // Every event from the moment the output file was set must also be written to that
                // file, and debug mode adds the FTP dialogue, such as the USER line.
                Assert.All(events.Skip(events.FindIndex(e => e.Contains("Set output file"))), e => Assert.Contains(e, text));
                Assert.Contains("> USER " + Device.User, text);
                // In these modes a command's result reads "1/2 ... OK", without the command text.
                Assert.Contains(events, e => e.EndsWith("Info: 1/2 ... OK"));
                Assert.DoesNotContain(events, e => e.Contains("1/2 Open"));
                Assert.EndsWith("Overall result: SUCCESS", File.ReadAllText(log).TrimEnd());

                // A new facade keeps writing to the same log, so a failing script changes the last
                // line to FAILED.
                Assert.False(NewCore(events).ExecuteScript(Script(folder, "Close \"none\"")));
                Assert.EndsWith("Overall result: FAILED", File.ReadAllText(log).TrimEnd());
            }
        }

        [Fact]
        public void ReportStatusAndAbort()
        {
            using (var folder = new TestFolder())
            {
                var events = new List<string>();
                CoreFacade core = NewCore(events);
                core.SetOrdNum("X");
                Assert.Contains("Set order number: X ... OK", core.GetReport());
                // GetLastEvent gives the latest event with its Info: prefix and a trailing
                // newline.
                Assert.EndsWith("Info: Set order number: X ... OK" + Environment.NewLine, core.GetLastEvent());
                core.ClearReport();
                Assert.Equal(string.Empty, core.GetReport());

                // With the abort flag set before the run, no command runs: the status stays empty
                // and the order number is not set.
                core.AbortScriptExecution = true;
                Assert.False(core.ExecuteScript(Script(folder, "SetOrdNum \"Y\"")));
                Assert.Equal(string.Empty, core.GetScriptExecutionStatus());
                Assert.DoesNotContain("Set order number: Y", core.GetReport());

                // A second script file is parsed and run, not the first one again.
                core.AbortScriptExecution = false;
                Assert.True(core.ExecuteScript(folder.File("second.txt", "[Commands]\nSetOrdNum \"B\"\n")));
                Assert.Contains("1/1 SetOrdNum \"B\" ... OK", core.GetReport());
            }
        }

        [Fact]
        public void ProgramRunsAScriptAndReturnsExitCodes()
        {
            Assert.True(Directory.Exists(Device.Root));
            using (var folder = new TestFolder())
            {
                string script = Script(folder, OpenAdmin, "Exist \"ied\" \"/\"", "Close \"ied\"");
                // A script path gives SUCCESS, while an Exist sent through -command with no Open
                // first gives FAILED. An unknown option, -ip with no value, or a missing -prodinfo
                // file gives FATAL_ERROR.
                Assert.Equal(ExitCodes.SUCCESS, RunProgram("-ip " + Device.Host + " \"" + script + "\""));
                Assert.Equal(ExitCodes.FAILED, RunProgram("-ip " + Device.Host + " -command \"Exist \\\"ied\\\" \\\"/\\\"\""));
                Assert.Equal(ExitCodes.FATAL_ERROR, RunProgram("-bogus"));
                Assert.Equal(ExitCodes.FATAL_ERROR, RunProgram("-ip"));
                Assert.Equal(ExitCodes.FATAL_ERROR, RunProgram("-prodinfo \"" + folder.File("missing.txt") + "\" \"" + script + "\""));
            }
        }

        /// <summary>
        /// Starts the built TigerLoader.exe under mono with the given arguments and returns its
        /// exit code.
        /// </summary>
        private static int RunProgram(string arguments)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TigerLoader.exe");
            using (var process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            }))
            {
                // Both redirected streams are read to the end before waiting, so the process is
                // not held up writing output that nobody reads.
                process.StandardOutput.ReadToEnd();
                process.StandardError.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
