/*
 * Holds one product's scanned barcode data and matches module scans against the modules it lists.
 * The left 2D string must be saved first, because SaveRight2DData takes the product series from
 * it; Get2DDataType tells the caller which of the three kinds a scanned string is. The GetModule
 * overloads and PossibleConnetions search Right2DData.Modules for modules with the same BOM
 * without revision that have no Module2DData yet. Module2DDataReady reports when every listed
 * module has been paired, and HwRevision and the node-text getters derive display text from the
 * left data.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using AlmeLin.Objects.Barcode;

namespace AlmeLin.Objects
{
    [Serializable]
    public class ProductInfo
    {
        #region Constructors
        
        public ProductInfo() { }

        #endregion

        #region Functions
        
        /// <summary>
        /// Check if modules' 2D data is read.
        /// </summary>
        /// <returns>Statement.</returns>
        private bool IsModules2DDataReady()
        {
            try
            {
                // Readiness is false when there is no right data or no Modules list, while an
                // empty Modules list passes the loop and returns true.
                if (this.Right2DData == null || this.Right2DData.Modules == null)
                {
                    return false;
                }

                foreach (Module module in this.Right2DData.Modules)
                {
                    if (module.Module2DData == null)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to check if all modules have their 2D data.", ex);
            }
        }

        /// <summary>
        /// Get 2D data type.
        /// </summary>
        /// <param name="data">2D data.</param>
        /// <returns>2D data type.</returns>
        public DataType Get2DDataType(string data)
        {
            try
            {
                // Strings containing '|' are told apart by the length of their first part: 18
                // characters means left data and 12 means right data, whose first part is its
                // serial number. Any string without '|' is taken as a module scan.
                if (data.Contains("|"))
                {
                    string[] pieces = data.Split('|');

                    if (pieces.Length == 0)
                    {
                        throw new Exception("Expecting at least one piece of data.");
                    }

                    if (pieces[0].Length == 18)
                    {
                        return DataType.Left2DData;
                    }
                    else if (pieces[0].Length == 12)
                    {
                        return DataType.Right2DData;
                    }
                    // A '|'-separated string whose first part has any other length is rejected.
                    throw new Exception("Found unknown start data " + pieces[0] + " in 2D data.");
                }
                else
                {
                    return DataType.Module2DData;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get 2D data type for 2D data " + data, ex);
            }
        }

        /// <summary>
        /// Store left 2D data.
        /// </summary>
        /// <param name="data">Raw data.</param>
        public void SaveLeft2DData(string data)
        {
            try
            {
                // A malformed string throws from Left2DData's constructor, and the property keeps
                // its previous value.
                this.Left2DData = new Left2DData(data);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to save left 2D data.", ex);
            }
        }

        /// <summary>
        /// Store right 2D data.
        /// </summary>
        /// <param name="data">Raw data.</param>
        public void SaveRight2DData(string data)
        {
            try
            {
                // Order matters: Right2DData's modules need the product series, and the product
                // series only comes from left data that has already been saved.
                if (this.Left2DData != null && !string.IsNullOrEmpty(this.Left2DData.ProductSeries))
                {
                    this.Right2DData = new Right2DData(Left2DData.ProductSeries, data);
                }
                else
                {
                    throw new Exception("Left 2D missing! Read left 2D data before right 2D data.");
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to save right 2D data.", ex);
            }
        }

        /// <summary>
        /// Get module. That can't be already written.
        /// </summary>
        /// <param name="module2DData">2D data.</param>
        /// <returns>True if exact match, false if possible match, null if no match.</returns>
        public bool? GetModule(Module2DData module2DData, ref Module module)
        {
            // module is cleared first, so a null return, or a thrown error, always leaves module
            // null.
            module = null;
            try
            {
                // Picks the first unpaired module with the same BOM without revision. It does not
                // pair the module, so calling again before the caller sets Module2DData returns
                // the same module.
                foreach (Module m in this.Right2DData.Modules)
                {
                    if (m.BOMWithoutRevision.Equals(module2DData.BOMWithoutRevision))
                    {
                        if (m.Module2DData == null)
                        {
                            module = m;
                            // Returns true when the listed minimum revision is at or below the
                            // scanned one, for example minimum 'C' with scanned 'D'. Minimum 'E'
                            // with scanned 'D' returns false but still hands back the module.
                            if (m.CompareTo(module2DData) <= 0)
                            {
                                return true;
                            }
                            return false;
                        }
                    }
                }
                // Returns null when no unpaired module has that BOM; a missing Right2DData or
                // Modules list throws instead, wrapped below.
                return null;
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get module.", ex);
            }            
        }

        /// <summary>
        /// Get module.
        /// </summary>
        /// <param name="module2DData">2D module data.</param>
        /// <param name="connection">Connection.</param>
        /// <returns>True if exact match, false if possible match, null if no match.</returns>
        public bool? GetModule(Module2DData module2DData, string connection, ref Module module)
        {
            module = null;
            try
            {
                foreach (Module m in this.Right2DData.Modules)
                {
                    // Same search as the overload above, except the connection must also be equal,
                    // which picks one module when several share a BOM.
                    if (m.BOMWithoutRevision.Equals(module2DData.BOMWithoutRevision) && m.Connection.Equals(connection))
                    {
                        if (m.Module2DData == null)
                        {
                            module = m;
                            if (m.CompareTo(module2DData) <= 0)
                            {
                                return true;
                            }
                            return false;
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get module.", ex);
            }
        }

        /// <summary>
        /// Get possible connections for module.
        /// </summary>
        /// <param name="module2DData">Module 2D data.</param>
        /// <returns>List.</returns>
        public List<string> PossibleConnetions(Module2DData module2DData)
        {
            List<string> connections = new List<string>();
            // Lists the connections of every unpaired module with the scanned BOM; these values
            // can be passed to the connection overload of GetModule. Modules sharing a BOM and
            // connection each add an entry. With no try block, a missing Right2DData or Modules
            // list throws unwrapped.
            foreach (Module m in this.Right2DData.Modules)
            {
                if (m.BOMWithoutRevision.Equals(module2DData.BOMWithoutRevision))
                {
                    if (m.Module2DData == null)
                    {
                        connections.Add(m.Connection);
                    }
                }
            }
            return connections;
        }
        #endregion

        #region Properties
        
        /// <summary>
        /// After version 2.6.5 new ProductSubgroupInfo section.
        /// Added.
        /// </summary>
        public string Series { get; set; }
        /// <summary>
        /// Added.
        /// </summary>
        public string Model { get; set; }
        /// <summary>
        /// Added.
        /// </summary>
        public string MarketingArea { get; set; }
        /// <summary>
        /// Added.
        /// </summary>
        public string SoftwareVersion { get; set; }
        /// <summary>
        /// Added.
        /// </summary>
        public string Configuration { get; set; }
        /// <summary>
        /// Left 2D data.
        /// </summary>
        public Left2DData Left2DData { get; set; }
        /// <summary>
        /// Right 2D data.
        /// </summary>
        public Right2DData Right2DData { get; set; }
        /// <summary>
        /// Statement describing modules' 2D data read or not.
        /// </summary>
        [XmlIgnore]
        public bool Module2DDataReady
        {
            get
            {
                // Recomputed on every read, so it reflects pairings made since the last check.
                return this.IsModules2DDataReady();
            }
        }
        /// <summary>
        /// Hw revision.
        /// </summary>
        [XmlIgnore]
        public string HwRevision
        {
            get
            {
                // The last character of the left data's order code. This throws when Left2DData or
                // its Ordercode is null, or when Ordercode is empty.
                return Left2DData.Ordercode.Substring(Left2DData.Ordercode.Length - 1, 1);
            }
        }
        /// <summary>
        /// Hw revision node text for TreeNode control.
        /// </summary>
        [XmlIgnore]
        public string HwRevisionNodeText
        {
            get
            {
                string txt = "Hw revision: ";
                if (!string.IsNullOrEmpty(this.HwRevision))
                {
                    txt += this.HwRevision;
                }
                return txt;
            }
        }
        /// <summary>
        /// Production date.
        /// </summary>
        public DateTime ProductionDate { get; set; }
        /// <summary>
        /// Production date node text for TreeNode control.
        /// </summary>
        [XmlIgnore]
        public string ProductionDateNodeText
        {
            get
            {
                string txt = "Production date: ";
                // The date is appended only when HwRevision is non-empty, so this getter also
                // needs left data with an order code; the date is shown as yyyy-MM-dd.
                if (!string.IsNullOrEmpty(this.HwRevision))
                {
                    txt += this.ProductionDate.ToString("yyyy-MM-dd");
                }
                return txt;
            }
        }

        /// <summary>
        /// Returned by Get2DDataType, where Module2DData covers any string without '|'.
        /// </summary>
        public enum DataType
        {
            Left2DData,
            Right2DData,
            Module2DData
        }
        #endregion
    }
}
