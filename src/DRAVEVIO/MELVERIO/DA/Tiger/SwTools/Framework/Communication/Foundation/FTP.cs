/*
 * FTP client over a single control connection, with optional explicit TLS that secures both the
 * control channel and the passive data channels. Connect opens port 21 and, when the settings call
 * for security, upgrades the connection to TLS before login. AuthenticateUser then logs in and
 * switches to binary mode, after which each directory and file command sends one command and
 * checks its reply code through Expect. Uploads and downloads open a data connection under
 * m_commandLock and copy the bytes on a background thread, while m_idle holds other commands back
 * until that thread has read the transfer's final reply. Every command and reply line goes into
 * m_log, with the password masked.
 */
using System;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.EventArgs;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Exceptions;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Modes;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Settings;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Types;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Foundation
{
    /// <summary>
    /// FTP client with explicit TLS (AUTH TLS, PBSZ 0, PROT P) and passive data connections. The
    /// command dialogue is kept as the log.
    /// </summary>
    public class FTP : IFTP
    {
        /// <summary>
        /// Applies to sending and receiving on both connections, and to how long a command waits
        /// for a running transfer.
        /// </summary>
        private const int TIMEOUT_MILLISECONDS = 30000;
        /// <summary>
        /// Locked on itself, because the transfer thread and the caller both append to it.
        /// </summary>
        private readonly StringBuilder m_log = new StringBuilder();
        /// <summary>
        /// Keeps each command together with its reply, so two threads cannot interleave on the
        /// control stream. GetList and StartTransfer hold it across several commands, which works
        /// because the lock is reentrant.
        /// </summary>
        private readonly object m_commandLock = new object();
        /// <summary>
        /// Reset while a transfer owns the control connection; commands wait for it.
        /// </summary>
        private readonly ManualResetEvent m_idle = new ManualResetEvent(true);
        /// <summary>
        /// m_stream is the plain network stream before TLS and the SslStream afterwards; m_reader
        /// always reads from m_stream.
        /// </summary>
        private TcpClient m_client;
        private Stream m_stream;
        private StreamReader m_reader;

        public FTP(string handle, ISettings settings)
        {
            Handle = handle;
            Settings = settings;
            Server = ServerMode.Unknown;
        }

        public event CertificateValidationEventHandler CertificateValidationEvent;
        public event FileOperationReadyEventHandler FileOperationReadyEvent;
        public event StatusEventHandler StatusEvent;
        public event ListReadyEventHandler ListReadyEvent;

        public string Handle { get; private set; }
        public ISettings Settings { get; private set; }
        /// <summary>
        /// Reflects the socket state as of its last operation, so a dropped link can still show as
        /// online until I/O fails.
        /// </summary>
        public bool Online { get { return m_client != null && m_client.Connected; } }
        public bool UserLoggedIn { get; private set; }
        public ServerMode Server { get; private set; }
        /// <summary>
        /// Null until a certificate has been checked. It then holds that first decision, which
        /// ValidateServerCertificate reuses.
        /// </summary>
        public bool? SSLCertificateValid { get; private set; }

        /// <summary>
        /// TLS is used unless the settings are FTPSettings with Security set to None; any other
        /// ISettings type always gets TLS.
        /// </summary>
        private bool Secure
        {
            get
            {
                FTPSettings ftpSettings = Settings as FTPSettings;
                return ftpSettings == null || ftpSettings.Security != SecurityMode.None;
            }
        }

        /// <summary>
        /// Opens the control connection and secures it. A refused certificate leaves the session
        /// closed with SSLCertificateValid false.
        /// </summary>
        public void Connect()
        {
            const int port = 21;
            // Cleared so that each new connection asks about the certificate again.
            SSLCertificateValid = null;
            UserLoggedIn = false;

            m_client = new TcpClient();
            m_client.ReceiveTimeout = TIMEOUT_MILLISECONDS;
            m_client.SendTimeout = TIMEOUT_MILLISECONDS;
            m_client.Connect(Settings.Host, port);
            Log("Connected to " + Settings.Host + ":" + port);
            SetStream(m_client.GetStream());
            // The server sends its 220 greeting before it accepts any command.
            Expect(ReadReply(), 220);

            if (!Secure)
            {
                Server = ServerMode.StandardFTPServer;
                return;
            }

            // The server must agree with 234 before the handshake starts; the TLS stream then
            // wraps the same socket stream.
            Expect(SendCommand("AUTH TLS"), 234);
            SslStream sslStream = new SslStream(m_client.GetStream(), false, ValidateServerCertificate);
            try
            {
                sslStream.AuthenticateAsClient(Settings.Host, null, FTPSettings.EnabledProtocol, false);
            }
            catch (Exception ex)
            {
                // A false SSLCertificateValid means the handshake failed because the certificate
                // was refused. In that case Connect returns quietly with the session closed; any
                // other failure becomes an SslException.
                if (SSLCertificateValid == false)
                {
                    Log("Server certificate refused.");
                    Close();
                    return;
                }
                Close();
                throw new SslException(SslException.Type.SslNotSupported, "TLS handshake failed. " + ex.Message, ex);
            }
            SetStream(sslStream);
            Log("Control connection secured.");
            // PBSZ 0 followed by PROT P asks for protected data connections, which
            // OpenDataConnection relies on when Secure is true.
            Expect(SendCommand("PBSZ 0"), 200);
            Expect(SendCommand("PROT P"), 200);
            Server = ServerMode.TigerApplicationFTPSServer;
        }

        public void AuthenticateUser(string userName, string password)
        {
            // 331 means the server wants a password. A 230 straight after USER also logs in
            // without sending PASS, and any other code leaves UserLoggedIn false without throwing.
            int code = SendCommand("USER " + userName);
            if (code == 331)
                code = SendCommand("PASS " + password);
            UserLoggedIn = code == 230;
            if (UserLoggedIn)
                Expect(SendCommand("TYPE I"), 200);
        }

        public void Disconnect()
        {
            try
            {
                // QUIT is sent only while the socket is connected; Close runs either way, even
                // when QUIT throws.
                if (Online)
                    SendCommand("QUIT");
            }
            finally
            {
                Close();
            }
        }

        public string GetLog()
        {
            lock (m_log)
                return m_log.ToString();
        }

        public void ClearLog()
        {
            lock (m_log)
                m_log.Length = 0;
        }

        public void WriteFile(string remoteFilePath, string localFilePath)
        {
            // The local file is opened before any command is sent, so a missing file throws first.
            // StartTransfer then owns the stream and disposes it.
            Stream local = File.OpenRead(localFilePath);
            StartTransfer("STOR " + remoteFilePath, new FileOperationThreadStartParameters(remoteFilePath, localFilePath), FileOperation.Write, local);
        }

        public void ReadFile(string remoteFilePath, string localFilePath)
        {
            // File.Create truncates an existing file; if the transfer cannot start, StartTransfer
            // deletes it.
            Stream local = File.Create(localFilePath);
            StartTransfer("RETR " + remoteFilePath, new FileOperationThreadStartParameters(remoteFilePath, localFilePath), FileOperation.Read, local);
        }

        public void RemoveFile(string remoteFilePath)
        {
            Expect(SendCommand("DELE " + remoteFilePath), 250);
            RaiseFileOperationReady(new FileOperationReadyEventArgs(remoteFilePath, FileOperation.Remove, FileOperationStatus.Completed));
        }

        public void CreateDir(string remoteDirPath)
        {
            Expect(SendCommand("MKD " + remoteDirPath), 257);
        }

        public void RemoveDir(string remoteDirPath)
        {
            Expect(SendCommand("RMD " + remoteDirPath), 250);
        }

        /// <summary>
        /// An empty path stays in the current folder.
        /// </summary>
        public void ChangeDir(string remoteDirPath)
        {
            if (!string.IsNullOrEmpty(remoteDirPath))
                Expect(SendCommand("CWD " + remoteDirPath), 250);
        }

        public string CurrentDir()
        {
            string reply;
            Expect(SendCommand("PWD", out reply), 257);
            Match match = Regex.Match(reply, "\"(.*)\"");
            // A quoted path has its doubled quotes undone, e.g. 257 "/a""b" gives /a"b. Without
            // quotes, the result is the text after the code and its separator.
            return match.Success ? match.Groups[1].Value.Replace("\"\"", "\"") : reply.Substring(4);
        }

        public void Rename(string oldName, string newName)
        {
            Expect(SendCommand("RNFR " + oldName), 350);
            Expect(SendCommand("RNTO " + newName), 250);
        }

        public string GetList(string remoteDirPath)
        {
            string list;
            lock (m_commandLock)
            {
                // The lock keeps LIST, the data read and the 226 reply together.
                Stream data = OpenDataConnection(string.IsNullOrEmpty(remoteDirPath) ? "LIST" : "LIST " + remoteDirPath);
                using (StreamReader reader = new StreamReader(data, Encoding.UTF8))
                    list = reader.ReadToEnd();
                // The listing is read to its end before the 226 that closes the transfer.
                Expect(ReadReply(), 226);
            }
            if (ListReadyEvent != null)
                ListReadyEvent(this, new ListReadyEventArgs(remoteDirPath, list.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries)));
            return list;
        }

        private bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            // Once a decision is made it applies to later handshakes too, so a subscriber is asked
            // at most once per Connect.
            if (SSLCertificateValid.HasValue)
                return SSLCertificateValid.Value;

            CertificateValidationEventArgs args = new CertificateValidationEventArgs(certificate);
            // With a subscriber, its decision wins even over policy errors; without one, only a
            // certificate with no errors passes.
            if (CertificateValidationEvent != null)
                CertificateValidationEvent(this, args);
            else
                args.Valid = errors == SslPolicyErrors.None;
            SSLCertificateValid = args.Valid;
            Log("Server certificate " + certificate.Subject + (args.Valid ? " accepted." : " refused."));
            return args.Valid;
        }

        /// <summary>
        /// Sends the transfer command at once, so a refused command throws here, and moves the
        /// bytes in the background. FileOperationReadyEvent tells when it is done.
        /// </summary>
        private void StartTransfer(string command, FileOperationThreadStartParameters parameters, FileOperation operation, Stream local)
        {
            Stream data;
            try
            {
                // The data connection and the Reset both happen before any other command can take
                // the control stream; after the Reset, SendCommand waits on m_idle.
                lock (m_commandLock)
                {
                    data = OpenDataConnection(command);
                    m_idle.Reset();
                }
            }
            catch
            {
                // If the command is refused, the local file is closed and a partly created
                // download is removed before the exception is rethrown.
                local.Dispose();
                if (operation == FileOperation.Read)
                    File.Delete(parameters.LocalFilePath);
                throw;
            }

            Thread thread = new Thread(() =>
            {
                FileOperationStatus status = FileOperationStatus.Completed;
                bool write = operation == FileOperation.Write;
                try
                {
                    try
                    {
                        // Leaving these usings closes the data connection, which for an upload
                        // tells the server the file is complete, before the 226 reply is awaited.
                        using (data)
                        using (local)
                        {
                            // An upload copies from the local file to the data connection; a
                            // download copies the other way.
                            Stream source = write ? local : data;
                            Stream target = write ? data : local;
                            // The size is known only for uploads; -1 in StatusEventArgs stands for
                            // an unknown download size.
                            long total = write ? local.Length : -1;
                            byte[] buffer = new byte[16384];
                            long done = 0;
                            int count;
                            // Copies in 16 KB chunks, with StatusEvent raised on this thread after
                            // each one; e.g. a 40000-byte upload reports 16384, 32768 and 40000 of
                            // 40000.
                            while ((count = source.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                target.Write(buffer, 0, count);
                                done += count;
                                if (StatusEvent != null)
                                    StatusEvent(this, new StatusEventArgs(parameters.RemoteFilePath, operation, done, total));
                            }
                        }
                    }
                    finally
                    {
                        // The final reply comes also after a failed copy, so the next command gets its own.
                        Expect(ReadReply(), 226);
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged and reported as Failed through the ready event instead
                    // of being thrown, since nothing waits on this thread.
                    Log("Transfer failed: " + ex.Message);
                    status = FileOperationStatus.Failed;
                }
                finally
                {
                    // Set before the ready event is raised, so handlers can send commands straight
                    // away.
                    m_idle.Set();
                }
                RaiseFileOperationReady(write
                    ? new FileOperationReadyEventArgs(parameters.LocalFilePath, parameters.RemoteFilePath, operation, status)
                    : new FileOperationReadyEventArgs(parameters.RemoteFilePath, parameters.LocalFilePath, operation, status));
            });
            // A background thread does not keep the process alive at exit.
            thread.IsBackground = true;
            thread.Start();
        }

        private Stream OpenDataConnection(string command)
        {
            string reply;
            Expect(SendCommand("PASV", out reply), 227);
            Match match = Regex.Match(reply, @"(\d+),(\d+),(\d+),(\d+),(\d+),(\d+)");
            if (!match.Success)
                throw new ServerReplyException(ServerReplyException.Type.ReplySyntaxError, "Invalid passive reply: " + reply, null);
            string host = string.Join(".", match.Groups[1].Value, match.Groups[2].Value, match.Groups[3].Value, match.Groups[4].Value);
            int port = int.Parse(match.Groups[5].Value) * 256 + int.Parse(match.Groups[6].Value);

            TcpClient dataClient = new TcpClient();
            dataClient.ReceiveTimeout = TIMEOUT_MILLISECONDS;
            dataClient.SendTimeout = TIMEOUT_MILLISECONDS;
            dataClient.Connect(host, port);
            // The command is sent only after the data socket connects; both 150 and 125 mean the
            // transfer is starting.
            int code = SendCommand(command, out reply);
            if (code != 150 && code != 125)
            {
                dataClient.Close();
                throw new ServerReplyException(ServerReplyException.Type.UnexpectedReply, reply, null);
            }
            if (!Secure)
                return dataClient.GetStream();

            // The data channel accepts its certificate only if the control channel's certificate
            // was accepted.
            SslStream sslData = new SslStream(dataClient.GetStream(), false, (s, c, ch, e) => SSLCertificateValid == true);
            sslData.AuthenticateAsClient(Settings.Host, null, FTPSettings.EnabledProtocol, false);
            return sslData;
        }

        private void SetStream(Stream stream)
        {
            m_stream = stream;
            // A new reader is built for each stream, so after the TLS upgrade, replies are decoded
            // from the SslStream.
            m_reader = new StreamReader(stream, Encoding.UTF8, false, 1);
        }

        private int SendCommand(string command)
        {
            string reply;
            return SendCommand(command, out reply);
        }

        private int SendCommand(string command, out string reply)
        {
            if (m_stream == null)
                throw new InvalidOperationException("Not connected.");
            // Waits while a transfer holds the control connection, for at most
            // TIMEOUT_MILLISECONDS.
            m_idle.WaitOne(TIMEOUT_MILLISECONDS);
            lock (m_commandLock)
            {
                // The password is masked in the log.
                Log("> " + (command.StartsWith("PASS ") ? "PASS ****" : command));
                byte[] bytes = Encoding.UTF8.GetBytes(command + "\r\n");
                m_stream.Write(bytes, 0, bytes.Length);
                m_stream.Flush();
                return ReadReply(out reply);
            }
        }

        private int ReadReply()
        {
            string reply;
            return ReadReply(out reply);
        }

        /// <summary>
        /// Reads one reply, all lines of a multi-line one, and gives its code.
        /// </summary>
        private int ReadReply(out string reply)
        {
            string line = m_reader.ReadLine();
            if (line == null || line.Length < 3)
                throw new ServerReplyException(ServerReplyException.Type.NoReply, "No reply from server.", null);
            Log("< " + line);
            reply = line;
            // A hyphen after the code starts a multi-line reply, which ends at the first line that
            // starts with the same code and a space. E.g. "211-Features" through "211 End" returns
            // "211 End".
            if (line.Length > 3 && line[3] == '-')
            {
                string end = line.Substring(0, 3) + " ";
                do
                {
                    line = m_reader.ReadLine();
                    if (line == null)
                        throw new ServerReplyException(ServerReplyException.Type.NoReply, "Reply ended early.", null);
                    Log("< " + line);
                } while (!line.StartsWith(end));
                reply = line;
            }
            int code;
            // The code is taken from the first three characters of the final line.
            if (!int.TryParse(reply.Substring(0, 3), out code))
                throw new ServerReplyException(ServerReplyException.Type.ReplySyntaxError, "Invalid reply: " + reply, null);
            return code;
        }

        private void Expect(int code, int expected)
        {
            if (code != expected)
            {
                // The message quotes the last logged line, which is normally the reply just read.
                string log = GetLog().TrimEnd();
                string last = log.Substring(log.LastIndexOf('\n') + 1);
                // 530 (not logged in) becomes a PermissionException; every other mismatch becomes
                // a ServerReplyException.
                if (code == 530)
                    throw new PermissionException(PermissionException.Type.PermissionDenied, last, null);
                throw new ServerReplyException(ServerReplyException.Type.UnexpectedReply, string.Format("Expected {0}, got {1}", expected, last), null);
            }
        }

        private void RaiseFileOperationReady(FileOperationReadyEventArgs args)
        {
            if (FileOperationReadyEvent != null)
                FileOperationReadyEvent(this, args);
        }

        private void Log(string line)
        {
            lock (m_log)
                m_log.AppendLine(line);
        }

        private void Close()
        {
            if (m_stream != null)
                m_stream.Dispose();
            if (m_client != null)
                m_client.Close();
            // With the stream nulled, later commands throw "Not connected." until Connect runs
            // again.
            m_stream = null;
            m_client = null;
            UserLoggedIn = false;
        }
    }
}
