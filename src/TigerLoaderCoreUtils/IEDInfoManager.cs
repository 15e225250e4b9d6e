/*
 * Keeps an in-memory list of IEDInfo entries and moves it between two text forms.
 * SaveIEDInfosToFile and ParseIEDInfosFromFile round-trip the list as one line per entry in the
 * form "Info;Category;DataPoint;Value". These lines use enum member names so that IEDInfo's string
 * constructor can read them back. SaveIEDInfo writes a readable report grouped under bracketed
 * section headers, using GetIEDInfos to filter by category and each entry's display Name. The slot
 * helpers take a slot number, a logical-node text and a connection text from the characters of the
 * Slot… category member names.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;

namespace TigerLoaderCoreUtils
{
    public class IEDInfoManager
    {
        // Data members
        private const string m_pieceSeparator = ";";    // Semicolon (;) for each piece
        /// <summary>
        /// A value that contains ';' splits into more than four pieces, so that line is rejected
        /// when it is read back.
        /// </summary>
        private const int m_numberOfPieces = 4;         // Four pieces
        /// <summary>
        /// GetIEDInfos(All) returns this same instance, so a caller who edits the returned list
        /// changes the manager's contents.
        /// </summary>
        private BindingList<IEDInfo> m_IEDInfos = new BindingList<IEDInfo>();
        // Constructor
        public IEDInfoManager()
        {
        }
        // Methods: private
        private IEDInfo ParseIEDInfo(string infoLine)
        {
            try
            {
                // No piece limit and empty fields are kept. For example, "Vendor;GeneralInfo;dp;"
                // gives four pieces with an empty value and is accepted.
                string[] pieces = infoLine.Split(m_pieceSeparator.ToCharArray());
                if (pieces.Length != m_numberOfPieces)
                    throw new Exception("Pieces count mismatch. Expecting " + m_numberOfPieces.ToString() + " pieces but found " + pieces.Length.ToString() + " pieces.");
                return new IEDInfo(pieces[0], pieces[1], pieces[2], pieces[3]);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to parse IED info. " + ex.Message);
            }
        }
        /// <summary>
        /// Appends one "Name: Value" line per entry of the category, in list order. A category with
        /// no entries adds nothing, so its section in the report shows only the header and blank
        /// lines.
        /// </summary>
        private void AddInfosToContent(InfoCategory category, ref StringBuilder sb)
        {
            try
            {
                BindingList<IEDInfo> infos = GetIEDInfos(category);
                foreach (IEDInfo i in infos)
                {
                    sb.AppendLine(i.Name + ": " + i.Value);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to add infos to content. " + ex.Message);
            }
        }
        // Methods: public
        public void AddIEDInfo(IEDInfo iedInfo)
        {
            try
            {
                m_IEDInfos.Add(iedInfo);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to add IED info. " + ex.Message);
            }
        }
        /// <summary>
        /// Linear search that returns the first entry whose data point matches exactly (ordinal,
        /// case-sensitive). Later entries with the same data point are never returned, and no match
        /// throws.
        /// </summary>
        public IEDInfo GetIEDInfo(string dataPoint)
        {
            try
            {
                foreach (IEDInfo i in m_IEDInfos)
                {
                    if (i.DataPoint.Equals(dataPoint))
                        return i;
                }
                throw new Exception("Failed to find matching IED info for data point " + dataPoint + " .");
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get IED info. " + ex.Message);
            }
        }
        /// <summary>
        /// Undefined always throws. All returns the live list itself, while every other category
        /// returns a new list holding references to the same IEDInfo objects.
        /// </summary>
        public BindingList<IEDInfo> GetIEDInfos(InfoCategory category)
        {
            try
            {
                switch (category)
                {
                    case InfoCategory.Undefined:
                        throw new Exception("Category undefined.");
                    case InfoCategory.All:
                        return m_IEDInfos;
                    default:
                        BindingList<IEDInfo> infos = new BindingList<IEDInfo>();
                        foreach (IEDInfo i in m_IEDInfos)
                        {
                            if (i.Category == category)
                                infos.Add(i);
                        }
                        return infos;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get " + category.ToString() + " IED infos. " + ex.Message);
            }
        }
        public void SaveIEDInfosToFile(string filePath)
        {
            try
            {
                // A StreamWriter on a path creates the file or overwrites an existing one.
                TextWriter tw = new StreamWriter(filePath);
                foreach (IEDInfo i in m_IEDInfos)
                {
                    StringBuilder sb = new StringBuilder();
                    // Member names, not display labels, are written so that GetInfo and
                    // GetCategory can parse them back.
                    sb.Append(i.Info.ToString());
                    sb.Append(m_pieceSeparator);
                    sb.Append(i.Category.ToString());
                    sb.Append(m_pieceSeparator);
                    sb.Append(i.DataPoint);
                    sb.Append(m_pieceSeparator);
                    sb.Append(i.Value);
                    tw.WriteLine(sb.ToString());
                }
                tw.Close();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to save IED infos to file. " + ex.Message);
            }
        }
        public void ParseIEDInfosFromFile(string filePath)
        {
            try
            {
                // The list is cleared before the file is opened. A missing file therefore leaves
                // it empty, and a bad line leaves only the entries read before that line.
                m_IEDInfos.Clear();
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                using (StreamReader reader = new StreamReader(fs))
                {
                    while (!reader.EndOfStream)
                    {
                        string line = reader.ReadLine();
                        // Only truly empty lines are skipped; a line of spaces still goes to
                        // ParseIEDInfo and fails the four-piece check.
                        if (line.Length != 0)
                            m_IEDInfos.Add(ParseIEDInfo(line));
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to parse IED infos. " + ex.Message);
            }
        }
        public void SaveIEDInfo(string filePath)
        {
            try
            {
                // The file is deleted first and then recreated by the StreamWriter below.
                if (File.Exists(filePath))
                    File.Delete(filePath);
                TextWriter tw = new StreamWriter(filePath);
                StringBuilder sb = new StringBuilder();

                // Local time, formatted e.g. "2000-01-31 13:05:09".
                sb.AppendLine("Info created: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                sb.AppendLine("");
                sb.AppendLine("");

                // GENERAL INFO
                sb.AppendLine("[GENERAL INFO]");
                sb.AppendLine("");              
                // The sections appear in this fixed order, which differs from the enum order for
                // the Slot0 and Slot1 groups. Entries in All or Undefined are never written to the
                // report.
                AddInfosToContent(InfoCategory.GeneralInfo, ref sb);
                sb.AppendLine("");

                // LHMI
                sb.AppendLine("[LHMI]");
                sb.AppendLine("");
                AddInfosToContent(InfoCategory.LHMI, ref sb);
                sb.AppendLine("");

                // CPU
                sb.AppendLine("[CPU]");
                sb.AppendLine("");
                AddInfosToContent(InfoCategory.CPU, ref sb);
                sb.AppendLine("");

                // Slot0 XAGGIO130
                sb.AppendLine("[SLOT0 XAGGIO130]");
                sb.AppendLine("");
                AddInfosToContent(InfoCategory.Slot0XAGGIO130, ref sb);
                sb.AppendLine("");

                // Slot0 XGGIO130
                sb.AppendLine("[SLOT0 XGGIO130]");
                sb.AppendLine("");
                AddInfosToContent(InfoCategory.Slot0XGGIO130, ref sb);
                sb.AppendLine("");

                // Slot0 XRGGIO130
                sb.AppendLine("[SLOT0 XRGGIO130]");
                sb.AppendLine("");
                AddInfosToContent(InfoCategory.Slot0XRGGIO130, ref sb);
                sb.AppendLine("");

                // Slot0 XSGGIO130
                sb.AppendLine("[SLOT0 XSGGIO130]");
                sb.AppendLine("");
                AddInfosToContent(InfoCategory.Slot0XSGGIO130, ref sb);
                sb.AppendLine("");

                // Slot1 XAGGIO120
                sb.AppendLine("[SLOT1 XAGGIO120]");
                sb.AppendLine("");
                AddInfosToContent(InfoCategory.Slot1XAGGIO120, ref sb);
                sb.AppendLine("");

                // Slot1 XGGIO120
                sb.AppendLine("[SLOT1 XGGIO120]");
                sb.AppendLine("");
                AddInfosToContent(InfoCategory.Slot1XGGIO120, ref sb);
                sb.AppendLine("");

                // Slot2 XGGIO110
                sb.AppendLine("[SLOT2 XGGIO110]");
                sb.AppendLine("");
                AddInfosToContent(InfoCategory.Slot2XGGIO110, ref sb);
                sb.AppendLine("");

                // Slot3 XGGIO100
                sb.AppendLine("[SLOT3 XGGIO100]");
                sb.AppendLine("");
                AddInfosToContent(InfoCategory.Slot3XGGIO100, ref sb);
                sb.AppendLine("");

                // Slot4 XGGIO90
                sb.AppendLine("[SLOT4 XGGIO90]");
                sb.AppendLine("");
                AddInfosToContent(InfoCategory.Slot4XGGIO90, ref sb);
                sb.AppendLine("");

                // Slot5 XGGIO105
                sb.AppendLine("[SLOT5 XGGIO105]");
                sb.AppendLine("");
                AddInfosToContent(InfoCategory.Slot5XGGIO105, ref sb);
                sb.AppendLine("");

                // Slot6 XGGIO115
                sb.AppendLine("[SLOT6 XGGIO115]");
                sb.AppendLine("");
                AddInfosToContent(InfoCategory.Slot6XGGIO115, ref sb);
                sb.AppendLine("");

                tw.Write(sb.ToString());
                tw.Close();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to save IED info to file " + filePath + " . " + ex.Message);
            }
        }
        /// <summary>
        /// Returns true if any entry in the category has a value other than the exact text "No such
        /// variable.". It returns false for a category with no entries.
        /// </summary>
        public bool InfosAvailable(InfoCategory category)
        {
            foreach (IEDInfo i in m_IEDInfos)
            {
                if (i.Category == category && !i.Value.Equals("No such variable."))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Reads the single character after "Slot", e.g. Slot4XGGIO90 gives "4" and returns 4. Any
        /// category not starting with "Slot" throws.
        /// </summary>
        public int GetSlotIndex(InfoCategory category)
        {
            if (category.ToString().StartsWith("Slot"))
            {
                string slotIndex = category.ToString().Substring(4, 1);
                int index;
                if (int.TryParse(slotIndex, out index))
                    return index;
                throw new Exception(slotIndex + " is not a valid slot index.");
            }
            throw new Exception("Info category do not start with Slot.");
        }
        /// <summary>
        /// Copies every character from the first 'X' to the end of the member name, e.g.
        /// Slot1XAGGIO120 gives "XAGGIO120". Categories not starting with "Slot" throw.
        /// </summary>
        public string GetSlotLN(InfoCategory category)
        {
            string slotLN = string.Empty;
            bool startLogging = false;
            if (category.ToString().StartsWith("Slot"))
            {
                for (int i = 0; i < category.ToString().Length; i++)
                {
                    if (category.ToString()[i] == 'X')
                        startLogging = true;
                    if (startLogging == true)
                        slotLN = slotLN + category.ToString()[i];
                }
                return slotLN;
            }
            throw new Exception("Info category do not start with Slot.");
        }
        /// <summary>
        /// Keeps the first character of GetSlotLN's result plus its digits, e.g. "XAGGIO120" gives
        /// "X120" and Slot4XGGIO90 gives "X90". Non-slot categories throw inside GetSlotLN.
        /// </summary>
        public string GetSlotConnection(InfoCategory category)
        {
            string slotLN = GetSlotLN(category);
            string slotConnection = slotLN[0].ToString();
            for (int i = 1; i < slotLN.Length; i++)
            {
                if (char.IsDigit(slotLN[i]) == true)
                    slotConnection = slotConnection + slotLN[i];
            }
            return slotConnection;
        }
    }
}
