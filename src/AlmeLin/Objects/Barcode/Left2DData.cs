using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AlmeLin.Objects.Barcode
{
    /// <summary>
    /// Left 2D data.
    /// </summary>
    [Serializable]
    public class Left2DData
    {
        #region Constructors

        /// <summary>
        /// Needed for XML serialization.
        /// </summary>
        public Left2DData() { }

        /// <summary>
        /// Left 2D data constructor.
        /// </summary>
        /// <param name="data">Raw data.</param>
        public Left2DData(string data)
        {
            // Raw text is kept ahead of parsing; parse errors still escape the constructor, so no
            // half-parsed object is returned.
            this.RawData = data;
            this.ParseData(data);
        }
        #endregion

        #region Functions
        
        /// <summary>
        /// Parse left 2D data.
        /// </summary>
        /// <param name="data">Raw data.</param>
        private void ParseData(string data)
        {
            try
            {
                // Exactly three '|' fields: ordercode, pluscodes, MAC addresses.
                string[] pieces = data.Split('|');

                if (pieces.Length != 3)
                {
                    throw new Exception("Left 2D data contained " + pieces.Length + " pieces, expecting three (3).");
                }

                Ordercode = pieces[0];
                this.ParsePluscodes(pieces[1]);
                this.ParseMACs(pieces[2]);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to parse left 2D data.", ex);
            }
        }

        /// <summary>
        /// Parse pluscodes.
        /// </summary>
        /// <param name="data">Pluscodes data.</param>
        private void ParsePluscodes(string data)
        {
            try
            {
                this.PluscodeRawData = data;
                string[] pieces = data.Split('+');
                // Product series is characters 3 to 5 of the first field; a first field shorter
                // than 6 characters throws. Example: "ABCDEF+P1+P2" gives series "DEF" and
                // pluscodes "P1", "P2". An empty code between two '+' is kept as an empty string.
                ProductSeries = pieces[0].Substring(3, 3);
                Pluscodes = new List<string>();
                for (int i = 1; i < pieces.Length; i++)
                {
                    Pluscodes.Add(pieces[i]);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to parse pluscodes.", ex);
            }
        }

        /// <summary>
        /// Parse MAC addresses.
        /// </summary>
        /// <param name="data">String data.</param>
        private void ParseMACs(string data)
        {
            try
            {
                string[] pieces = data.Split(',');

                // Exactly two comma-separated addresses.
                if (pieces.Length != 2)
                {
                    throw new Exception("MAC data contained " + pieces.Length + " pieces, expecting two (2).");
                }

                // The first address is MAC2, the front port, the second MAC1, the rear port,
                // matching the node texts.
                MAC2 = pieces[0];
                MAC1 = pieces[1];
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to parse MACs.", ex);
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Product series.
        /// Added after 2.6.5.
        /// </summary>
        public string ProductSeries { get; set; }
        /// <summary>
        /// Raw data in 2D data.
        /// </summary>
        public string RawData { get; set; }
        /// <summary>
        /// Ordercode.
        /// </summary>
        public string Ordercode { get; set; }
        /// <summary>
        /// Ordercode node text for TreeNode control.
        /// </summary>
        [XmlIgnore]
        public string OrdercodeNodeText
        {
            get
            {
                string txt = "Ordercode: ";
                if (!string.IsNullOrEmpty(this.Ordercode))
                {
                    txt += this.Ordercode;
                }
                return txt;
            }
        }
        /// <summary>
        /// Added after 2.6.5.
        /// Raw pluscode data.
        /// </summary>
        public string PluscodeRawData { get; set; }
        /// <summary>
        /// Pluscodes.
        /// </summary>
        public List<string> Pluscodes { get; set; }
        /// <summary>
        /// MAC1.
        /// </summary>
        public string MAC1 { get; set; }
        /// <summary>
        /// MAC1 node text for TreeNode control.
        /// </summary>
        [XmlIgnore]
        public string MAC1NodeText
        {
            get
            {
                string txt = "Rear port MAC1: ";
                if (!string.IsNullOrEmpty(this.MAC1))
                {
                    txt += this.MAC1;
                }
                return txt;
            }
        }      
        /// <summary>
        /// MAC2.
        /// </summary>
        public string MAC2 { get; set; }
        /// <summary>
        /// MAC2 node text for TreeNode control.
        /// </summary>
        [XmlIgnore]
        public string MAC2NodeText
        {
            get
            {
                string txt = "Front port MAC2: ";
                if (!string.IsNullOrEmpty(this.MAC2))
                {
                    txt += this.MAC2;
                }
                return txt;
            }
        }
        #endregion
    }
}
