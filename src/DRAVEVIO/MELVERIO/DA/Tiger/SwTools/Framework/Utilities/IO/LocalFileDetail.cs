/*
 * Holds a local file's path, size, last write time and directory flag, read once from a FileInfo
 * when it is built from a path. The parameterless constructor and public setters also let the
 * properties be filled in directly, such as when XmlSerializer creates the object.
 */
using System;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Interfaces;
using System.Xml.Serialization;
using System.IO;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.IO
{
    public class LocalFileDetail : IFileDetail
    {
        #region Public Constructor

        public LocalFileDetail() { }

        /// <summary>
        /// Every value is a snapshot taken here, so later changes to the file on disk are not
        /// reflected.
        /// </summary>
        public LocalFileDetail(string filePath)
        {
            var file = new FileInfo(filePath);
            // FileInfo.ToString returns the path as it was passed in, so a relative input such as
            // "data\a.bin" stays relative in RawLine while FilePath holds the full path.
            RawLine = file.ToString();
            FilePath = file.FullName;
            // Length throws FileNotFoundException when no file exists at the path, so a missing
            // path makes construction fail at this step.
            Size = file.Length;
            // LastWriteTime is in local time, not UTC.
            Modified = file.LastWriteTime;
            // Directory status comes from the file's attributes, so a file named "readme" gets
            // IsDirectory false.
            if ((file.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
            {
                IsDirectory = true;
            }
            else
            {
                IsDirectory = false;
            }
        }

        #endregion

        #region IFileDetail Members

        [XmlAttribute("RawLine")]
        public string RawLine { get; set; }
        [XmlAttribute("FilePath")]
        public string FilePath { get; set; }
        [XmlAttribute("Size")]
        public long Size { get; set; }
        [XmlAttribute("Modified")]
        public DateTime Modified { get; set; }
        [XmlAttribute("IsDirectory")]
        public bool IsDirectory { get; set; }

        #endregion
    }
}
