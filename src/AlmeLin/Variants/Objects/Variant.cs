/*
 * Describes one product variant read from XML attributes. MaterialCode builds a code from the
 * product name or order code rule, a one-letter marketing area code and the hardware revision.
 * ToString joins six descriptive fields, and CompareTo sorts variants by that string.
 */
using System;
using System.Linq;
using System.Xml.Serialization;

namespace AlmeLin.Variants.Objects
{
    public class Variant : IComparable
    {
        [XmlAttribute("BOM")]
        public string BOM { get; set; }

        [XmlAttribute("ProductSeries")]
        public string ProductSeries { get; set; }

        [XmlAttribute("ProductSeriesVersion")]
        public string ProductSeriesVersion { get; set; }

        [XmlAttribute("MarketingArea")]
        public string MarketingArea { get; set; }

        [XmlAttribute("Revision")]
        public string Revision { get; set; }

        [XmlAttribute("ProductName")]
        public string ProductName { get; set; }

        [XmlAttribute("SoftwareVersion")]
        public string SoftwareVersion { get; set; }

        [XmlAttribute("Configuration")]
        public string Configuration { get; set; }

        [XmlAttribute("LanguageID")]
        public string LanguageID { get; set; }

        [XmlAttribute("DeliveryEmbargo")]
        public bool DeliveryEmbargo { get; set; }

        [XmlAttribute("HWRevision")]
        public string HWRevision { get; set; }

        [XmlAttribute("OrderCodeRule")]
        public string OrderCodeRule { get; set; }

        /// <summary>
        /// Computed on each read and excluded from XML.
        /// </summary>
        [XmlIgnore]
        public string MaterialCode
        {
            get
            {
                string marketingArea = string.Empty;
                string areaCode = string.Empty;
                if (string.IsNullOrEmpty(MarketingArea))
                {
                    marketingArea = "IEC";
                }
                else
                {
                    // Expected that ma is like "IEC" or "ANSI" or "CN" and may have some "+" stuff that is not relevant here.
                    if (MarketingArea.Contains("+"))
                    {
                        marketingArea = MarketingArea.Substring(0, MarketingArea.IndexOf("+"));
                    }
                    else
                    {
                        marketingArea = MarketingArea;
                    }
                }

                // Maps the area to a letter: IEC to E, ANSI to A and CN to C; any other area
                // leaves the letter empty. For example, "ANSI+X" is cut to "ANSI" and becomes A.
                if (marketingArea == "IEC")
                {
                    areaCode = "E";
                }
                if (marketingArea == "ANSI")
                {
                    areaCode = "A";
                }
                if (marketingArea == "CN")
                {
                    areaCode = "C";
                }

                string product = string.Empty;
                // If product name was not recognized - use order code rule instead
                if (string.IsNullOrEmpty(ProductName))
                {
                    // Order code rule may not be available as it is optional variant property
                    if (!string.IsNullOrEmpty(OrderCodeRule))
                    {
                        product = OrderCodeRule;
                    }
                }
                else
                {
                    product = ProductName;
                }

                // With ProductName "ABC", area "ANSI" and HWRevision "B", the result is "ABCA_B".
                // With ProductName, OrderCodeRule and MarketingArea all empty, it is "E_B".
                return string.Format("{0}{1}_{2}", product, areaCode, HWRevision);
            }
        }

        public override string ToString()
        {
            // BOM, Revision, LanguageID, DeliveryEmbargo, HWRevision and OrderCodeRule are left
            // out, so variants that differ only in those fields print and compare alike.
            return string.Format("{0} {1} {2} {3} {4} {5}", ProductSeries, ProductSeriesVersion, MarketingArea, ProductName, SoftwareVersion, Configuration);
        }

        public int CompareTo(object obj)
        {
            // Uses a culture-sensitive string comparison of the ToString texts. obj must be a
            // non-null Variant, because the cast throws for other types.
            Variant other = (Variant)obj;
            return this.ToString().CompareTo(other.ToString());
        }
    }
}
