/*
 * Runs FTP-over-TLS operations against one host: a connectivity check, upload, download, delete,
 * make directory, existence test, rename and two kinds of listing. Each operation turns a
 * Windows-style backslash path into an ftp URI by percent-encoding a few characters. It then sends
 * one FtpWebRequest with credentials built for that request, closes the response and appends
 * progress text to a log string. Delete and Exist hand off to private helpers, which in turn use
 * GetDirectoryListing, DeleteFile and DeleteDirectory. Whether a name is a file or a directory is
 * decided only by whether it contains a dot. Host, user, password, OTP flag, timeouts and passive
 * mode are shared instance state, and most public methods report failure as false, while Exist and
 * Delete wrap and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Threading;

using TigerAuthUtils;
using FTPSUtils.Utils;
using FTPUtils.Utils;

namespace FTPSUtils
{
    /// <summary>
    /// Holds the settings for one host and builds a new request for every operation. Apart from the
    /// password field that GetCredentials may overwrite, calls share no state. Most operations
    /// first pause for 500 ms.
    /// </summary>
    public class FTPSConnection
    {
        /// <summary>
        /// Initializes the connection.
        /// </summary>
        /// <param name="HostIP">IP address of the host.</param>
        /// <param name="userName">Login username used to the connection.</param>
        /// <param name="password">Login password used to the connection.</param>
        /// <param name="useOTP">Use OTP (True/False).</param>
        public FTPSConnection(string HostIP, string userName, string password, bool useOTP)
        {
            // Only stores the arguments; nothing is contacted here. When the user is FACTORY and
            // useOTP is true, the first request replaces the stored password, so the value passed
            // in is not kept.
            m_IP = HostIP;
            m_userName = userName;
            m_password = password;
            m_useOTP = useOTP;
        }

        /// <summary>
        /// Parses file path to two parts: folder path and the file name.
        /// </summary>
        /// <param name="originalPath">Original absolute file path. Syntax: XXX\XXX\XXX.</param>
        /// <param name="folderPath">Folder path of the original file path.</param>
        /// <param name="fileName">File name of the original file path.</param>
        private void ParseFilePath(string originalPath, out string folderPath, out string fileName)
        {
            // Splits at the last backslash and keeps that backslash with the folder.
            // "d:\exp\a.txt" gives folder "d:\exp\" and file "a.txt". "d:\exp\" gives folder
            // "d:\exp\" and an empty file name, which Exist treats as a directory query.
            try
            {
                folderPath = string.Empty;
                fileName = string.Empty;

                int lastIndex = originalPath.LastIndexOf(@"\");

                if (lastIndex != -1)
                {
                    // lastIndex + 1 makes the folder part end with the backslash and starts the
                    // file part just after it.
                    folderPath = originalPath.Substring(0, lastIndex + 1);
                    fileName = originalPath.Substring(lastIndex + 1, originalPath.Length - (lastIndex + 1));
                }
                else
                {
                    // A path with no backslash, such as "a.txt", is rejected. The catch below
                    // wraps this message, so the caller sees both texts joined.
                    throw new Exception("File path syntax not valid. Use absolute paths with backslashes only.");
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a NullReferenceException from a null path, is rethrown as
                // a plain Exception that carries only the message text.
                throw new Exception("Failed to parse file path. " + ex.Message);
            }
        }

        /// <summary>
        /// Checks if file is directory. File is considered as a directory if its name does not contain a dot.
        /// </summary>
        /// <param name="path">File path.</param>
        /// <param name="log">Log feedback.</param>
        /// <returns>True if file path leads to a directory.</returns>
        private bool IsDirectory(string path, ref string log)
        {
            try
            {
                // The answer is appended to the caller's log, which is why log is passed by
                // reference.
                log += " Is " + path + " directory ... ";

                // A dot anywhere in the path counts, not only in the last segment. "d:\exp" is a
                // directory, while "d:\exp\a.txt", "d:\v1.2\sub" and "d:\exp\*.bin" are all
                // treated as files.
                if (path.Contains("."))
                {
                    log += "NO\n";
                    return false;
                }
                else
                {
                    log += "YES\n";
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to check if " + path + " is directory. " + ex.Message);
            }
        }

        /// <summary>
        /// Converts file path to URI. Converts .:/\- chars to hex. E.g "D:\bootloader" is converted to "D%3A%5Cbootloader"
        /// </summary>
        /// <param name="filePath">Filepath to be converted</param>
        /// <returns>URI</returns>
        private string FilePathToUri(string filePath)
        {
            try
            {
                // An empty path returns an empty string at once, without the loop.
                if (filePath.Equals(string.Empty))
                {
                    return string.Empty;
                }

                string uri = string.Empty;

                // Only the five characters in the switch are replaced; every other character is
                // copied unchanged. Example: "d:\exp\a-1.txt" becomes "d%3A%5Cexp%5Ca%2D1%2Etxt".
                foreach (char pathChar in filePath)
                {
                    switch (pathChar)
                    {
                        case '.':
                            uri += "%2E";
                            continue;
                        case ':':
                            uri += "%3A";
                            continue;
                        case '/':
                            uri += "%2F";
                            continue;
                        case '\\':
                            // Because the backslash and the colon are escaped, the whole Windows
                            // path, drive letter included, goes into the URI as one escaped
                            // segment rather than being split at separators.
                            uri += "%5C";
                            continue;
                        case '-':
                            uri += "%2D";
                            continue;
                        default:
                            uri += pathChar.ToString();
                            continue;
                    }
                }

                return uri;
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to convert file path " + filePath + " to URI. " + ex.Message);
            }
        }

        /// <summary>
        /// Gets file extension from the file name.
        /// </summary>
        /// <param name="fileName">File name</param>
        /// <returns>File extension</returns>
        private string GetFileExtension(string fileName)
        {
            try
            {
                // LastIndexOf returns -1 when there is no dot, so startIndex becomes 0 and the
                // whole name is returned. "readme" gives "readme", "a.tar.gz" gives "gz", "*.bin"
                // gives "bin" and "name." gives an empty string.
                int startIndex = fileName.LastIndexOf('.') + 1;

                return fileName.Substring(startIndex, fileName.Length - startIndex);
            }
            catch (Exception ex)
            {
                // A null name reaches this catch and is rethrown as a wrapped exception.
                throw new Exception("Failed to get file extension from file name " + fileName + ". " + ex.Message);
            }
        }

        /// <summary>
        /// Checks target file existence from the device directory. Directory path and file name need to be separated (use ParseFilePath).
        /// </summary>
        /// <param name="dirPath">The directory path.</param>
        /// <param name="fileName">The file name.</param>
        /// <param name="log">Log feedback.</param>
        /// <returns>True if file exist.</returns>
        private bool FileExist(string dirPath, string fileName, out string log)
        {
            // target is used only in log and error messages; the request itself lists dirPath.
            string target = Path.Combine(dirPath, fileName);

            try
            {
                bool fileFound = false;
                string targetExtension = string.Empty;

                log = " Trying to resolve " + target + " existence.\n";

                // A leading asterisk switches to extension mode, so "*.bin" sets targetExtension
                // to "bin". fileName must be non-empty here because indexing an empty string
                // throws, and Exist only passes a non-empty name. A pattern whose extension comes
                // out empty, such as "*.", falls back to an exact name match in the loop below.
                if (fileName[0].Equals(m_asteriskChar))
                {
                    targetExtension = GetFileExtension(fileName);
                    log += " Searching for " + targetExtension + " files from the directory " + dirPath + ".";
                }

                // The folder is listed, not the file, so a file is found by scanning the names
                // that come back.
                UriBuilder uriBuilderDevice = new UriBuilder()
                {
                    Scheme = Uri.UriSchemeFtp,
                    Host = m_IP,
                    Path = FilePathToUri(dirPath)
                };

                FtpWebRequest webRequest = (FtpWebRequest)WebRequest.Create(uriBuilderDevice.Uri);

                // GetCredentials runs once per request, so in OTP mode each listing carries the
                // password just returned by CreateOTP.
                webRequest.Credentials = GetCredentials();
                // With KeepAlive false, the control connection is closed when the response is
                // closed, so nothing carries over to the next request.
                webRequest.KeepAlive = false;
                webRequest.Method = WebRequestMethods.Ftp.ListDirectory;
                webRequest.UseBinary = true;
                webRequest.Proxy = null;
                // m_usePassive is false and is only read in this class, so every request uses
                // active mode, where the server opens the data connection back to the client.
                webRequest.UsePassive = m_usePassive;
                // EnableSsl makes FtpWebRequest negotiate TLS on the control and data channels,
                // that is, explicit FTPS.
                webRequest.EnableSsl = true;
                // CertificatePolicy is a static ServicePointManager property. This assignment
                // therefore applies to the whole process, not just this request, and every
                // operation in the class repeats it.
                ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();

                // GetResponse throws a WebException for an FTP error reply. The outer catch wraps
                // it, so a missing folder raises an exception here instead of returning false.
                FtpWebResponse response = (FtpWebResponse)webRequest.GetResponse();

                if (response == null)
                {
                    throw new Exception("Ftp response was null.");
                }

                log += " Host response: " + response.StatusDescription + "\n";

                Stream responseBuffer = null;
                StreamReader reader = null;

                try
                {
                    responseBuffer = response.GetResponseStream();

                    if (responseBuffer == null)
                    {
                        throw new Exception("Response stream was null.");
                    }

                    reader = new StreamReader(responseBuffer, Encoding.UTF8);

                    if (reader != null)
                    {
                        // Each line of the name listing is one entry name, and the loop stops at
                        // the first match.
                        for (string buffer = reader.ReadLine(); buffer != null; buffer = reader.ReadLine())
                        {
                            if (targetExtension.Equals(string.Empty))
                            {
                                // Outside extension mode, an entry matches only if it equals
                                // fileName exactly, case included.
                                if (buffer.Equals(fileName))
                                {
                                    fileFound = true;
                                    break;
                                }
                            }
                            else if (!IsDirectory(buffer, ref log) && GetFileExtension(buffer).Equals(targetExtension))
                            {
                                // In extension mode, dot-less entries are skipped as directories.
                                // The others match when the text after their last dot equals
                                // targetExtension exactly, case included. IsDirectory also adds
                                // one log line per entry checked.
                                fileFound = true;
                                break;
                            }
                        }

                        if (fileFound)
                        {
                            log += " Requested file found.\n";
                        }
                        else
                        {
                            log += " Requested file not found.\n";
                        }
                    }
                }
                finally
                {
                    // Closing happens in reverse order of opening. The response is closed even
                    // when reading failed, before any exception reaches the outer catch.
                    if (reader != null) { reader.Close(); }
                    if (responseBuffer != null) { responseBuffer.Close(); }
                    if (response != null) { response.Close(); }
                }

                log += target + " existence resolved successfully.\n";

                // false here means the listing succeeded but no entry matched; a failed listing
                // surfaces as an exception instead.
                return fileFound;
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to check file " + target + " existence. " + ex.Message);
            }
        }

        /// <summary>
        /// Checks directory existence on the device.
        /// </summary>
        /// <param name="dirPath">Directory path to be checked.</param>
        /// <param name="log">Log feedback.</param>
        /// <returns>True if directory exist.</returns>
        private bool DirExist(string dirPath, out string log)
        {
            try
            {
                // Existence is tested by listing the folder itself; a successful reply means the
                // folder exists.
                log = " Trying to resolve directory " + dirPath + " existence.\n";

                UriBuilder uriBuilderDevice = new UriBuilder()
                {
                    Scheme = Uri.UriSchemeFtp,
                    Host = m_IP,
                    Path = FilePathToUri(dirPath)
                };

                FtpWebRequest webRequest = (FtpWebRequest)WebRequest.Create(uriBuilderDevice.Uri);

                webRequest.Credentials = GetCredentials();
                webRequest.KeepAlive = false;
                webRequest.Method = WebRequestMethods.Ftp.ListDirectory;
                webRequest.UseBinary = true;
                webRequest.Proxy = null;
                webRequest.UsePassive = m_usePassive;
                webRequest.EnableSsl = true;
                ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();

                FtpWebResponse response = null;

                try
                {
                    // A 550 reply (ActionNotTakenFileUnavailable) arrives as a WebException that
                    // carries the server response. The catch below turns it into false, and any
                    // other status into an exception.
                    response = (FtpWebResponse)webRequest.GetResponse();
                }
                catch (WebException ex)
                {
                    // A WebException with no server response, such as a timeout or a failed
                    // connection, is rethrown by the bare throw below and then wrapped by the
                    // outer catch.
                    if (ex.Response != null)
                    {
                        FtpWebResponse exResponse = (FtpWebResponse)ex.Response;

                        if (exResponse == null)
                        {
                            throw new Exception("Ftp response was null.");
                        }

                        FtpStatusCode statusCode = exResponse.StatusCode;

                        // Directory not found
                        if (statusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
                        {
                            log += " Host response: " + exResponse.StatusDescription + "\n";
                            log += " Directory " + dirPath + " was not found.\n";

                            if (response != null) { response.Close(); }

                            // Returning here bypasses the outer catch, so the not-found case gives
                            // false, with the host's reply in the log.
                            return false;
                        }
                        else
                        {
                            if (response != null) { response.Close(); }

                            // Any status other than 550, such as a rejected login, is treated as
                            // an error, not as a missing folder.
                            throw new Exception("Failed to get list directory. Host response: " + exResponse.StatusDescription);
                        }
                    }
                    throw;
                }

                if (response != null) { response.Close(); }

                log += " Directory " + dirPath + " found.\n";

                // True only when the listing request itself succeeded; the listing contents are
                // never read.
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to check directory " + dirPath + " existence. " + ex.Message);
            }
        }

        /// <summary>
        /// Gets network credentials for connection. Username FACTORY with OTP.
        /// </summary>
        /// <returns>Network credentials for connection</returns>
        private NetworkCredential GetCredentials()
        {
            // The user name comparison is exact and case-sensitive. When it matches and OTP is on,
            // m_password is replaced on every call by an OTP created for the host IP, so the field
            // always holds the last value generated.
            if (m_userName == "FACTORY" && m_useOTP)
            {
                // Create OTP
                m_password = TigerAuthUtilsFactory.GetOTPUtils(m_userName).CreateOTP(m_IP);
            }

            // In every other case, the password given to the constructor is sent unchanged.
            return new NetworkCredential(m_userName, m_password);
        }

        /// <summary>
        /// Deletes file from the given path.
        /// </summary>
        /// <param name="path">File path to be deleted.</param>
        /// <param name="log">Log feedback.</param>
        /// <returns>True if deleting was successful.</returns>
        private bool DeleteFile(string path, ref string log)
        {
            // Waits 500 ms before each delete request, so recursive and multi-file deletes take at
            // least that long per file.
            Thread.Sleep(500);

            log += " Trying to delete " + path + ".\n";

            // Every failure is caught below and reported as false, with the reason in the log, so
            // callers decide whether to stop.
            try
            {
                UriBuilder uriBuilder = new UriBuilder()
                {
                    Scheme = Uri.UriSchemeFtp,
                    Host = m_IP,
                    Path = FilePathToUri(path)
                };

                FtpWebRequest webRequest = (FtpWebRequest)WebRequest.Create(uriBuilder.Uri);

                webRequest.Credentials = GetCredentials();
                webRequest.KeepAlive = false;
                // DeleteFile maps to the FTP DELE command and targets one file; folders go through
                // DeleteDirectory, which uses RemoveDirectory.
                webRequest.Method = WebRequestMethods.Ftp.DeleteFile;
                webRequest.UseBinary = true;
                webRequest.Proxy = null;
                webRequest.UsePassive = m_usePassive;
                webRequest.EnableSsl = true;
                ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();

                FtpWebResponse webResponse = (FtpWebResponse)webRequest.GetResponse();

                log += " Host response: " + webResponse.StatusDescription + "\n";

                Stream responseStream = null;
                StreamReader reader = null;

                try
                {
                    responseStream = webResponse.GetResponseStream();
                    reader = new StreamReader(responseStream, Encoding.UTF8);

                    if (reader != null)
                    {
                        // Any body text the server sends back is logged; an empty body adds
                        // nothing.
                        string resp = reader.ReadToEnd();

                        if (!string.IsNullOrEmpty(resp))
                        {
                            log += " Host response stream: " + resp + "\n";
                        }
                    }
                }
                finally
                {
                    if (reader != null) { reader.Close(); }
                    if (responseStream != null) { responseStream.Close(); }
                    if (webResponse != null) { webResponse.Close(); }
                }

                log += path + " deleted successfully.\n";
            }
            catch (Exception ex)
            {
                log += " FTP delete file failed. " + ex.Message + "\n";
                return false;
            }

            // Reached only when the server accepted the delete and the response was closed.
            return true;
        }

        /// <summary>
        /// Deletes multiple files from the given path.
        /// </summary>
        /// <param name="path">File path to be deleted.</param>
        /// <param name="extension">Extension of the files to be deleted.</param>
        /// <param name="log">Log feedback.</param>
        /// <returns>True if deleting was successful.</returns>
        private bool DeleteFiles(string path, string extension, ref string log)
        {
            try
            {
                string[] items = null;

                // The listing of path decides what gets deleted. If the listing fails, the method
                // returns false before anything is deleted.
                if (!GetDirectoryListing(path, ref items, ref log))
                {
                    throw new Exception("Failed to get directory listing from " + path);
                }

                foreach (string item in items)
                {
                    // Entries without a dot are skipped as directories. The others match only when
                    // the text after their last dot equals extension exactly, so "A.BIN" is kept
                    // when extension is "bin".
                    if (item.Contains(".") && GetFileExtension(item).Equals(extension))
                    {
                        // Delete passes a folder from Path.GetDirectoryName, such as "d:\exp", and
                        // Path.Combine inserts the separator: "d:\exp" with "x.bin" gives
                        // "d:\exp\x.bin".
                        string filePath = Path.Combine(path, item);

                        if (!DeleteFile(filePath, ref log))
                        {
                            // The first failed delete stops the loop; files removed before it stay
                            // removed.
                            throw new Exception("Failed to delete file " + filePath);
                        }
                    }
                }

                // Also returns true when no entry matched, including for an empty folder.
                return true;
            }
            catch (Exception ex)
            {
                log += "Failed to delete multiple files. " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Deletes directory from the given path.
        /// </summary>
        /// <param name="path">Directory path to be deleted.</param>
        /// <param name="log">Log feedback.</param>
        /// <returns>True if deleting was successful.</returns>
        private bool DeleteDirectory(string path, ref string log)
        {
            Thread.Sleep(500);

            log += " Trying to delete " + path + ".\n";

            try
            {
                // One trailing backslash is dropped so the request names the folder itself.
                // "d:\exp\" becomes "d:\exp", which FilePathToUri turns into "d%3A%5Cexp".
                if (path.EndsWith(@"\"))
                {
                    path = path.Substring(0, path.Length - 1);
                }

                UriBuilder uriBuilder = new UriBuilder()
                {
                    Scheme = Uri.UriSchemeFtp,
                    Host = m_IP,
                    Path = FilePathToUri(path)
                };

                FtpWebRequest webRequest = (FtpWebRequest)WebRequest.Create(uriBuilder.Uri);

                webRequest.Credentials = GetCredentials();
                webRequest.KeepAlive = false;
                // RemoveDirectory maps to RMD and removes only this one folder.
                // DeleteDirectoriesRecursively deletes its contents before calling here.
                webRequest.Method = WebRequestMethods.Ftp.RemoveDirectory;
                webRequest.UseBinary = true;
                webRequest.Proxy = null;
                webRequest.UsePassive = m_usePassive;
                webRequest.EnableSsl = true;
                ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();

                FtpWebResponse webResponse = (FtpWebResponse)webRequest.GetResponse();

                log += " Host response: " + webResponse.StatusDescription + "\n";

                Stream responseStream = null;
                StreamReader reader = null;

                try
                {
                    responseStream = webResponse.GetResponseStream();
                    reader = new StreamReader(responseStream, Encoding.UTF8);

                    if (reader != null)
                    {
                        string resp = reader.ReadToEnd();

                        if (!string.IsNullOrEmpty(resp))
                        {
                            log += "Host response stream: " + resp + "\n";
                        }
                    }
                }
                finally
                {
                    if (reader != null) { reader.Close(); }
                    if (responseStream != null) { responseStream.Close(); }
                    if (webResponse != null) { webResponse.Close(); }
                }

                log += path + " deleted successfully.\n";
            }
            catch (Exception ex)
            {
                log += " FTP delete file failed. " + ex.Message + "\n";
                return false;
            }

            // Failures are logged and returned as false rather than thrown, the same as in
            // DeleteFile.
            return true;
        }

        /// <summary>
        /// Deletes directories recursively from the given path.
        /// </summary>
        /// <param name="path">File path to be deleted.</param>
        /// <param name="log">Log feedback.</param>
        /// <returns>True if deleting was successful.</returns>
        private bool DeleteDirectoriesRecursively(string path, ref string log)
        {
            try
            {
                string[] items = null;

                // Works depth-first and post-order. This level's files are deleted first, then
                // each subfolder is emptied and removed by a recursive call, and this folder is
                // removed last.
                if (!GetDirectoryListing(path, ref items, ref log))
                {
                    throw new Exception("Failed to get directory listing.");
                }

                List<string> directories = new List<string>();

                foreach (string item in items)
                {
                    // Skip empty listing entries
                    if (item.Length == 0)
                    {
                        // An empty folder lists as an empty string, which GetDirectoryListing
                        // splits into a single "" entry. Skipping it stops Path.Combine from
                        // returning the folder path itself as a file to delete.
                        continue;
                    }

                    // Check if item is a file
                    if (item.Contains("."))
                    {
                        // Entries are sorted only by whether they contain a dot. "a.txt" goes to
                        // DeleteFile and "sub" is queued, and a folder named "v1.2" would also be
                        // sent to DeleteFile.
                        string filePath = Path.Combine(path, item);

                        if (!DeleteFile(filePath, ref log))
                        {
                            throw new Exception("Failed to delete file " + filePath);
                        }
                    }
                    // Item is a directory
                    else
                    {
                        // Folders are handled after the file loop, so a failed file delete ends
                        // the method before any recursion starts.
                        directories.Add(item);
                    }
                }

                if (directories.Count > 0)
                {
                    foreach (string folder in directories)
                    {
                        string folderPath = Path.Combine(path, folder);

                        // A failure anywhere below returns false up the whole chain, and deletions
                        // already made are not undone.
                        if (!DeleteDirectoriesRecursively(folderPath, ref log))
                        {
                            throw new Exception("Failed to delete directories recursively in " + path);
                        }
                    }

                    // A path ending in ":\" is a drive root such as "d:\"; its contents are
                    // removed but the root itself is kept. Both branches apply the same rule, so
                    // having subfolders only decides whether recursion runs first.
                    if (!path.EndsWith(":\\"))
                    {
                        if (!DeleteDirectory(path, ref log))
                        {
                            throw new Exception("Failed to delete directory " + path);
                        }
                    }
                }
                else if (!path.EndsWith(":\\"))
                {
                    if (!DeleteDirectory(path, ref log))
                    {
                        throw new Exception("Failed to delete directory " + path);
                    }
                }

                // Example: Delete(@"d:\exp") with entries "a.txt" and "sub" deletes d:\exp\a.txt,
                // recurses into d:\exp\sub, then removes d:\exp.
                return true;
            }
            catch (Exception ex)
            {
                log += "Failed to delete directories recursively. " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Gets directory listing.
        /// </summary>
        /// <param name="path">Directory path.</param>
        /// <param name="items">Directory items string array.</param>
        /// <param name="log">log log feedback.</param>
        /// <returns>True if getting directory listing was successful.</returns>
        private bool GetDirectoryListing(string path, ref string[] items, ref string log)
        {
            // Used by Dir, DeleteFiles and DeleteDirectoriesRecursively; it reports failure
            // through its return value and the log.
            Thread.Sleep(500);

            StringBuilder list = null;

            log += " Retrieving directory listing from " + path + ".\n";

            try
            {
                UriBuilder uriBuilder = new UriBuilder()
                {
                    Scheme = Uri.UriSchemeFtp,
                    Host = m_IP,
                    Path = FilePathToUri(path)
                };

                FtpWebRequest webRequest = (FtpWebRequest)WebRequest.Create(uriBuilder.Uri);

                webRequest.Credentials = GetCredentials();
                webRequest.KeepAlive = false;
                webRequest.Method = WebRequestMethods.Ftp.ListDirectory;
                webRequest.UseBinary = true;
                webRequest.Proxy = null;
                webRequest.UsePassive = m_usePassive;
                webRequest.EnableSsl = true;
                ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();

                // A missing folder or a rejected login throws here and goes to the catch, which
                // leaves list null.
                FtpWebResponse webResponse = (FtpWebResponse)webRequest.GetResponse();

                log += " Host response: " + webResponse.StatusDescription + "\n";

                Stream responseBuffer = null;
                StreamReader reader = null;

                try
                {
                    responseBuffer = webResponse.GetResponseStream();
                    reader = new StreamReader(responseBuffer, Encoding.UTF8);

                    if (reader != null)
                    {
                        log += " Host response stream:\n";

                        list = new StringBuilder();

                        string line = reader.ReadLine();

                        while (line != null)
                        {
                            // Each entry is also copied into the log, so the log grows with the
                            // size of the listing.
                            log += line + "\n";
                            list.Append(line);
                            list.Append("\n");
                            line = reader.ReadLine();
                        }

                        // Remove last newline
                        if (list.Length > 0)
                        {
                            // The last newline is removed so that Split gives no empty trailing
                            // entry. Lines "a.txt" and "sub" give "a.txt\nsub\n", then
                            // "a.txt\nsub", then {"a.txt", "sub"}.
                            list.Remove(list.ToString().LastIndexOf('\n'), 1);
                        }
                    }
                }
                finally
                {
                    if (reader != null) { reader.Close(); }
                    if (responseBuffer != null) { responseBuffer.Close(); }
                    if (webResponse != null) { webResponse.Close(); }
                }

                log += " File list retrieved successfully from " + path + " .\n";
            }
            catch (Exception ex)
            {
                log += " Failed to get file list from " + path + " . " + ex.Message + "\n";
                items = null;
            }

            if (list != null)
            {
                // An empty listing leaves the builder empty, and splitting "" gives one empty
                // string, not an empty array, so callers must handle that entry.
                items = list.ToString().Split('\n');
                return true;
            }
            else
            {
                // items is null when the builder was never created, for example when the request
                // failed before the stream was read.
                items = null;
                return false;
            }
        }

        /// <summary>
        /// Checks FTPS connection.
        /// </summary>
        /// <param name="log">log Log feedback.</param>
        /// <returns>True if connection is alive.</returns>
        public bool CheckConnection(out string log)
        {
            Thread.Sleep(500);
            log = string.Empty;

            // The check lists this fixed device folder, so a host without it fails the check even
            // if the login works.
            string dir = @"d:\bootloader\";

            try
            {
                log += "Checking FTP connection...\n";

                UriBuilder uriBuilderDevice = new UriBuilder()
                {
                    Scheme = Uri.UriSchemeFtp,
                    Host = m_IP,
                    Path = FilePathToUri(dir)
                };

                FtpWebRequest webRequest = (FtpWebRequest)WebRequest.Create(uriBuilderDevice.Uri);

                webRequest.Credentials = GetCredentials();
                webRequest.Method = WebRequestMethods.Ftp.ListDirectory;
                webRequest.UseBinary = true;
                webRequest.Proxy = null;
                webRequest.KeepAlive = false;
                // Only this method uses the 5-minute check timeout. Timeout limits the wait for
                // the response and ReadWriteTimeout limits stream reads.
                webRequest.Timeout = m_checkConnectionTimeout;
                webRequest.ReadWriteTimeout = m_checkConnectionTimeout;
                webRequest.UsePassive = m_usePassive;
                webRequest.EnableSsl = true;
                ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();

                FtpWebResponse response = null;

                try
                {
                    response = (FtpWebResponse)webRequest.GetResponse();
                }
                catch (WebException ex)
                {
                    // A WebException with no server response, such as no route, a timeout or a TLS
                    // failure, is rethrown below and turned into false by the outer catch.
                    if (ex.Response != null)
                    {
                        FtpWebResponse exResponse = (FtpWebResponse)ex.Response;

                        if (exResponse == null)
                        {
                            throw new Exception("Ftp response was null.");
                        }

                        FtpStatusCode statusCode = exResponse.StatusCode;

                        // Directory not found
                        if (statusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
                        {
                            log += " Host response: " + exResponse.StatusDescription + "\n";
                            log += " Directory " + dir + " was not found.\n";
                            log += " FTP connection check failed!\n";

                            if (response != null) { response.Close(); }

                            // A 550 reply means the server answered but the folder is missing.
                            // This returns false directly, with the host's reply logged.
                            return false;
                        }
                        else
                        {
                            if (response != null) { response.Close(); }

                            // Any other status also ends as false, through the outer catch, with
                            // the status code and description in the log.
                            throw new Exception("Failed to get list from directory " + dir + ". Status code: " + exResponse.StatusCode + ". Host response: " + exResponse.StatusDescription);
                        }
                    }
                    throw;
                }

                if (response != null) { response.Close(); }

                log += " Directory " + dir + " found.\n";
                log += " FTP connection check succeeded!\n";
            }
            catch (Exception ex)
            {
                // Every exception ends here, so the method reports all failures as false instead
                // of throwing.
                log += " FTP connection check failed. " + ex.Message + "\n";
                return false;
            }

            // True means the listing request returned successfully within the timeout.
            return true;
        }

        /// <summary>
        /// Uploads file to the given path.
        /// </summary>
        /// <param name="file">File to be uploaded.</param>
        /// <param name="filePath">Path where the file is uploaded.</param>
        /// <param name="log">Log feedback.</param>
        /// <returns>True if uploading succeeded.</returns>
        public bool UploadFile(byte[] file, string filePath, out string log)
        {
            Thread.Sleep(500);
            log = string.Empty;

            try
            {
                log += "Uploading file " + filePath + ".\n";

                UriBuilder uriBuilder = new UriBuilder()
                {
                    Scheme = Uri.UriSchemeFtp,
                    Host = m_IP,
                    Path = FilePathToUri(filePath)
                };

                FtpWebRequest webRequest = (FtpWebRequest)WebRequest.Create(uriBuilder.Uri);

                webRequest.Credentials = GetCredentials();
                webRequest.Method = WebRequestMethods.Ftp.UploadFile;
                webRequest.UseBinary = true;
                // ContentLength is set from the array before the stream is opened; a null array
                // throws here and is reported as false.
                webRequest.ContentLength = file.Length;
                webRequest.Proxy = null;
                webRequest.KeepAlive = false;
                // Upload and download use the 15-minute default timeout for both the response and
                // stream operations.
                webRequest.Timeout = m_defaultTimeout;
                webRequest.ReadWriteTimeout = m_defaultTimeout;
                webRequest.UsePassive = m_usePassive;
                webRequest.EnableSsl = true;
                ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();

                // The whole array is written in one call, and the stream is disposed before
                // GetResponse is called.
                using (Stream requestStream = webRequest.GetRequestStream())
                    requestStream.Write(file, 0, file.Length);
                // GetResponse collects the final reply, so an FTP error status after the transfer
                // throws into the catch; on success the reply is closed unread.
                webRequest.GetResponse().Close();

                log += " Upload succeeded.\n";
            }
            catch (Exception ex)
            {
                log += "FTP upload file failed. " + ex.Message + "\n";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Downloads file from the given path.
        /// </summary>
        /// <param name="file">Downloaded file.</param>
        /// <param name="filePath">Path for the file to be downloaded.</param>
        /// <param name="log">Log feedback.</param>
        /// <returns>True if downloading succeeded.</returns>
        public bool DownloadFile(out byte[] file, string filePath, out string log)
        {
            Thread.Sleep(500);
            log = string.Empty;

            try
            {
                log += "Downloading file " + filePath + ".\n";

                UriBuilder uriBuilder = new UriBuilder()
                {
                    Scheme = Uri.UriSchemeFtp,
                    Host = m_IP,
                    Path = FilePathToUri(filePath)
                };

                FtpWebRequest webRequest = (FtpWebRequest)WebRequest.Create(uriBuilder.Uri);

                webRequest.Credentials = GetCredentials();
                webRequest.Method = WebRequestMethods.Ftp.DownloadFile;
                webRequest.UseBinary = true;
                webRequest.Proxy = null;
                webRequest.KeepAlive = false;
                webRequest.Timeout = m_defaultTimeout;
                webRequest.ReadWriteTimeout = m_defaultTimeout;
                webRequest.UsePassive = m_usePassive;
                webRequest.EnableSsl = true;
                ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();

                // bytesRead starts at 1 only so that the loop body runs at least once.
                int bytesRead = 1;
                int bufferSize = 1024;
                List<byte[]> fileList = new List<byte[]>();

                using (WebResponse response = webRequest.GetResponse())
                using (Stream responseStream = response.GetResponseStream())
                {
                    while (bytesRead != 0)
                    {
                        // A new 1024-byte buffer for each read, so each list entry owns its bytes.
                        byte[] buffer = new byte[bufferSize];

                        // Read may return fewer bytes than requested before the end, so every
                        // short read is trimmed, not only the last one. The final read returns 0
                        // and adds an empty array, which also ends the loop.
                        bytesRead = responseStream.Read(buffer, 0, buffer.Length);

                        // Trim buffer to correct size
                        if (bytesRead < bufferSize)
                        {
                            byte[] trimmedBuffer = new byte[bytesRead];
                            Array.Copy(buffer, trimmedBuffer, trimmedBuffer.Length);
                            buffer = trimmedBuffer;
                        }

                        fileList.Add(buffer);
                    }
                }

                // Calculate file size
                int fileSize = 0;
                // Example: a 2500-byte file read in full chunks gives entries of 1024, 1024, 452
                // and 0 bytes, so fileSize is 2500.
                foreach (byte[] arr in fileList)
                {
                    fileSize += arr.Length;
                }

                // Create file from bytes
                int position = 0;
                // The chunks are copied back in read order, each at the running offset: 0, then
                // 1024, then 2048.
                file = new byte[fileSize];
                foreach (byte[] arr in fileList)
                {
                    Array.Copy(arr, 0, file, position, arr.Length);
                    position += arr.Length;
                }

                log += " Download succeeded.\n";
            }
            catch (Exception ex)
            {
                log += "FTP download file failed. " + ex.Message + "\n";
                // file is set to null on any failure, including one that happens after part of the
                // data was read.
                file = null;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Deletes file/files/directory from the given path.
        /// </summary>
        /// <param name="path">File/directory path. Use asterisk sign (*) when deleting multiple files. E.g. d:\exp\*.ext.</param>
        /// <param name="log">Log feedback.</param>
        /// <returns>True if deleting was successful.</returns>
        public bool Delete(string path, out string log)
        {
            Thread.Sleep(500);
            log = string.Empty;

            try
            {
                // The order of checks matters: a dot-less path is treated as a folder before the
                // asterisk test. "d:\exp" deletes the folder tree, and "d:\exp\*" with no dot is
                // also taken as a folder path. "d:\exp\*.bin" contains a dot and reaches the
                // wildcard branch.
                if (IsDirectory(path, ref log))
                {
                    return DeleteDirectoriesRecursively(path, ref log);
                }
                else if (path.Contains(Convert.ToString(m_asteriskChar)))
                {
                    // For "d:\exp\*.bin", GetDirectoryName gives "d:\exp" and the extension is
                    // "bin", so every listed name ending in ".bin" is deleted. The asterisk may be
                    // anywhere in the path for this branch, but only the text after the last dot
                    // of the file-name part is used as the filter.
                    return DeleteFiles(Path.GetDirectoryName(path), GetFileExtension(Path.GetFileName(path)), ref log);
                }
                else
                {
                    // Any other path with a dot is deleted as a single file.
                    return DeleteFile(path, ref log);
                }
            }
            catch (Exception ex)
            {
                // The helpers return false instead of throwing, so this mainly catches failures in
                // IsDirectory or the Path calls, such as a null path.
                throw new Exception("Failed to delete " + path + " Exception: " + ex.Message + "\n");
            }
        }

        /// <summary>
        /// Creates new directory to the given path.
        /// </summary>
        /// <param name="dirPath">Directory path where the directory is created.</param>
        /// <param name="log">Log feedback.</param>
        /// <returns>True if creating was successful.</returns>
        public bool MkDir(string dirPath, out string log)
        {
            Thread.Sleep(500);
            log = string.Empty;

            try
            {
                log += "Creating new directory " + dirPath + ".\n";

                UriBuilder uriBuilder = new UriBuilder()
                {
                    Scheme = Uri.UriSchemeFtp,
                    Host = m_IP,
                    Path = FilePathToUri(dirPath)
                };

                FtpWebRequest webRequest = (FtpWebRequest)WebRequest.Create(uriBuilder.Uri);

                webRequest.Credentials = GetCredentials();
                webRequest.KeepAlive = false;
                // MakeDirectory creates one folder named by the whole encoded path, and the
                // server's reply decides success.
                webRequest.Method = WebRequestMethods.Ftp.MakeDirectory;
                webRequest.UseBinary = true;
                webRequest.Proxy = null;
                webRequest.UsePassive = m_usePassive;
                webRequest.EnableSsl = true;
                ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();

                FtpWebResponse webResponse = (FtpWebResponse)webRequest.GetResponse();

                // The reply body is closed unread; a failure status throws from GetResponse above
                // and is reported as false.
                webResponse.GetResponseStream().Close();
                webResponse.Close();

                log += " Directory creating succeeded.\n";
            }
            catch (Exception ex)
            {
                log += "FTP make dir failed. " + ex.Message + "\n";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks target existence from the device. Use absolute paths with backslashes only.
        /// </summary>
        /// <param name="path">Absolute target path</param>
        /// <param name="log">Log feedback.</param>
        /// <returns>True if target exist.</returns>
        public bool Exist(string path, out string log)
        {
            Thread.Sleep(500);
            log = string.Empty;

            try
            {
                string dirPath = string.Empty;
                string fileName = string.Empty;

                // ParseFilePath throws for a path with no backslash, so unlike most public methods
                // this one reports bad input as an exception.
                ParseFilePath(path, out dirPath, out fileName);

                // A trailing backslash leaves fileName empty, so "d:\exp\" goes to DirExist.
                // "d:\exp\a.txt" lists "d:\exp\" and looks for "a.txt", and "d:\exp\*.bin" looks
                // for any ".bin" entry. "d:\exp" with no trailing backslash is checked as an entry
                // named "exp" in "d:\".
                if (!fileName.Equals(string.Empty))
                {
                    return FileExist(dirPath, fileName, out log);
                }
                else
                {
                    return DirExist(dirPath, out log);
                }
            }
            catch (Exception ex)
            {
                // Errors from FileExist or DirExist, network failures included, are wrapped once
                // more here and rethrown.
                throw new Exception("Failed to resolve target " + path + " existence. " + ex.Message + "\n");
            }
        }

        /// <summary>
        /// Renames file in the given path.
        /// </summary>
        /// <param name="oldFilePath">Current file path.</param>
        /// <param name="newFileName">New file name.</param>
        /// <param name="log">Log feedback.</param>
        /// <returns>True if renaming was successful.</returns>
        public bool Rename(string oldFilePath, string newFileName, out string log)
        {
            Thread.Sleep(500);
            log = string.Empty;

            try
            {
                log += "Renaming " + oldFilePath + " to " + newFileName + ".\n";

                UriBuilder uriBuilderDevice = new UriBuilder()
                {
                    Scheme = Uri.UriSchemeFtp,
                    Host = m_IP,
                    Path = FilePathToUri(oldFilePath)
                };

                FtpWebRequest webRequest = (FtpWebRequest)WebRequest.Create(uriBuilderDevice.Uri);

                webRequest.Credentials = GetCredentials();
                webRequest.KeepAlive = false;
                webRequest.Method = WebRequestMethods.Ftp.Rename;
                // RenameTo is passed as given, not through FilePathToUri like the source path, so
                // it carries the new name only, as the parameter describes.
                webRequest.RenameTo = newFileName;
                webRequest.UseBinary = true;
                webRequest.Proxy = null;
                webRequest.UsePassive = m_usePassive;
                webRequest.EnableSsl = true;
                ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();

                FtpWebResponse webResponse = (FtpWebResponse)webRequest.GetResponse();

                // The reply body is not used; a rejected rename throws from GetResponse and is
                // reported as false.
                webResponse.GetResponseStream().Close();
                webResponse.Close();

                log += " Directory creating succeeded.\n";
            }
            catch (Exception ex)
            {
                log += "FTP rename file failed. " + ex.Message + "\n";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets directory listing of the given path.
        /// </summary>
        /// <param name="path">Path to be listed.</param>
        /// <param name="items">Directory items.</param>
        /// <param name="log">Log feedback.</param>
        /// <returns>True if getting directory listing was successful.</returns>
        public bool Dir(string path, out string[] items, out string log)
        {
            // Clears both outputs and then hands off. The result, including the single empty entry
            // for an empty folder, is exactly what GetDirectoryListing produces.
            items = null;
            log = string.Empty;
            return GetDirectoryListing(path, ref items, ref log);
        }

        /// <summary>
        /// Gets file details of the given path.
        /// </summary>
        /// <param name="path">Path to be listed.</param>
        /// <param name="fileDetails">File details.</param>
        /// <param name="log">Log feedback.</param>
        /// <returns>True if getting file details was successful.</returns>
        public bool GetFileDetails(string path, out FileDetail[] fileDetails, out string log)
        {
            Thread.Sleep(500);
            fileDetails = null;
            log = string.Empty;

            log += " Retrieving file details from " + path + ".\n";

            try
            {
                UriBuilder uriBuilder = new UriBuilder()
                {
                    Scheme = Uri.UriSchemeFtp,
                    Host = m_IP,
                    Path = FilePathToUri(path)
                };

                FtpWebRequest webRequest = (FtpWebRequest)WebRequest.Create(uriBuilder.Uri);

                webRequest.Credentials = GetCredentials();
                webRequest.KeepAlive = false;
                // ListDirectoryDetails asks for the server's long listing (LIST), whose line
                // format varies by server, and leaves the parsing to FileDetailParser.
                webRequest.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
                webRequest.UseBinary = true;
                webRequest.Proxy = null;
                webRequest.UsePassive = m_usePassive;
                webRequest.EnableSsl = true;
                ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();

                FtpWebResponse webResponse = (FtpWebResponse)webRequest.GetResponse();

                log += " Host response: " + webResponse.StatusDescription + "\n";

                Stream responseBuffer = null;
                StreamReader reader = null;

                try
                {
                    responseBuffer = webResponse.GetResponseStream();
                    reader = new StreamReader(responseBuffer, Encoding.UTF8);

                    if (reader != null)
                    {
                        // The whole reply is read into one string and given to the parser in a
                        // single call.
                        string resp = reader.ReadToEnd();

                        fileDetails = FileDetailParser.GetFileDetails(resp);
                    }
                }
                finally
                {
                    if (reader != null) { reader.Close(); }
                    if (responseBuffer != null) { responseBuffer.Close(); }
                    if (webResponse != null) { webResponse.Close(); }
                }

                log += " File details retrieved successfully from " + path + " .\n";
            }
            catch (Exception ex)
            {
                log += " Failed to get file details from " + path + " . " + ex.Message + "\n";
                // Any exception, including one thrown by the parser, sets fileDetails to null.
                fileDetails = null;
            }

            // Success depends only on fileDetails being non-null, so if the parser returns an
            // empty array, that still counts as success.
            if (fileDetails != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #region Private constant variables.

        /// <summary>
        /// IP address.
        /// </summary>
        private string m_IP = string.Empty;

        /// <summary>
        /// Username used for the connection.
        /// </summary>
        private string m_userName = string.Empty;

        /// <summary>
        /// Password used for the connection.
        /// </summary>
        private string m_password = string.Empty;

        /// <summary>
        /// Use Otp
        /// </summary>
        private bool m_useOTP;

        /// <summary>
        /// Default timeout
        /// </summary>
        private int m_defaultTimeout = 900000; // 900000ms = 15min

        /// <summary>
        /// Check connection timeout.
        /// </summary>
        private int m_checkConnectionTimeout = 300000; // 300000ms = 5min

        /// <summary>
        /// Asterisk char
        /// </summary>
        private const char m_asteriskChar = '*';

        /// <summary>
        /// Use passive mode.
        /// </summary>
        private bool m_usePassive = false;

        #endregion
    }
}
