/*
 * Parses the right-hand 2D string one character at a time into a serial number, tested and
 * untested module lists, software package BOMs and extra tests. It reads this layout: the serial
 * number, then '|'-separated tested modules, then three '<...>' blocks holding untested modules,
 * software BOMs and extra tests, in that order. Module entries are handed to Module, which needs
 * the product series taken from the left 2D data. SoftwarePackages is a separate list of Software
 * objects read by the two derived getters; ParseData fills only SoftwarePackageBOMs.
 */
using System;
using System.Collections.Generic;
using Module = AlmeLin.Objects.Module;
using System.Xml.Serialization;
using Label = System.Windows.Forms.Label;
using AlmeLin.Objects;
using System.Linq;

namespace AlmeLin.Objects.Barcode
{
    /// <summary>
    /// Right 2D data.
    /// </summary>
    [Serializable]
    public class Right2DData
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public Right2DData()
        {
            // SoftwarePackages is XmlIgnore'd, so after deserialization this constructor is what
            // leaves it as an empty list, not null, for the getters below.
            SoftwarePackages = new List<Software>();
        }

        /// <summary>
        /// Right 2D data constructor.
        /// </summary>
        /// <param name="productSeries">Product series.</param>
        /// <param name="data">Raw data.</param>
        public Right2DData(string productSeries, string data)
        {
            SoftwarePackages = new List<Software>();
            this.ProductSeries = productSeries;
            this.RawData = data;
            // ProductSeries must be set before parsing, because every Module created during the
            // parse is given it.
            this.ParseData(data);
        }

        /// <summary>
        /// Parse right 2D data.
        /// </summary>
        /// <param name="data">Raw data.</param>
        private void ParseData(string data)
        {
            try
            {
                // Each flag marks a section, and the first true one among serialNumberPart,
                // modulePart, testModulePart, softwarePart1 and extraTestPart decides where a
                // flushed piece goes. softwarePart2 records that the untested block has closed,
                // extraTestPart also records that the software block has closed, and taTest marks
                // that the flush was caused by '>'.
                bool serialNumberPart = true;
                bool modulePart = false;
                bool testModulePart = false;
                bool softwarePart1 = false;
                bool softwarePart2 = false;
                bool extraTestPart = false;
                bool taTest = false;
                bool storePiece = false;

                string piece = string.Empty;
                // For "SN|A1 X<B1 Y><S1|S2><E1 Z>" the loop yields SerialNumber "SN", tested
                // module "A1 X", untested module "B1 Y", software BOMs "S1" and "S2", and extra
                // test "E1 Z".
                for (int i = 0; i < data.Length; i++)
                {
                    char current = data[i];
                    switch (current)
                    {
                        case '|':
                            storePiece = true;
                            break;
                        // Each '<' opens the next block. The first moves from tested to untested
                        // modules, the second (once softwarePart2 is set) to software BOMs, and
                        // any later one to extra tests.
                        case '<':
                            if (!softwarePart2)
                            {
                                modulePart = false;
                                testModulePart = true;
                            }
                            else if(!extraTestPart)
                            {
                                testModulePart = false;
                                softwarePart1 = true;
                            }
                            else
                            {
                                softwarePart1 = false;
                                extraTestPart = true;
                            }
                            break;
                        // A '>' closes the current block and flushes its last piece. The flags set
                        // here let the next '<' know which block comes after.
                        case '>':
                            if (testModulePart)
                            {
                                softwarePart2 = true;
                            }
                            else if (softwarePart1)
                            {
                                extraTestPart = true;
                            }
                            taTest = true;
                            storePiece = true;
                            break;
                        default:
                            piece += current;
                            break;
                    }

                    // Looking ahead flushes the piece before a '<' into the section that is
                    // ending, before the '<' itself switches sections. For example, "A1 X" in
                    // "SN|A1 X<B1 Y>" is stored as a tested module before '<' makes the next piece
                    // untested.
                    if (i + 1 < data.Length)
                    {
                        char next = data[i + 1];
                        if (next == '<')
                        {
                            storePiece = true;
                        }
                    }

                    if (storePiece)
                    {
                        // The first flush ends the serial number even when the piece is empty. A
                        // string starting with '|' or '<' therefore leaves SerialNumber null and
                        // moves straight on to modules.
                        if (serialNumberPart)
                        {
                            if (!string.IsNullOrEmpty(piece))
                            {
                                this.SerialNumber = piece;
                            }
                            piece = string.Empty;
                            serialNumberPart = false;
                            modulePart = true;
                            storePiece = false;
                        }
                        else if (modulePart)
                        {
                            // Lists are created on their first flush, so Modules,
                            // SoftwarePackageBOMs or ExtraTests stay null when the data never
                            // reaches that section. Empty pieces, as from "||" or a '|' directly
                            // before '<', are skipped.
                            if (this.Modules == null)
                            {
                                Modules = new List<Module>();
                            }

                            if(!string.IsNullOrEmpty(piece))
                            {
                                // Each entry must be "BOM Connection" with exactly one space;
                                // otherwise Module's constructor throws and the whole parse fails
                                // with the wrapper below.
                                Modules.Add(new Module(this.ProductSeries, ModuleType.Tested, piece));
                            }
                            piece = string.Empty;
                            storePiece = false;
                        }
                        else if (testModulePart)
                        {
                            if (this.Modules == null)
                            {
                                Modules = new List<Module>();
                            }

                            if (!string.IsNullOrEmpty(piece))
                            {
                                Modules.Add(new Module(this.ProductSeries, ModuleType.Untested, piece));
                            }
                            // Only a flush caused by '>' ends the untested block; flushes caused
                            // by '|' keep adding to it.
                            if (taTest)
                            {
                                testModulePart = false;
                                taTest = false;
                            }
                            piece = string.Empty;
                            storePiece = false;
                        }
                        else if (softwarePart1)
                        {
                            // softwarePart1 stays true after the software block's closing '>' and
                            // is cleared only by the next '<'. Because it is checked before
                            // extraTestPart, the piece before that '>' still lands in
                            // SoftwarePackageBOMs.
                            if (this.SoftwarePackageBOMs == null)
                            {
                                SoftwarePackageBOMs = new List<string>();
                            }
                            if (!string.IsNullOrEmpty(piece))
                            {
                                SoftwarePackageBOMs.Add(piece);
                            }
                            if (taTest)
                            {
                                testModulePart = false;
                                taTest = false;
                            }
                            piece = string.Empty;
                            storePiece = false;
                        }
                        else if (extraTestPart)
                        {
                            if (this.ExtraTests == null)
                            {
                                ExtraTests = new List<Module>();
                            }

                            if (!string.IsNullOrEmpty(piece))
                            {
                                // Extra tests use the same "BOM Connection" format as modules and
                                // are tagged ModuleType.Extra.
                                ExtraTests.Add(new Module(this.ProductSeries, ModuleType.Extra, piece));
                            }
                            if (taTest)
                            {
                                testModulePart = false;
                                taTest = false;
                            }
                            piece = string.Empty;
                            storePiece = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to parse right 2D data.", ex);
            }
        }
        /// <summary>
        /// Product series.
        /// Added after 2.6.5.
        /// </summary>
        public string ProductSeries {get;set;}
        /// <summary>
        /// Raw data in 2D data.
        /// </summary>
        public string RawData { get; set; }
        /// <summary>
        /// Serial number.
        /// </summary>
        public string SerialNumber { get; set; }
        /// <summary>
        /// Serial number node text for TreeNode control.
        /// Added after 2.6.9.
        /// </summary>
        [XmlIgnore]
        public string SerialNumberNodeText
        {
            get
            {
                string txt = "Serial number: ";
                if (!string.IsNullOrEmpty(this.SerialNumber))
                {
                    txt += this.SerialNumber;
                }
                return txt;
            }
        }
        /// <summary>
        /// Modules.
        /// </summary>
        public List<Module> Modules { get; set; }
        /// <summary>
        /// Software package BOMs in a list.
        /// </summary>
        public List<string> SoftwarePackageBOMs { get; set; }
        /// <summary>
        /// Software packages.
        /// </summary>
        [XmlIgnore]
        public List<Software> SoftwarePackages { get; set; }
        /// <summary>
        /// Extra tests.
        /// </summary>
        public List<Module> ExtraTests { get; set; }
        /// <summary>
        /// IED software package BOM read from the 2D data or N/A.
        /// </summary>
        [XmlIgnore]
        public string IEDSoftwarePackageBOM
        {
            get
            {
                // The first package with an empty LanguageID is reported as the IED package. "N/A"
                // is returned when every package has a LanguageID or the list is empty.
                foreach (Software software in this.SoftwarePackages)
                {
                    if (string.IsNullOrEmpty(software.LanguageID))
                    {
                        return software.BOM;
                    }
                }
                return "N/A";
            }
        }
        /// <summary>
        /// Language packages. All language software packages read from 2D data.
        /// </summary>
        [XmlIgnore]
        public List<LanguagePackage> LanguagePackages
        {
            get
            {
                // A new list is built on every read from the packages that do have a LanguageID,
                // so changes to the returned list are not kept.
                List<LanguagePackage> languages = new List<LanguagePackage>();
                foreach (Software software in this.SoftwarePackages)
                {
                    if (!string.IsNullOrEmpty(software.LanguageID))
                    {
                        languages.Add(new LanguagePackage(software.Description, software.LanguageID));
                    }
                }
                return languages;
            }
        }
    }

    /// <summary>
    /// Language package.
    /// </summary>
    public class LanguagePackage
    {
        #region Constructors

        /// <summary>
        /// Name comes from Software.Description and ID from Software.LanguageID; the setters are
        /// private, so a package cannot change once built.
        /// </summary>
        public LanguagePackage(string name, string id)
        {
            this.Name = name;
            this.ID = id;
        }
        #endregion

        #region Properties
        
        /// <summary>
        /// Language package name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Language ID.
        /// </summary>
        public string ID { get; private set; }
        #endregion
    }
}
