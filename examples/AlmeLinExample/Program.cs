using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using AlmeLin.Logging;
using AlmeLin.Logging.LogEvents;
using AlmeLin.Logging.Loggers;
using AlmeLin.Update;
using AlmeLin.UserControls;

namespace AlmeLinExample
{
    /// <summary>
    /// Shows AlmeLin's three screens: the network adapters, the IED mode and the release notes
    /// read from the Updates folder beside the program.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            LoggingManager.LoggerType = LoggerType.CommandLineLogger;
            LoggingManager.LogLevel = LogEventType.INFO;
            LoggingManager.Recipients = new List<string> { "support@example.com" };

            Application.EnableVisualStyles();
            Form form = new Form { Text = "AlmeLin example", Width = 900, Height = 760 };

            NICView nicView = new NICView { Dock = DockStyle.Top };
            IEDModeView modeView = new IEDModeView { Dock = DockStyle.Top };
            ReleaseNotesUserControl releaseNotes = new ReleaseNotesUserControl { Dock = DockStyle.Fill };
            form.Controls.Add(releaseNotes);
            form.Controls.Add(modeView);
            form.Controls.Add(nicView);
            // Filled once the form is shown, so the details grid takes the shown layout.
            form.Shown += (sender, e) => nicView.InitializeNICManagement();

            string updates = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Updates") + Path.DirectorySeparatorChar;
            UpdateManager updateManager = new UpdateManager("TigerLoader", "TigerLoader.exe", "TigerLoader", updates, new Version(1, 1, 0, 0), "x86");
            if (updateManager.ReleaseNotes != null)
                releaseNotes.InitializeTreeView("TigerLoader", updateManager.ReleaseNotes);
            LoggingManager.GetLogger(typeof(Program)).Log(new InfoLogEvent(
                "Update available: " + updateManager.UpdateAvailable + ", latest " + updateManager.LatestVersion));

            Application.Run(form);
        }
    }
}
