/*
 * Turns the raw text of an FTP directory-details listing into an array of FileDetail entries.
 * GetFileDetails splits the text on newlines and asks GuessFileListStyle for one listing style
 * that applies to every line. Each nonempty line then goes to the parser for that style. The Unix
 * parser peels fields off the front with CutSubstringFromStringWithTrim, the Windows parser reads
 * fixed widths, and the IED parser splits on spaces. A line that fails to parse throws, so one bad
 * line makes the whole call fail.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using FTPUtils.Utils;

namespace FTPSUtils.Utils {
    /// <summary>
    /// Parses result from FTP ListDirectoryDetails command
    /// </summary>
    public static class FileDetailParser {
        /// <summary>
        /// All formats are parsed with the invariant culture, so month names must be English
        /// abbreviations such as Jan. The two Unix formats cover a date shown with a time and a
        /// date shown with a year.
        /// </summary>
        private const string UNIXDATEFORMAT = "MMM d HH:mm";
        private const string UNIXYEARDATEFORMAT = "MMM d yyyy";
        private const string WINDOWSDATEFORMAT = "MM-dd-yy HH:mmtt";
        private const string IEDDATEFORMAT = "dd/MM/yy HH:mm:ss";

        /// <summary>
        /// Expects fixed widths at the start: an 8-character date, then a 7-character time with an
        /// AM/PM marker, then either &lt;DIR&gt; or a size, then the name. For "01-15-20  10:05AM
        /// &lt;DIR&gt;  docs" it reads date "01-15-20", time "10:05AM" and directory "docs".
        /// </summary>
        private static FileDetail ParseFileDetailFromWindowsStyleRecord(string dataRecord) {
            string trimmedDataRecord = dataRecord.Trim();

            //fetch substrings from datarecord string
            string dateSubstring = trimmedDataRecord.Substring(0, 8);
            trimmedDataRecord = trimmedDataRecord.Substring(8, trimmedDataRecord.Length - 8).Trim();

            string timeSubstring = trimmedDataRecord.Substring(0, 7);
            trimmedDataRecord = trimmedDataRecord.Substring(7, trimmedDataRecord.Length - 7).Trim();

            string dateTimeSubstring = dateSubstring + " " + timeSubstring;

            //parse date and time
            DateTime dateTime;
            if (!DateTime.TryParseExact(dateTimeSubstring, WINDOWSDATEFORMAT,
                                        DateTimeFormatInfo.InvariantInfo,
                                        DateTimeStyles.None, out dateTime)) {
                throw new Exception(dateTimeSubstring + " cannot be converted to DateTime value using date format " + WINDOWSDATEFORMAT);
            }

            bool isDirectory;
            // Substring(0, 5) needs at least five characters after the time, otherwise it throws.
            if (trimmedDataRecord.Substring(0, 5) == "<DIR>") {
                isDirectory = true;
                trimmedDataRecord = trimmedDataRecord.Substring(5, trimmedDataRecord.Length - 5).Trim();
            } else {
                trimmedDataRecord = trimmedDataRecord.Remove(0, trimmedDataRecord.IndexOf(' ') + 1); //remove file size, we don't need it, skip to next space after that
                isDirectory = false;
            }

            string name = trimmedDataRecord;

            return new FileDetail(isDirectory, dateTime, name);
        }

        /// <summary>
        /// Reads an ls -l style line: permissions, link count, owner, group, size, date and name.
        /// Each cut removes one field from the front, so the calls must stay in this order. The
        /// name is whatever remains, so names containing spaces survive.
        /// </summary>
        private static FileDetail ParseFileDetailFromUnixStyleRecord(string dataRecord) {
            string trimmedDataRecord = dataRecord.Trim();

            // Only the first character sets the directory flag, but all ten characters are kept
            // for FileDetail.
            string permissionString = trimmedDataRecord.Substring(0, 10);
            bool isDirectory = (permissionString[0] == 'd');

            //remove leftmost item, we don't need it
            trimmedDataRecord = trimmedDataRecord.Substring(11).Trim();

            // Discards the link count.
            CutSubstringFromStringWithTrim(ref trimmedDataRecord, ' ', 0);

            string owner = CutSubstringFromStringWithTrim(ref trimmedDataRecord, ' ', 0);
            string group = CutSubstringFromStringWithTrim(ref trimmedDataRecord, ' ', 0);
            CutSubstringFromStringWithTrim(ref trimmedDataRecord, ' ', 0); //size, don't need
            // The search starts at index 8 so the spaces inside the date are skipped. "Jan 15
            // 10:05 a.txt" yields "Jan 15 10:05", and "Jan  5  2020 a.txt" yields "Jan  5  2020".
            string dateTimeSubstring = CutSubstringFromStringWithTrim(ref trimmedDataRecord, ' ', 8);
            DateTime dateTime;
            // AllowInnerWhite lets a padded day such as "Jan  5" match the single-space pattern. A
            // date shown with a time carries no year, so the year comes from the parsing defaults
            // rather than from the listing.
            if (!DateTime.TryParseExact(dateTimeSubstring, new[] { UNIXDATEFORMAT, UNIXYEARDATEFORMAT },
                                        DateTimeFormatInfo.InvariantInfo,
                                        DateTimeStyles.AllowInnerWhite, out dateTime)) {
                throw new Exception(dateTimeSubstring + " cannot be converted to DateTime value using date format " + UNIXDATEFORMAT + " or " + UNIXYEARDATEFORMAT);
            }
            string name = trimmedDataRecord;

            return new FileDetail(permissionString, owner, group, isDirectory, dateTime, name);
        }

        /// <summary>
        /// Expects exactly four fields: name, &lt;DIR&gt; or size, a dd/MM/yy date and a time.
        /// "report.txt 1024 15/01/20 10:05:00" gives a 1024-byte file. A name containing a space
        /// gives five pieces and throws.
        /// </summary>
        private static FileDetail ParseFileDetailFromIEDStyleRecord(string dataRecord) {
            string name = string.Empty;
            bool isDir = false;
            long size = 0;

            string trimmedDataRecord = dataRecord.Trim();

            // Split yields empty strings between consecutive spaces. These are dropped so that
            // padding between columns isn't counted as a field.
            string[] splitArray = trimmedDataRecord.Split(' ');
            var items = new List<string>();
            foreach (string splitItem in splitArray) {
                if (!string.IsNullOrEmpty(splitItem))
                    items.Add(splitItem);
            }
            if (items.Count != 4) {
                throw new Exception(String.Format("Data record contained {0} pieces while expecting 4 pieces!", items.Count));
            }
            name = items[0];

            if (items[1] == "<DIR>") {
                isDir = true;
            } else {
                isDir = false;
                if (!long.TryParse(items[1], out size)) {
                    throw new Exception(String.Format("{0} is not a valid size (integer)!", items[1]));
                }
            }
            string dateTimeSubstring = items[2] + " " + items[3];
            DateTime dateTime;
            if (!DateTime.TryParseExact(dateTimeSubstring, IEDDATEFORMAT,
                                        DateTimeFormatInfo.InvariantInfo,
                                        DateTimeStyles.None, out dateTime)) {
                throw new Exception(dateTimeSubstring + " cannot be converted to DateTime value using date format " + IEDDATEFORMAT);
            }

            return new FileDetail(isDir, dateTime, name, size);
        }

        /// <summary>
        /// Returns on the first line that fits. A line longer than 10 characters whose first ten
        /// form a pattern like "drwxr-xr-x" means Unix. A line longer than 8 whose first eight look
        /// like "01-15-20" means Windows. Lines matching neither, such as "total 8", are passed
        /// over, and if no line matches, the listing is treated as IED.
        /// </summary>
        private static FileListStyle GuessFileListStyle(string[] dataRecords) {
            foreach (string currentRecord in dataRecords) {
                if (currentRecord.Length > 10 &&
                    Regex.IsMatch(currentRecord.Substring(0, 10), "(-|d)(-|r)(-|w)(-|x)(-|r)(-|w)(-|x)(-|r)(-|w)(-|x)")) {
                    return FileListStyle.Unix;
                } else if (currentRecord.Length > 8 &&
                           Regex.IsMatch(currentRecord.Substring(0, 8), "[0-9][0-9]-[0-9][0-9]-[0-9][0-9]")) {
                    return FileListStyle.Windows;
                }
            }

            return FileListStyle.IED;
        }

        /// <summary>
        /// Returns the text before the first occurrence of character at or after startIndex and
        /// leaves the trimmed rest in the ref argument. Given "2 root staff 4096 ...", it returns
        /// "2" and leaves "root staff 4096 ...". If the character is absent, IndexOf gives -1 and
        /// Substring throws.
        /// </summary>
        private static string CutSubstringFromStringWithTrim(ref string trimmedDataRecord, char character, int startIndex) {
            int index = trimmedDataRecord.IndexOf(character, startIndex);
            string retVal = trimmedDataRecord.Substring(0, index);
            trimmedDataRecord = trimmedDataRecord.Substring(index).Trim();

            return retVal;
        }

        public static FileDetail[] GetFileDetails(string datastring) {
            var lstFileDetails = new List<FileDetail>();

            // Lines from a CRLF listing keep their trailing carriage return, and each parser's
            // initial Trim removes it.
            string[] dataRecords = datastring.Split('\n');

            FileListStyle fileListStyle = GuessFileListStyle(dataRecords);

            foreach (string dataRecord in dataRecords) {
                // The summary line of a Unix listing ("total 8") is no entry.
                if (fileListStyle != FileListStyle.Unknown && dataRecord != "" &&
                    !(fileListStyle == FileListStyle.Unix && dataRecord.StartsWith("total "))) {
                    // If no case of the switch replaces this placeholder named "..", the check
                    // below drops it.
                    var fileDetail = new FileDetail("..");
                    switch (fileListStyle) {
                        case FileListStyle.Unix:
                            fileDetail = ParseFileDetailFromUnixStyleRecord(dataRecord);
                            break;
                        case FileListStyle.Windows:
                            fileDetail = ParseFileDetailFromWindowsStyleRecord(dataRecord);
                            break;
                        case FileListStyle.IED:
                            fileDetail = ParseFileDetailFromIEDStyleRecord(dataRecord);
                            break;
                    }

                    //silently ignore any '.' and '..'-entries
                    if (fileDetail.Name != "." && fileDetail.Name != "..") {
                        lstFileDetails.Add(fileDetail);
                    }
                }
            }

            return lstFileDetails.ToArray();
        }
    }
}
