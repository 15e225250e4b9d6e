/*
 * Holds one module entry from the right 2D data, parsed from "BOM Connection", that is later
 * paired with the module's own scanned 2D data through the Module2DData property. Until that
 * pairing, SerialNumber, ID and CurrentRevision are empty; afterwards they read from the paired
 * data. InterfaceID, Slot, LN and Description are looked up on every read through
 * Variants.ModuleManager, keyed by product series, BOM without revision, ID and connection.
 * GetTreeNodeText and FillSubNodes turn these values into TreeNode text, and CompareTo checks the
 * minimum revision against a scanned revision.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using AlmeLin.Objects.Barcode;
using Module2DData = AlmeLin.Objects.Barcode.Module2DData;

namespace AlmeLin.Objects
{
    /// <summary>
    /// Module data. After version 2.6.5.
    /// </summary>
    [Serializable]
    public class Module : IComparable
    {
        #region Constructors

        /// <summary>
        /// Parameterless constructor for XML deserialization; nothing is parsed.
        /// </summary>
        public Module() { }

        public Module(string productSeries, ModuleType type, string data)
        {
            ProductSeries = productSeries;
            Type = type;
            // ParseData throws on malformed input, so the constructor fails and no module is
            // produced.
            ParseData(data);
        }

        #endregion
        
        #region Functions

        /// <summary>
        /// Parse module string.
        /// </summary>
        /// <param name="data">String data.</param>
        private void ParseData(string data)
        {
            try
            {
                // Splitting on a single space must give exactly two parts. "ABC123D X1" gives BOM
                // "ABC123D" and Connection "X1", while a doubled or trailing space adds an empty
                // part and the count check throws.
                string[] pieces = data.Split(' ');

                if (pieces.Length != 2)
                {
                    throw new Exception("Module data contained " + pieces.Length + " pieces, expecting two (2).");
                }

                BOM = pieces[0];
                Connection = pieces[1];
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to parse data.", ex);
            }
        }

        /// <summary>
        /// Get subnode.
        /// </summary>
        /// <param name="variable">Variable.</param>
        /// <param name="value">Value.</param>
        /// <returns>TreeNode.</returns>
        private TreeNode GetSubNode(string variable, string value)
        {
            TreeNode subNode = new TreeNode(variable + ": " + value);
            // An empty value still gets a node, shown in red with a tooltip, so missing fields
            // stay visible in the tree.
            if (string.IsNullOrEmpty(value))
            {
                subNode.ForeColor = System.Drawing.Color.Red;
                subNode.ToolTipText = "Value missing!";
            }
            else
            {
                subNode.ForeColor = System.Drawing.Color.Black;
                subNode.ToolTipText = string.Empty;
            }
            return subNode;
        }

        /// <summary>
        /// Get type definition as text.
        /// </summary>
        /// <returns>String.</returns>
        public string GetTypeText()
        {
            // Maps the three ModuleType values set by Right2DData's parser to display text; any
            // other value falls through to the default text.
            switch (Type)
            {
                case ModuleType.Tested:
                    return "test and trace";
                case ModuleType.Untested:
                    return "trace only";
                case ModuleType.Extra:
                    return "extra";
                default:
                    return "Type not defined.";
            }
        }

        /// <summary>
        /// Get treenode text.
        /// </summary>
        /// <param name="appendType">Append type text or not.</param>
        /// <returns>Text.</returns>
        public string GetTreeNodeText(bool appendType)
        {
            try
            {
                string text = string.Empty;

                // BOMWithoutRevision and MinimumRevision throw when BOM is empty, so a module
                // without a BOM fails here, and the error is rewrapped below.
                if (!string.IsNullOrEmpty(BOMWithoutRevision))
                {
                    text += BOMWithoutRevision;
                }
                // The minimum revision is always included, while the other parts appear only when
                // non-empty. An unpaired module with BOM "ABC123D" and connection "X1" gives
                // "ABC123 , Minimum revision: D , X1".
                text += " , Minimum revision: " + MinimumRevision;
                if (!string.IsNullOrEmpty(CurrentRevision))
                {
                    text += " , Current revision: " + CurrentRevision;
                }
                if (!string.IsNullOrEmpty(Connection))
                {
                    text += " , " + Connection;
                }
                if (!string.IsNullOrEmpty(ID))
                {
                    text += " , " + ID;
                }
                if (!string.IsNullOrEmpty(SerialNumber))
                {
                    text += " , " + SerialNumber;
                }
                if (appendType)
                {
                    text += " , " + GetTypeText();
                }
                return text;
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get treenode text for module.", ex);
            }
        }

        /// <summary>
        /// Fill subnodes.
        /// </summary>
        /// <param name="moduleNode">Reference to module treenode.</param>
        public void FillSubNodes(TreeNode moduleNode, bool appendType)
        {
            // Unlike GetTreeNodeText, every field gets a node even when empty, and exceptions from
            // the BOM getters are not wrapped here. The Interface ID, Slot, LN and Description
            // nodes each trigger their own ModuleManager lookup.
            moduleNode.Nodes.Add(GetSubNode("BOM", BOMWithoutRevision));
            moduleNode.Nodes.Add(GetSubNode("Minimum revision", MinimumRevision.ToString()));
            moduleNode.Nodes.Add(GetSubNode("Current revision", CurrentRevision));
            moduleNode.Nodes.Add(GetSubNode("Connection", Connection));
            moduleNode.Nodes.Add(GetSubNode("ID", ID));
            moduleNode.Nodes.Add(GetSubNode("Interface ID", InterfaceID));
            moduleNode.Nodes.Add(GetSubNode("Slot", Slot));
            moduleNode.Nodes.Add(GetSubNode("LN", LN));
            moduleNode.Nodes.Add(GetSubNode("Serial number", SerialNumber));
            moduleNode.Nodes.Add(GetSubNode("Description", Description));
            if (appendType)
            {
                moduleNode.Nodes.Add(GetSubNode("Type", GetTypeText()));
            }
        }
        
        /// <summary>
        /// Compare to.
        /// </summary>
        /// <param name="obj">Data to compare and get.</param>
        /// <returns>Comparison.</returns>
        public int CompareTo(object obj)
        {
            try
            {
                Module2DData module2DData = null;
                // Only a Module2DData is accepted; any other argument, including another Module,
                // throws.
                if (obj is Module2DData)
                {
                    module2DData = obj as Module2DData;
                }
                else
                {
                    throw new Exception("Parameter object is not Module2DData object!");
                }

                // Compares revision characters. Minimum 'C' against scanned 'D' gives a negative
                // result and equal revisions give zero; ProductInfo.GetModule treats zero or less
                // as an exact match.
                return this.MinimumRevision.CompareTo(module2DData.Revision);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to compare module objects.", ex);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Product series.
        /// </summary>
        public string ProductSeries { get; set; }
        /// <summary>
        /// Module2DData.
        /// </summary>
        public Module2DData Module2DData { get; set; }
        /// <summary>
        /// Type.
        /// </summary>
        public ModuleType Type { get; set; }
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
                    // BOM's last character is the revision: "ABC123D" gives "ABC123" here and 'D'
                    // from MinimumRevision.
                    return this.BOM.Substring(0, this.BOM.Length - 1);
                }

                throw new Exception("BOM not available!");
            }
        }
        /// <summary>
        /// Minimum revision.
        /// </summary>
        [XmlIgnore]
        public char MinimumRevision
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
        /// Current revision.
        /// </summary>
        [XmlIgnore]
        public string CurrentRevision
        {
            get
            {
                // Empty until the module is paired with scanned data; after pairing it is that
                // data's Revision, the last character of the scanned BOM.
                if (this.Module2DData != null)
                {
                    return this.Module2DData.Revision.ToString();
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// Connection.
        /// </summary>
        public string Connection { get; set; }
        /// <summary>
        /// Serial number.
        /// </summary>
        [XmlIgnore]
        public string SerialNumber
        {
            get
            {
                if (this.Module2DData != null)
                {
                    // The serial number comes from the paired scan, or is empty when the module is
                    // not yet paired.
                    return this.Module2DData.SerialNumber;
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// ID.
        /// </summary>
        [XmlIgnore]
        public string ID
        {
            get
            {
                // The ID from the scan is also part of the key for the ModuleManager lookups
                // below, so those lookups run with an empty ID until the module is paired.
                if (this.Module2DData != null)
                {
                    return this.Module2DData.ID;
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// Available after version 2.7.1
        /// </summary>
        [XmlIgnore]
        public string InterfaceID
        {
            get
            {
                string interfaceID = string.Empty;
                // Looked up again on every read; an empty string is returned when no module
                // matches. This getter throws when BOM is empty, because it reads
                // BOMWithoutRevision.
                var module = Variants.ModuleManager.GetModule(ProductSeries, BOMWithoutRevision, ID, Connection);
                if (module != null)
                {
                    interfaceID = module.InterfaceID;
                }
                return interfaceID;
            }
        }
        /// <summary>
        /// Available after version 2.7.1
        /// </summary>
        [XmlIgnore]
        public string Slot
        {
            get
            {
                string slot = string.Empty;
                // Same lookup as InterfaceID, reading the Slot field instead.
                var module = Variants.ModuleManager.GetModule(ProductSeries, BOMWithoutRevision, ID, Connection);
                if (module != null)
                {
                    slot = module.Slot;
                }
                return slot;
            }
        }
        /// <summary>
        /// Available after version 2.7.1
        /// </summary>
        [XmlIgnore]
        public string LN
        {
            get
            {
                string ln = string.Empty;
                // Same lookup as InterfaceID, reading the LN field instead.
                var module = Variants.ModuleManager.GetModule(ProductSeries, BOMWithoutRevision, ID, Connection);
                if (module != null)
                {
                    ln = module.LN;
                }
                return ln;
            }
        }
        /// <summary>
        /// Available after version 2.7.1
        /// </summary>
        [XmlIgnore]
        public string Description
        {
            get
            {
                string description = string.Empty;
                // Same lookup as InterfaceID, reading the Description field instead.
                var module = Variants.ModuleManager.GetModule(ProductSeries, BOMWithoutRevision, ID, Connection);
                if (module != null)
                {
                    description = module.Description;
                }
                return description;
            }
        }
        /// <summary>
        /// Available after version 2.7.9
        /// </summary>
        [XmlIgnore]
        public string SecondPieceFromTheRawData
        {
            get
            {
                // Returns a fixed message, not an empty string, when the module is unpaired or its
                // scan did not have three comma-separated parts.
                if (Module2DData != null && !string.IsNullOrEmpty(this.Module2DData.SecondPieceFromTheRawData))
                {
                    return Module2DData.SecondPieceFromTheRawData;
                }
                return "Second piece of the raw data not available.";
            }
        }
        /// <summary>
        /// Available after version 2.7.9
        /// </summary>
        [XmlIgnore]
        public string ThirdPieceFromTheRawData
        {
            get
            {
                // Same fallback rule as SecondPieceFromTheRawData, applied to the third part.
                if (Module2DData != null && !string.IsNullOrEmpty(this.Module2DData.ThirdPieceFromTheRawData))
                {
                    return Module2DData.ThirdPieceFromTheRawData;
                }
                return "Third piece of the raw data not available.";
            }
        }
        #endregion
    }
}
