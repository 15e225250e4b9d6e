/*
 * Runs against the device process from Device. It covers explicit-TLS FTP connections whose
 * certificate a callback accepts or refuses, and logins with a password or a one-time password. It
 * also covers file and folder operations whose completion arrives through events, and the
 * higher-level FTPSConnection wrapper. The last test needs no device and checks listing parsing
 * and FileDetail XML serialization.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Modes;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Settings;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.IO;
using FTPSUtils;
using FTPSUtils.Utils;
using FTPUtils.Utils;
using TigerAuthUtils;
using Xunit;

namespace TigerLoader.Tests
{
    public class FtpsTests
    {
        /// <summary>
        /// Reading Device.Root first makes sure the device is running. The callback checks the
        /// certificate subject and accepts or refuses it as the caller asks. The returned
        /// connection is online but not yet logged in.
        /// </summary>
        private static IFTP Connect(bool acceptCertificate)
        {
            Assert.True(Directory.Exists(Device.Root));
            IFTP ftp = CommunicationManager.CreateFTPCommunication("test", new FTPSettings(Device.Host, SecurityMode.ExplicitSSL));
            ftp.CertificateValidationEvent += (s, e) =>
            {
                Assert.Contains("IED stand-in", e.Certificate.Subject);
                e.Valid = acceptCertificate;
            };
            ftp.Connect();
            return ftp;
        }

        /// <summary>
        /// The event is reset after each signal, so the next Wait blocks until the next operation
        /// reports; without the reset, later waits would pass at once. After 20 seconds the test
        /// fails.
        /// </summary>
        private static void Wait(ManualResetEvent ready)
        {
            Assert.True(ready.WaitOne(20000), "file operation not ready");
            ready.Reset();
        }

        [Fact]
        public void LoginSucceedsWithTheRightPasswordOnly()
        {
            IFTP ftp = Connect(true);
            Assert.True(ftp.SSLCertificateValid);
            Assert.True(ftp.Online);
            // A wrong password does not throw; it only leaves UserLoggedIn false, and the session
            // is dropped before retrying.
            ftp.AuthenticateUser(Device.User, "wrong");
            Assert.False(ftp.UserLoggedIn);
            ftp.Disconnect();

            ftp = Connect(true);
            ftp.AuthenticateUser(Device.User, Device.Password);
            Assert.True(ftp.UserLoggedIn);
            // The session log shows the PASS command with the password masked.
            Assert.Contains("> PASS ****", ftp.GetLog());
            Assert.DoesNotContain(Device.Password, ftp.GetLog());
            ftp.Disconnect();
            Assert.False(ftp.Online);
        }

        [Fact]
        public void RefusedCertificateStopsTheLogin()
        {
            // With the certificate refused the connection is not online, and logging in then
            // throws InvalidOperationException.
            IFTP ftp = Connect(false);
            Assert.False(ftp.SSLCertificateValid);
            Assert.False(ftp.Online);
            Assert.Throws<InvalidOperationException>(() => ftp.AuthenticateUser(Device.User, Device.Password));
        }

        [Fact]
        public void FilesAndFoldersAreManagedOnTheDevice()
        {
            using (var folder = new TestFolder())
            {
                // The content is 100000 bytes of varying values, so a byte-by-byte compare catches
                // lost or reordered data.
                byte[] content = Enumerable.Range(0, 100000).Select(i => (byte)(i * 7)).ToArray();
                File.WriteAllBytes(folder.File("up.bin"), content);
                IFTP ftp = Connect(true);
                ftp.AuthenticateUser(Device.User, Device.Password);
                var ready = new ManualResetEvent(false);
                FileOperationStatus status = FileOperationStatus.Failed;
                long progress = 0;
                // Status and progress are captured from the events. Progress keeps the last
                // BytesTransferred, which must equal the full length once the upload completes.
                ftp.FileOperationReadyEvent += (s, e) => { status = e.Status; ready.Set(); };
                ftp.StatusEvent += (s, e) => progress = e.BytesTransferred;
                var explorer = new FtpFileSystemExplorer(ftp);

                ftp.CreateDir("/ftps");
                Assert.True(explorer.DirectoryExists("/ftps"));
                ftp.ChangeDir("/ftps");
                Assert.Equal("/ftps", ftp.CurrentDir());
                // WriteFile returns before the transfer ends, so Wait blocks on the ready event.
                // The relative name lands in the current folder, which is checked directly under
                // Device.Root.
                ftp.WriteFile("up.bin", folder.File("up.bin"));
                Wait(ready);
                Assert.Equal(FileOperationStatus.Completed, status);
                Assert.Equal(content.Length, progress);
                Assert.Equal(content, File.ReadAllBytes(Path.Combine(Device.Root, "ftps", "up.bin")));

                Assert.Equal(new[] { "up.bin" }, explorer.GetFiles("/ftps"));
                Assert.Equal(content.Length, explorer.GetFileDetails("/ftps").Single().Size);
                Assert.True(explorer.FileExists("up.bin"));
                // Rename is not awaited; the next check expects it done at once.
                ftp.Rename("up.bin", "renamed.bin");
                Assert.False(explorer.FileExists("/ftps/up.bin"));

                ftp.ReadFile("/ftps/renamed.bin", folder.File("down.bin"));
                Wait(ready);
                Assert.Equal(content, File.ReadAllBytes(folder.File("down.bin")));
                // A local folder that does not exist fails the download at once; the session goes on.
                Assert.Throws<DirectoryNotFoundException>(() => ftp.ReadFile("/ftps/renamed.bin", folder.File("nodir/down.bin")));
                Assert.True(explorer.FileExists("/ftps/renamed.bin"));
                Assert.False(explorer.DirectoryExists("/nope/sub"));
                Assert.False(explorer.FileExists("/nope/file.bin"));

                // RemoveFile signals the ready event too, so it is awaited, unlike Rename and the
                // folder calls.
                ftp.RemoveFile("renamed.bin");
                Wait(ready);
                Assert.Empty(explorer.GetDirectories("/ftps"));
                ftp.ChangeDir("/");
                ftp.RemoveDir("ftps");
                Assert.False(explorer.DirectoryExists("/ftps"));
                // Any exception type is accepted once the folder is gone. A missing local source
                // file throws FileNotFoundException from the call itself.
                Assert.ThrowsAny<Exception>(() => ftp.ChangeDir("/ftps"));
                Assert.Throws<FileNotFoundException>(() => ftp.WriteFile("x.bin", folder.File("missing.bin")));
                ftp.Disconnect();
            }
        }

        [Fact]
        public void FactoryLogsInWithTheOneTimePassword()
        {
            IFTP ftp = Connect(true);
            // A fixed string of the right length is refused. Only the one-time password computed
            // for this host logs the FACTORY user in.
            ftp.AuthenticateUser("FACTORY", "0000000000000000");
            Assert.False(ftp.UserLoggedIn);
            ftp.Disconnect();

            ftp = Connect(true);
            // The password is computed locally from the host and must be 16 characters long.
            string otp = TigerAuthUtilsFactory.GetOTPUtils("FACTORY").CreateOTP(Device.Host);
            Assert.Equal(16, otp.Length);
            ftp.AuthenticateUser("FACTORY", otp);
            Assert.True(ftp.UserLoggedIn);
            ftp.Disconnect();
        }

        [Fact]
        public void FtpsConnectionUploadsListsAndDownloads()
        {
            string root = Device.Root;
            Directory.CreateDirectory(Path.Combine(root, "conn"));
            // FTPSConnection logs in by itself. Each call returns success and fills a log that the
            // asserts show on failure. The folder is made directly under Root because the device
            // serves that folder.
            var connection = new FTPSConnection(Device.Host, Device.User, Device.Password, false);
            byte[] content = { 1, 2, 3, 4, 5 };
            string log;
            Assert.True(connection.UploadFile(content, "/conn/file.bin", out log), log);
            FileDetail[] details;
            Assert.True(connection.GetFileDetails("/conn/", out details, out log), log);
            Assert.Equal("file.bin", details.Single().Name);
            byte[] downloaded;
            Assert.True(connection.DownloadFile(out downloaded, "/conn/file.bin", out log), log);
            Assert.Equal(content, downloaded);

            // A wildcard Delete keeps to the pattern's extension.
            Assert.True(connection.UploadFile(content, "/conn/keep.txt", out log), log);
            Assert.True(connection.Delete("/conn/*.bin", out log), log);
            Assert.Equal(new[] { "keep.txt" }, Directory.GetFiles(Path.Combine(root, "conn")).Select(Path.GetFileName));
        }

        [Fact]
        public void ListingsAreParsedAndFileDetailsSerialized()
        {
            // The "total" line yields no entry. A d flag marks a folder, and a line with a year
            // instead of a time gives that date at midnight.
            FileDetail[] unix = FileDetailParser.GetFileDetails(
                "total 8\r\n-rwxr-xr-x   1 ied ied   5 Jan  5 10:05 a.bin\r\ndrwxr-xr-x   2 ied ied 4096 Mar 15  2020 logs\r\n");
            Assert.Equal(new[] { "a.bin", "logs" }, unix.Select(d => d.Name));
            Assert.Equal("-rwxr-xr-x", unix[0].Flags);
            Assert.Equal(new DateTime(2020, 3, 15), unix[1].CreateTime);
            Assert.True(unix[1].IsDirectory);

            // This is a second listing form, name size date time. Its size of three billion
            // exceeds Int32.MaxValue (2,147,483,647), so Size must hold a long.
            FileDetail big = FileDetailParser.GetFileDetails("image.bin 3000000000 13/12/26 10:05:00\r\n").Single();
            Assert.Equal(3000000000L, big.Size);

            // The XML round trip must keep the name, the long size and the time unchanged.
            var serializer = new XmlSerializer(typeof(FileDetail));
            var text = new StringWriter();
            serializer.Serialize(text, big);
            var read = (FileDetail)serializer.Deserialize(new StringReader(text.ToString()));
            Assert.Equal("image.bin", read.Name);
            Assert.Equal(3000000000L, read.Size);
            Assert.Equal(big.CreateTime, read.CreateTime);
        }
    }
}
