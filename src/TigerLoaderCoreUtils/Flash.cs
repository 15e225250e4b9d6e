using System;
using System.Collections.Generic;
using System.Text;

namespace TigerLoaderCoreUtils
{
    /// <summary>
    /// Flash class.
    /// </summary>
    public class Flash
    {
        #region Fields

        /// <summary>
        /// Order-number keys are tested in this order for every row. A row matching several keys is
        /// taken by the first.
        /// </summary>
        private readonly string ORDER_CODE_DATA_POINT_1 = "LD0.LPHD1.PhyNam.eOrdNum";
        private readonly string ORDER_CODE_DATA_POINT_2 = "LD0.LDEV1.NamPlt.eOrdNum";
        private readonly string ORDER_CODE_DATA_POINT_3 = "LD0.LDEV1.OrdrNum.stVal";

        private string _orderCodeDataPoint = string.Empty;
        private string _writeDataPoint = "LD0.LLN0.NamPlt.eFD";
        private string _writeValue = "WRITE";
        private string _orderCode = string.Empty;
        private List<string> _options = new List<string>(); // key=value

        #endregion

        #region Constructors

        /// <summary>
        /// Empty constructor
        /// </summary>
        public Flash()
        { }

        /// <summary>
        /// Flash constructor.
        /// </summary>
        /// <param name="flashContent">flash file raw data</param>
        public Flash(string flashContent)
        {
            ParseFlashContent(flashContent);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Parses flash content.
        /// </summary>
        /// <param name="flashContent">raw flash file content</param>
        private void ParseFlashContent(string flashContent)
        {
            try
            {
                // Sepators
                string separators = "\r\n";

                // Split
                string[] splittedFlashContent = flashContent.Split(separators.ToCharArray());

                // Separators are split individually, so CRLF yields an empty entry between lines;
                // it is skipped below.
                foreach (string row in splittedFlashContent)
                {
                    if (row.Length == 0)
                    {
                        // missing row / empty string
                        continue;
                    }

                    // Matched with Contains, so the key may appear anywhere in the row, and a
                    // later matching row overwrites the order code. The value is what follows the
                    // first '='; a row without '=' is taken whole.
                    if (row.Contains(ORDER_CODE_DATA_POINT_1))
                    {
                        // Set ordercode
                        OrderCodeDataPoint = ORDER_CODE_DATA_POINT_1;

                        // Add ordercode
                        _orderCode = row.Substring(row.IndexOf('=') + 1);
                    }
                    else if (row.Contains(ORDER_CODE_DATA_POINT_2))
                    {
                        // Set ordercode
                        OrderCodeDataPoint = ORDER_CODE_DATA_POINT_2;

                        // Add ordercode
                        _orderCode = row.Substring(row.IndexOf('=') + 1);
                    }
                    else if (row.Contains(ORDER_CODE_DATA_POINT_3))
                    {
                        // Set ordercode
                        OrderCodeDataPoint = ORDER_CODE_DATA_POINT_3;

                        // Add ordercode
                        _orderCode = row.Substring(row.IndexOf('=') + 1);
                    }
                    else if (row.Contains(WriteDataPoint))
                    {
                        // write data point row ends the content
                        return;
                    }
                    else // ok
                    {
                        // Every other row is kept verbatim and in order, duplicates included.
                        _options.Add(row);
                    }
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("Failed to parse flash content. " + ex.Message));
            }
        }

        /// <summary>
        /// Returns flash content as string.
        /// </summary>
        private string GetFlashContent()
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                // Output order is fixed: the order line first, then options as stored, then the
                // write line. AppendLine uses Environment.NewLine.
                sb.AppendLine(string.Format("{0}={1}", OrderCodeDataPoint, OrderNumber));

                foreach (string option in _options)
                {
                    sb.AppendLine(option);
                }

                sb.AppendLine(string.Format("{0}={1}", WriteDataPoint, WriteValue));

                return sb.ToString();
            }
            catch (Exception ex)
            {
                throw (new Exception("Failed to get flash content. " + ex.Message));
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns order code data point which has been defined.
        /// Example:
        /// LD0.LPHD1.PhyNam.vendor=ManuFact
        /// LD0.LPHD1.PhyNam.eOrdNum=9231005_02
        /// ->
        /// OrderCodeDataPoint = LD0.LPHD1.PhyNam.eOrdNum and it's
        /// order code 9231005_02.
        /// </summary>
        public string OrderCodeDataPoint
        {
            get
            {
                // assign default
                if (string.IsNullOrEmpty(_orderCodeDataPoint))
                {
                    // Used when nothing was parsed or set, so the order line always has a key.
                    return ORDER_CODE_DATA_POINT_1;
                }
                else
                {
                    return _orderCodeDataPoint;
                }
            }
            set { _orderCodeDataPoint = value; }
        }

        /// <summary>
        /// Returns write data point.
        /// Example:
        /// LD0.LLN0.NamPlt.eFD=WRITE
        /// -> write data point was LD0.LLN0.NamPlt.eFD
        /// </summary>
        public string WriteDataPoint
        {
            get { return _writeDataPoint; }
            set { _writeDataPoint = value; }
        }

        /// <summary>
        /// Returns write value.
        /// Example:
        /// LD0.LLN0.NamPlt.eFD=WRITE
        /// -> write data point was WRITE as a data point value.
        /// </summary>
        public string WriteValue
        {
            get { return _writeValue; }
            set { _writeValue = value; }
        }

        /// <summary>
        /// Returns the order number value.
        /// </summary>
        public string OrderNumber
        {
            get { return _orderCode; }
            set { _orderCode = value; }
        }

        /// <summary>
        /// Returns option of current flash
        /// as a list. Any orderdered options:
        /// "Common", "RelayType.serBasic=" etc...
        /// </summary>
        public List<string> Options
        {
            get { return _options; }
            // The setter stores the caller's list itself, so later changes to that list show up in
            // Content.
            set { _options = value; }
        }

        /// <summary>
        /// Returns flash content.
        /// </summary>
        public string Content
        {
            get { return GetFlashContent(); }
        }

        #endregion
    }
}
