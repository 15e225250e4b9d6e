using System;
using System.Xml.Serialization;

namespace AlmeLin.Rules.Classes
{
    /// <summary>
    /// This class is used for decoding material codes
    /// </summary>
    public class MaterialCodeDescription
    {
        #region Overridden method

        /// <summary>
        /// String representation of the object
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Null or empty version is left out so no double space appears, e.g. "Name Area"
            // versus "Name 2.0 Area".
            if (string.IsNullOrEmpty(this.ProductSeriesVersion))
            {
                return string.Format("{0} {1}", this.ProductName, this.MarketingArea);
            }
            else
            {
                // Any null name or area still formats as an empty string, giving leading or
                // trailing spaces.
                return string.Format("{0} {1} {2}", this.ProductName, this.ProductSeriesVersion, this.MarketingArea);
            }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Material (FIL) number
        /// </summary>
        [XmlAttribute("MaterialCode")]
        public string MaterialCode { get; set; }

        /// <summary>
        /// Product family
        /// </summary>
        [XmlAttribute("ProductSeries")]
        public string ProductSeries { get; set; }

        /// <summary>
        /// Product version (2.0, 3.0, WiFi, USB)
        /// </summary>
        [XmlAttribute("ProductSeriesVersion")]
        public string ProductSeriesVersion { get; set; }

        /// <summary>
        /// Marketing area
        /// </summary>
        [XmlAttribute("MarketingArea")]
        public string MarketingArea { get; set; }

        /// <summary>
        /// Product name
        /// </summary>
        [XmlAttribute("ProductName")]
        public string ProductName { get; set; }

        #endregion

    }
}
