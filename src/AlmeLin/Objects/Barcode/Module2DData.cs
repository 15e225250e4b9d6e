/*
 * Splits a module's scanned 2D string into serial number, ID and BOM. It keeps the raw text and,
 * when the string has exactly three comma-separated parts, the second and third parts too. The
 * string constructor stores RawData and parses at once, so a malformed string makes the
 * constructor throw; the parameterless constructor leaves every field null for XML
 * deserialization. BOMWithoutRevision and Revision split BOM at its last character, and ToString
 * builds a multi-line, tab-aligned summary from them.
 */
using System;
using System.Text;
using System.Xml.Serialization;

namespace AlmeLin.Objects.Barcode
{
    /// <summary>
    /// Module 2D data.
    /// </summary>
    [Serializable]
    public class Module2DData
    {
        #region Constructors

        public Module2DData() { }

        /// <summary>
        /// Module 2D data.
        /// </summary>
        /// <param name="data">Raw data.</param>
        public Module2DData(string data)
        {
            this.RawData = data;
            this.ParseData(data);
        }
        #endregion

        #region Functions
        
        /// <summary>
        /// Parse module 2D data.
        /// </summary>
        /// <param name="data">String data.</param>
        private void ParseData(string data)
        {
            try
            {
                string[] pieces;
                if (data.Contains(","))
                {
                    pieces = data.Split(',');
                }
                else
                {
                    pieces = new string[] { data };
                }

                // The first comma-separated part has fixed widths: characters 0 to 11 are the
                // serial number, 12 to 18 the ID, and everything from index 19 on is the BOM,
                // trimmed of surrounding whitespace. A first part shorter than 19 characters makes
                // Substring throw, and the catch below rewraps that error.
                this.SerialNumber = pieces[0].Substring(0, 12);
                this.ID = pieces[0].Substring(12, 7);
                this.BOM = pieces[0].Substring(19, pieces[0].Length - 12 - 7).Trim();

                // Parts after the first are kept only when there are exactly three; with two, or
                // with four or more, they are dropped.
                if (pieces.Length == 3)
                {
                    this.SecondPieceFromTheRawData = pieces[1];
                    this.ThirdPieceFromTheRawData = pieces[2];
                }
            }
            
            catch (Exception ex)
            {
                throw new Exception("Failed to parse module 2D data.", ex);
            }
        }

        /// <summary>
        /// To string override.
        /// </summary>
        /// <returns>Module2DData in string format.</returns>
        public override string ToString()
        {
            StringBuilder text = new StringBuilder();
            if (!string.IsNullOrEmpty(this.BOMWithoutRevision))
            {
                text.AppendLine(string.Format("BOM:\t\t{0}", this.BOMWithoutRevision));
            }
            // Both BOMWithoutRevision above and Revision here throw when BOM is empty, so ToString
            // only works once a BOM has been parsed.
            if (!string.IsNullOrEmpty(this.Revision.ToString()))
            {
                text.AppendLine(string.Format("Revision:\t\t{0}", this.Revision));
            }
            if (!string.IsNullOrEmpty(this.SerialNumber))
            {
                text.AppendLine(string.Format("Serial number:\t{0}", this.SerialNumber));
            }
            if (!string.IsNullOrEmpty(ID))
            {
                text.AppendLine(string.Format("ID:\t\t{0}", this.ID));
            }
            return text.ToString();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Raw data in 2D data.
        /// </summary>
        public string RawData { get; set; }
        /// <summary>
        /// Serial number.
        /// </summary>
        public string SerialNumber { get; set; }
        /// <summary>
        /// BOM.
        /// </summary>
        public string BOM { get; set; }
        /// <summary>
        /// BOM without revision.
        /// </summary>
        [XmlIgnore]
        public string BOMWithoutRevision
        {
            get
            {
                if (!string.IsNullOrEmpty(this.BOM))
                {
                    // The last character of BOM is the revision: for BOM "ABC123D" this returns
                    // "ABC123", and Revision returns 'D'.
                    return this.BOM.Substring(0, this.BOM.Length - 1);
                }
                
                throw new Exception("BOM not available!");
            }
        }
        /// <summary>
        /// Minimum compatible revision.
        /// </summary>
        [XmlIgnore]
        public char Revision
        {
            get
            {
                if (!string.IsNullOrEmpty(this.BOM))
                {
                    return this.BOM[this.BOM.Length - 1];
                }

                throw new Exception("BOM not available!");
            }
        }
        /// <summary>
        /// ID.
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// Second piece from the raw data.
        /// </summary>
        public string SecondPieceFromTheRawData { get; set; }
        /// <summary>
        /// Third piece from the raw data.
        /// </summary>
        public string ThirdPieceFromTheRawData { get; set; }
        #endregion
    }
}
