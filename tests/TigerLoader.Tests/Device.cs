/*
 * Starts the Python device script once per test run, the first time Root is read. It makes a fresh
 * temporary folder and launches the script over it with fixed credentials. It then waits for the
 * script's ready line on standard output and polls a TCP port until a connection is accepted.
 * Tests reach the device's files both over the network and directly through Root.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace TigerLoader.Tests
{
    /// <summary>
    /// Starts the IED stand-in (stubs/device/ied.py) once for the test run, over a fresh folder,
    /// and ends it when the run ends.
    /// </summary>
    public static class Device
    {
        public const string Host = "127.0.0.1";
        public const string User = "ADMIN";
        public const string Password = "secret";
        /// <summary>
        /// Lazy's default thread safety runs Start only once even when tests read Root in parallel,
        /// and an exception from Start is rethrown on every later read.
        /// </summary>
        private static readonly Lazy<string> m_root = new Lazy<string>(Start);

        /// <summary>
        /// The local folder that holds the device's file system.
        /// </summary>
        public static string Root { get { return m_root.Value; } }

        /// <summary>
        /// Walks up from the test binaries' folder to the one holding TigerLoader.sln. If none
        /// exists, GetDirectoryName reaches null at the root and Path.Combine throws.
        /// </summary>
        public static string RepositoryFile(string relativePath)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "TigerLoader.sln")))
                dir = Path.GetDirectoryName(dir);
            return Path.Combine(dir, relativePath);
        }

        private static string Start()
        {
            string root = Path.Combine(Path.GetTempPath(), "ied-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            var process = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                string.Format("\"{0}\" \"{1}\" --user {2} --password {3} --watch-stdin", RepositoryFile("stubs/device/ied.py"), root, User, Password))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            // Standard error is drained in the background so the script cannot stall on a full
            // pipe.
            process.ErrorDataReceived += (s, e) => { };
            process.BeginErrorReadLine();
            // Blocks until the first output line arrives; null means the process closed its output
            // first.
            string ready = process.StandardOutput.ReadLine();
            if (ready == null || !ready.StartsWith("IED stand-in ready"))
                throw new Exception("The IED stand-in did not start.");
            // Up to 50 tries 100 ms apart, about five seconds, and each probe connection is closed
            // at once.
            for (int i = 0; i < 50; i++)
            {
                try { using (new TcpClient(Host, 30301)) return root; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            throw new Exception("The IED stand-in's key exchange is not listening.");
        }
    }
}
