/*
 * Exercises the AlmeLin library: LoggingManager (levels, reuse of loggers, save and reopen, the
 * error mail), two Windows Forms views, the IP, MAC and file size helpers, the update manager,
 * barcode parsing and variant material codes. LoggingManager holds static settings, so each test
 * that logs first sets logger type, level and file path through SetUpLogging before calling
 * GetLogger. Files a test needs are written into a TestFolder scoped by a using block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Windows.Forms;
using AlmeLin.Converters;
using AlmeLin.Logging;
using AlmeLin.Logging.Interfaces;
using AlmeLin.Logging.LogEvents;
using AlmeLin.Logging.Loggers;
using AlmeLin.Network;
using AlmeLin.Objects.Barcode;
using AlmeLin.Reporting;
using AlmeLin.Update;
using AlmeLin.UserControls;
using AlmeLin.Variants.Objects;
using Xunit;

namespace TigerLoader.Tests
{
    public class AlmeLinTests
    {
        /// <summary>
        /// Sets all three static logging settings together so that nothing is left over from a
        /// previous test; a null logFile is passed on unchanged for loggers that get no file.
        /// </summary>
        private static void SetUpLogging(LoggerType type, LogEventType level, string logFile = null)
        {
            LoggingManager.LoggerType = type;
            LoggingManager.LogLevel = level;
            LoggingManager.LogFilepath = logFile;
        }

        [Fact]
        public void LoggersKeepEventsAtOrAboveTheirLevel()
        {
            using (var folder = new TestFolder())
            {
                // Clears the private static _loggerType through reflection so GetLogger sees no
                // logger type set, and the test expects GetLogger to throw in that state.
                typeof(LoggingManager).GetField("_loggerType", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                Assert.Throws<Exception>(() => LoggingManager.GetLogger(typeof(FileLogger)));

                SetUpLogging(LoggerType.FileLogger, LogEventType.WARNING, folder.File("app.log"));
                ILogger logger = LoggingManager.GetLogger(typeof(FileLogger));
                // A second request for the same type must give back the same instance, so the
                // Logged handler and the counts below belong to one logger.
                Assert.Same(logger, LoggingManager.GetLogger(typeof(FileLogger)));
                int logged = 0;
                logger.Logged += (s, e) => logged++;
                logger.Log(new DebugLogEvent("debug"));
                logger.Log(new InfoLogEvent("info"));
                logger.Log(new WarningLogEvent("warning"));
                logger.Log(new FatalLogEvent("fatal", new InvalidOperationException("boom")));

                // The level is WARNING, so the debug and info events are dropped: of four events
                // only the warning and the fatal one raise Logged, are kept, and become the file's
                // two lines, the fatal line carrying the exception message.
                Assert.Equal(2, logged);
                Assert.Equal(new[] { "warning", "fatal" }, logger.LoggedEvents.Select(e => e.Description));
                Assert.Single(logger.GetLoggedEvents(LogEventType.FATAL));
                string[] lines = File.ReadAllLines(folder.File("app.log"));
                Assert.Equal(2, lines.Length);
                Assert.Contains("FATAL", lines[1]);
                Assert.Contains("boom", lines[1]);

                SetUpLogging(LoggerType.CommandLineLogger, LogEventType.DEBUG);
                ILogger console = LoggingManager.GetLogger(typeof(CommandLineLogger));
                console.Log(new DebugLogEvent("debug"));
                Assert.Single(console.LoggedEvents);
                // Through LoggerReporter the source is still the method that logged.
                LoggerReporter.LogDebug(console, "reported");
                // Index 1 is the event added through LoggerReporter; its Source must end with this
                // test method's name, not with LoggerReporter's.
                Assert.EndsWith(".LoggersKeepEventsAtOrAboveTheirLevel", console.LoggedEvents[1].Source);

                SetUpLogging(LoggerType.FileLogger, LogEventType.DEBUG);
                // The logger type is FileLogger but no log file path is set, and the test expects
                // GetLogger to throw for this new source type.
                Assert.Throws<Exception>(() => LoggingManager.GetLogger(typeof(DebugLogger)));
            }
        }

        [Fact]
        public void SavedLogOpensWithTheSameEvents()
        {
            using (var folder = new TestFolder())
            {
                SetUpLogging(LoggerType.DebugLogger, LogEventType.INFO);
                // The argument is the source type the logger is kept under; after reopening, the
                // test picks the logger back out by that type's name.
                ILogger logger = LoggingManager.GetLogger(typeof(AlmeLinTests));
                logger.Log(new InfoLogEvent("saved info"));
                Exception cause;
                // Throwing and catching fills in the stack trace, which the reopened event's
                // message must contain.
                try { throw new InvalidOperationException("cause"); }
                catch (Exception ex) { cause = ex; }
                logger.Log(new ErrorLogEvent("saved error", cause));
                LoggingManager.Save(folder.File("log.xml"));

                // Open gives every saved logger, and loggers from earlier tests may still be held
                // in the static manager, so Single selects the one kept under this test's type.
                ILogger opened = LoggingManager.Open(folder.File("log.xml")).Single(l => l.SourceType == typeof(AlmeLinTests).ToString());
                Assert.Equal(LoggerType.DebugLogger, opened.Type);
                Assert.Equal(LogEventType.INFO, opened.LogLevel);
                Assert.Equal(logger.LoggedEvents.Select(e => e.Source + e.Description), opened.LoggedEvents.Select(e => e.Source + e.Description));
                // Index 1 is the error event, since level INFO kept both events.
                Assert.IsType<ErrorLogEvent>(opened.LoggedEvents[1]);
                // The whole exception text: its type, message and stack trace.
                Assert.Equal(cause.ToString(), opened.LoggedEvents[1].Exception.Message);
                Assert.Contains("SavedLogOpensWithTheSameEvents", opened.LoggedEvents[1].Exception.Message);
                // Timestamps must come back exactly equal after the XML round trip.
                Assert.Equal(logger.LoggedEvents[0].Timestamp, opened.LoggedEvents[0].Timestamp);
            }
        }

        [Fact]
        public void ErrorReportIsSentThroughSimpleMapi()
        {
            using (var folder = new TestFolder())
            {
                // The mail is expected as a file named mail-* in the folder this setting names,
                // which the test reads back below.
                Environment.SetEnvironmentVariable("TIGERLOADER_MAIL_DIR", folder.Path);
                LoggingManager.Recipients = null;
                Assert.Throws<Exception>(() => LoggingManager.Send("TigerLoader", new List<string>()));

                LoggingManager.Recipients = new List<string> { "support@example.com" };
                string attachment = folder.File("log.xml", "<Loggers />");
                // This send succeeds and writes the one mail file; the next send names an
                // attachment that does not exist, fails with MAPI_E_ATTACHMENT_NOT_FOUND, and must
                // not add a second file, as Single below checks.
                LoggingManager.Send("TigerLoader", new List<string> { attachment });
                Assert.Contains("MAPI_E_ATTACHMENT_NOT_FOUND", Assert.Throws<Exception>(() =>
                    LoggingManager.Send("TigerLoader", new List<string> { folder.File("missing.xml") })).Message);

                string mail = File.ReadAllText(Directory.GetFiles(folder.Path, "mail-*").Single());
                // The recipient is written as a display name followed by its SMTP address, and the
                // subject is the program name followed by "error report".
                Assert.Contains("To: support@example.com <SMTP:support@example.com>", mail);
                Assert.Contains("Subject: TigerLoader error report", mail);
                Assert.Contains("Attachment: " + attachment, mail);
                Assert.Contains("AlmeLin ", mail);

                // Once the setting is cleared, Send must fail with MAPI_E_FAILURE; clearing it
                // also keeps this setting out of later tests.
                Environment.SetEnvironmentVariable("TIGERLOADER_MAIL_DIR", null);
                Assert.Contains("MAPI_E_FAILURE", Assert.Throws<Exception>(() => LoggingManager.Send("TigerLoader", new List<string>())).Message);
            }
        }

        [Fact]
        public void ViewsOnAFormGiveTheirSelection()
        {
            SetUpLogging(LoggerType.DebugLogger, LogEventType.ERROR);
            using (var form = new Form())
            {
                var nicView = new NICView();
                var modeView = new IEDModeView();
                form.Controls.Add(nicView);
                form.Controls.Add(modeView);
                form.Show();
                nicView.InitializeNICManagement();

                // The expected choice is the first interface that is up, supports IPv4 and is not
                // loopback, or null when there is none; the view must select the same one.
                NetworkInterface first = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n =>
                    n.OperationalStatus == OperationalStatus.Up && n.Supports(NetworkInterfaceComponent.IPv4) && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
                Assert.Equal(first == null ? null : first.Name, nicView.SelectedNIC == null ? null : nicView.SelectedNIC.Name);

                // A new mode view starts in Bootloader mode.
                Assert.Equal(IEDModeView.IEDMode.Bootloader, modeView.SelectedMode);
                modeView.SelectedMode = IEDModeView.IEDMode.Application;
                Assert.Equal(IEDModeView.IEDMode.Application, modeView.SelectedMode);
                form.Close();
            }
        }

        [Fact]
        public void NetworkAndSizeHelpers()
        {
            // A dotted address needs four parts, and each part must be at most 255.
            Assert.True(IPUtils.IsValidIPAddress("192.168.2.10"));
            Assert.False(IPUtils.IsValidIPAddress("192.168.2"));
            Assert.False(IPUtils.IsValidIPAddress("192.168.2.300"));
            IPAddress mask = IPAddress.Parse("255.255.255.0");
            Assert.Equal(IPAddress.Parse("10.1.2.0"), IPUtils.GetNetworkAddress(IPAddress.Parse("10.1.2.77"), mask));
            Assert.True(IPUtils.IsInSameSubnet(IPAddress.Parse("10.1.2.1"), IPAddress.Parse("10.1.2.254"), mask));
            Assert.False(IPUtils.IsInSameSubnet(IPAddress.Parse("10.1.2.1"), IPAddress.Parse("10.1.3.1"), mask));
            // An IPv6 mask against an IPv4 address must give ArgumentException.
            Assert.Throws<ArgumentException>(() => IPUtils.GetNetworkAddress(IPAddress.Parse("10.1.2.1"), IPAddress.IPv6Loopback));
            // Every 127.0.0.x answers, so the search goes round once and gives up.
            Assert.Throws<TimeoutException>(() => IPUtils.FindNextFreeIPAddress(IPAddress.Parse("127.0.0.1")));

            // With true, the six pairs must be joined by dashes, and upper or lower case both
            // pass; the same twelve digits without dashes fail with true but pass with false.
            // Three pairs, seven pairs or a leading non-hex character are rejected.
            Assert.True(MACUtils.IsValidMAC("00-1a-2B-3c-4D-5e", true));
            Assert.False(MACUtils.IsValidMAC("001A2B3C4D5E", true));
            Assert.True(MACUtils.IsValidMAC("001A2B3C4D5E", false));
            Assert.False(MACUtils.IsValidMAC("00-1A-2B", false));
            Assert.False(MACUtils.IsValidMAC("02-4F-A1-9C-00-7E-99", true));
            Assert.False(MACUtils.IsValidMAC("x001A2B3C4D5E", false));

            // Values below 1024 stay in bytes; 1536 is 1.5 × 1024, giving "1.5 KB" once a
            // culture's decimal comma is replaced, and 2 × 1024³ gives "2 GB" with no decimals for
            // a whole value.
            Assert.Equal("1023 Bytes", FileSizeConverter.ToFileSize(1023));
            Assert.Equal("1.5 KB", FileSizeConverter.ToFileSize(1536).Replace(',', '.'));
            Assert.Equal("2 GB", FileSizeConverter.ToFileSize(2L * 1024 * 1024 * 1024));

            // GetEvents filters by type, and an Event with an empty description is refused when it
            // is built.
            var events = new EventManager();
            events.Events.Add(new Event(EventType.Error, "test", "first"));
            events.Events.Add(new Event(EventType.Message, "test", "second"));
            Assert.Equal("first", events.GetEvents(EventType.Error).Single().Description);
            Assert.Throws<Exception>(() => new Event(EventType.Message, "test", ""));
        }

        [Fact]
        public void UpdateManagerReadsTheUpdateFolder()
        {
            using (var folder = new TestFolder())
            {
                // UpdateInfo.xml sits in a subfolder named after the platform argument, x86, under
                // the URL, which here is a local folder path ending in a slash.
                Directory.CreateDirectory(folder.File("x86"));
                folder.File("x86/UpdateInfo.xml",
                    "<UpdateInfo Version=\"2.1.0.0\"><ReleaseNotes><ReleaseNote Version=\"2.1\" ReleaseDate=\"2026-12-01\"><Notes>" +
                    "<Note Category=\"Fixes\" Severity=\"Major\"><Description>Fixed it</Description></Note></Notes></ReleaseNote></ReleaseNotes></UpdateInfo>");
                string url = folder.Path + "/";

                var older = new UpdateManager("TigerLoader", "TigerLoader.exe", "TigerLoader", url, new Version(2, 0, 0, 0), "x86");
                Assert.True(older.ValidURL);
                Assert.True(older.UpdateAvailable);
                Assert.Equal(new Version(2, 1, 0, 0), older.LatestVersion);
                Assert.Equal("Fixed it", older.ReleaseNotes.Single().GetNotes(AlmeLin.Update.ReleaseNotes.NoteCategory.Fixes).Single().Description);

                var current = new UpdateManager("TigerLoader", "TigerLoader.exe", "TigerLoader", url, new Version(2, 1, 0, 5), "x86");
                Assert.False(current.UpdateAvailable);

                // Returns the path of an XML file that must deserialize to UpdateInstructions
                // holding the installed version; the test deletes that file itself.
                string instructions = current.SaveUpdateInstructions();
                using (var reader = new StreamReader(instructions))
                    Assert.Equal(new Version(2, 1, 0, 5), ((UpdateInstructions)new System.Xml.Serialization.XmlSerializer(typeof(UpdateInstructions)).Deserialize(reader)).CurrentVersion);
                File.Delete(instructions);

                // Only checks that filling the tree with the parsed notes does not throw.
                var control = new ReleaseNotesUserControl();
                control.InitializeTreeView("TigerLoader", older.ReleaseNotes);
            }
        }

        [Fact]
        public void BarcodesAreParsedOrRejected()
        {
            // The raw data splits on '|' into order code, product piece and MAC list; the series
            // DEF and the plus codes after each '+' come from the product piece, and MAC1 is
            // expected to be the second listed MAC, not the first. A missing third piece, or one
            // that is not a MAC, is rejected.
            var left = new Left2DData("1MRK006|AB4DEF+P01+P02|00-1A-2B-3C-4D-5F,00-1A-2B-3C-4D-5E");
            Assert.Equal("1MRK006", left.Ordercode);
            Assert.Equal("DEF", left.ProductSeries);
            Assert.Equal(new[] { "P01", "P02" }, left.Pluscodes);
            Assert.Equal("00-1A-2B-3C-4D-5E", left.MAC1);
            Assert.Throws<Exception>(() => new Left2DData("1MRK006|AB4DEF"));
            Assert.Throws<Exception>(() => new Left2DData("1MRK006|AB4DEF|onlyone"));

            // Fields are read by position: a 12-character serial, a 7-character ID, a 7-character
            // BOM and a one-character revision, then comma-separated pieces, of which the third is
            // "y".
            var module = new Module2DData("SN1234567890ID12345BOM1234B,x,y");
            Assert.Equal("SN1234567890", module.SerialNumber);
            Assert.Equal("ID12345", module.ID);
            Assert.Equal("BOM1234", module.BOMWithoutRevision);
            Assert.Equal('B', module.Revision);
            Assert.Equal("y", module.ThirdPieceFromTheRawData);
            Assert.Throws<Exception>(() => new Module2DData("too short"));
        }

        [Fact]
        public void VariantMaterialCode()
        {
            // The code is ProductName, or OrderCodeRule when that is set, plus an area letter, "_"
            // and HWRevision. No area adds E, ANSI+SA adds A, CN adds C and an unlisted area adds
            // nothing, while a missing revision leaves the code ending in "_".
            Assert.Equal("ABCE_B", new Variant { ProductName = "ABC", HWRevision = "B" }.MaterialCode);
            Assert.Equal("ABCA_C", new Variant { ProductName = "ABC", MarketingArea = "ANSI+SA", HWRevision = "C" }.MaterialCode);
            Assert.Equal("RULEC_", new Variant { OrderCodeRule = "RULE", MarketingArea = "CN" }.MaterialCode);
            Assert.Equal("X_1", new Variant { ProductName = "X", MarketingArea = "OTHER", HWRevision = "1" }.MaterialCode);
        }
    }
}
