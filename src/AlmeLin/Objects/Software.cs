/*
 * Describes one software package folder. Its BOM is the folder name, its description and language
 * ID come from the variant table keyed by that BOM, and its download priority comes from the
 * folder's script.txt. Construction fails when script.txt is missing. Packages order by Priority
 * through CompareTo, and a package with an empty LanguageID is the one Right2DData reports as the
 * IED package.
 */
using System;
using System.Text;
using System.IO;
using TigerLoaderCoreUtils;

namespace AlmeLin.Objects
{
    /// <summary>
    /// Software object.
    /// </summary>
    [Serializable]
    public class Software : IComparable<Software>
    {
        #region Constructors
        
        /// <summary>
        /// Parameterless constructor for deserialization; nothing is read from disk.
        /// </summary>
        public Software() { }

        /// <summary>
        /// Software.
        /// </summary>
        /// <param name="path">Path to software.</param>
        public Software(string path)
        {
            Path = path;
            Init();
        }

        #endregion

        #region Functions
        /// <summary>
        /// Init.
        /// </summary>
        private void Init()
        {
            DirectoryInfo di = new DirectoryInfo(Path);
            // BOM must be set before the two lookups below, because both key
            // Variants.VariantManager.Variants by it. DirectoryInfo.Name gives the last segment of
            // the path, that is, the package folder's name.
            BOM = di.Name;
            Description = this.GetSoftwareDescription();
            LanguageID = this.GetLanguageID();
            string fileName = "script.txt";
            string scriptFilePath = System.IO.Path.Combine(Path, fileName);
            
            // If does not exist, throw an exception.
            if (!File.Exists(scriptFilePath))
            {
                throw new Exception(fileName + " not found from " + Path);
            }
            
            // Use the parser.
            ScriptParser scriptParser = new ScriptParser();
            // Priority is whatever the parser reports for the script and can be null, in which
            // case CompareTo throws.
            scriptParser.ParseScriptFile(scriptFilePath);            
            this.Priority = scriptParser.Priority;
        }

        /// <summary>
        /// Get software description.
        /// </summary>
        /// <returns>Software description.</returns>
        private string GetSoftwareDescription()
        {
            StringBuilder text = new StringBuilder();
            // Builds text such as "Series Version\Area\Name\SwVersion\Config", skipping empty
            // parts; a BOM missing from the variant table gives an empty description.
            if (Variants.VariantManager.Variants.Contains(BOM))
            {
                Variants.Objects.Variant variant = Variants.VariantManager.Variants[BOM] as Variants.Objects.Variant;
                if (!string.IsNullOrEmpty(variant.ProductSeries))
                {
                    text.Append(variant.ProductSeries);
                }
                if (!string.IsNullOrEmpty(variant.ProductSeriesVersion))
                {
                    text.Append(" " + variant.ProductSeriesVersion);
                }
                if (!string.IsNullOrEmpty(variant.MarketingArea))
                {
                    text.Append("\\" + variant.MarketingArea);
                }
                if (!string.IsNullOrEmpty(variant.ProductName))
                {
                    text.Append("\\" + variant.ProductName);
                }
                if (!string.IsNullOrEmpty(variant.SoftwareVersion))
                {
                    text.Append("\\" + variant.SoftwareVersion);
                }
                if (!string.IsNullOrEmpty(variant.Configuration))
                {
                    text.Append("\\" + variant.Configuration);
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// Get language ID.
        /// </summary>
        /// <returns>Language ID or empty string.</returns>
        private string GetLanguageID()
        {
            StringBuilder text = new StringBuilder();
            // Empty when the BOM is unknown or the variant has no language ID; Right2DData treats
            // an empty value as the non-language package.
            if (Variants.VariantManager.Variants.Contains(BOM))
            {
                Variants.Objects.Variant variant = Variants.VariantManager.Variants[BOM] as Variants.Objects.Variant;
                if (!string.IsNullOrEmpty(variant.LanguageID))
                {
                    text.Append(variant.LanguageID);
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// Compare the priority.
        /// </summary>
        /// <param name="obj">Software object to compare.</param>
        /// <returns>Comparison.</returns>
        public int CompareTo(Software obj)
        {
            // Both priorities must be set, otherwise sorting a list of packages throws. Lower
            // priority values sort first.
            if (!Priority.HasValue || !obj.Priority.HasValue)
            {
                throw new Exception("Cannot compare software priorities because one / both value(s) are null.");
            }
            return this.Priority.Value.CompareTo(obj.Priority.Value);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Path to software.
        /// </summary>
        public string Path { get; set; }
        /// <summary>
        /// BOM.
        /// </summary>
        public string BOM { get; set; }
        /// <summary>
        /// Download priority.
        /// </summary>
        public int? Priority { get; set; }
        /// <summary>
        /// Software description.
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Language ID.
        /// </summary>
        public string LanguageID { get; set; }
        #endregion
    }
}
