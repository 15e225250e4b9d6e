using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace TigerLoaderCoreUtils
{
    /// <summary>
    /// Generates flash content using order number and plus codes.
    /// </summary>
    public static class FlashGenerator
    {
        #region Fields

        private static string _orderCodeDataPoint = string.Empty;
        private static string _writeDataPoint = string.Empty;
        private static string _writeValue = string.Empty;

        private static string m_content = string.Empty;

        #endregion

        #region Private methods

        /// <summary>
        /// Generates flash content as string using plus codes.
        /// </summary>
        /// <param name="orderNumber">order number</param>
        /// <param name="plusCodes">plus codes</param>
        private static void GenerateFlashContent(string orderNumber,
                                                 List<string> plusCodes,
                                                 List<string> unidentifiedPlusCodeValues,
                                                 bool useOrderCode,
                                                 out string log)
        {
            log = string.Empty;

            try
            {
                log += "Generating flash content...\n";

                // Create flash object
                Flash flash = new Flash();

                // Set order code
                flash.OrderNumber = orderNumber;
                log += "Appended order number: " + orderNumber + "\n";

                // Loop through partial plus codes
                foreach (string code in plusCodes)
                {
                    // Get plus code rules
                    List<string> plusCodeRuleValues = new List<string>();

                    if (PlusCodeRuleManager.Active)
                    {
                        // old manager
                        plusCodeRuleValues = PlusCodeRuleManager.GetPlusCodeRuleValues(code);
                    }

                    // When both managers are active, the new manager's result replaces the old
                    // one's. When neither is active, the list stays empty and the code is skipped.
                    if (ProductConfigurationRuleManager.Active)
                    {
                        // new manager 
                        plusCodeRuleValues = ProductConfigurationRuleManager.GetProductConfigurationRuleValues(code, false);
                    }

                    if (plusCodeRuleValues.Count == 0)
                    {
                        log += "Plus code " + code + " ignored because matching plus code rule was not found.\n";
                        continue;
                    }
                    else
                    {
                        log += "Plus code " + code + " found from the plus code rules, appending values...\n";
                    }

                    // Loop through plus code rules
                    foreach (string pcr in plusCodeRuleValues)
                    {
                        // append plus code rule
                        if (flash.Options.Contains(pcr))
                        {
                            log += "No need to add plus code value: " +
                                pcr + " because flash already contains this value. ";
                        }
                        else
                        {
                            flash.Options.Add(pcr);
                            log += "Appended plus code value: " + pcr + "\n";
                        }
                    }
                }

                // Order-number rules are applied only with the new manager active and useOrderCode
                // set. Both public SaveFlash overloads pass true.
                if( ProductConfigurationRuleManager.Active && useOrderCode )
                {
                    // product configuration rule part number
                    List<string> productConfigurationRuleValues = new List<string>();

                    // get product configuration rule options
                    productConfigurationRuleValues =
                        ProductConfigurationRuleManager.GetProductConfigurationRuleValues(orderNumber, true);

                    foreach (string pcr in productConfigurationRuleValues)
                    {
                        // append product configuration rule
                        if (flash.Options.Contains(pcr))
                        {
                            log += "No need to add product configuration rule value: " +
                                pcr + " because flash already contains this value. ";
                        }
                        else
                        {
                            flash.Options.Add(pcr);
                            log += "Appended product configuration rule value: " + pcr + "\n";
                        }
                    }
                }

                // Loop through unidentifiedPlusCodeValues
                foreach (string value in unidentifiedPlusCodeValues)
                {
                    // append plus code rule
                    if (flash.Options.Contains(value))
                    {
                        log += "No need to add unidentified plus code value: " +
                                value + " because flash already contains this value. ";
                    }
                    else
                    {
                        flash.Options.Add(value);
                        log += "Appended unidentified plus code value: " + value + "\n";
                    }
                }

                // Flash is ready
                m_content = flash.Content;
            }
            catch (Exception ex)
            {
                throw (new Exception("Failed to generate flash content. " + ex.Message));
            }
        }

        /// <summary>
        /// Saves file.
        /// </summary>
        /// <param name="fileName">full file path</param>
        private static void SaveFile(string fileName)
        {
            try
            {
                // Writes whatever m_content holds from the last generate, parse or SaveFlash call.
                // File.CreateText writes UTF-8.
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }

                using (StreamWriter writer = File.CreateText(fileName))
                    writer.Write(m_content);
            }
            catch (Exception ex)
            {
                throw (new Exception("Failed to save file. " + ex.Message));
            }
        }

        /// <summary>
        /// Creates an empty flash object.
        /// If user has extended datapoints (user-defined datapoints)
        /// those also appended to flash-object.
        /// </summary>
        /// <returns>flash object</returns>
        private static Flash GetFlashObj()
        {
            // Create flash object
            Flash flash = new Flash();

            // User-defined datapoints
            if (!string.IsNullOrEmpty(_orderCodeDataPoint))
            {
                // Only non-empty overrides are applied; an empty one keeps the Flash default.
                flash.OrderCodeDataPoint = _orderCodeDataPoint;
            }

            // User-defined datapoints
            if (!string.IsNullOrEmpty(_writeDataPoint))
            {
                flash.WriteDataPoint = _writeDataPoint;
            }

            // User-defined datapoints
            if (!string.IsNullOrEmpty(_writeValue))
            {
                flash.WriteValue = _writeValue;
            }

            return flash;
        }

        /// <summary>
        /// Converts flash content to flash object.
        /// If user has extended datapoints (user-defined datapoints)
        /// those also appended to flash-object.
        /// </summary>
        /// <param name="content">flash content</param>
        /// <returns>flash object</returns>
        private static Flash GetFlashObj(string content)
        {
            // Create flash object
            Flash flash = new Flash(content);

            // User-defined datapoints
            if (!string.IsNullOrEmpty(_orderCodeDataPoint))
            {
                flash.OrderCodeDataPoint = _orderCodeDataPoint;
            }

            // User-defined datapoints
            if (!string.IsNullOrEmpty(_writeDataPoint))
            {
                flash.WriteDataPoint = _writeDataPoint;
            }

            // User-defined datapoints
            if (!string.IsNullOrEmpty(_writeValue))
            {
                flash.WriteValue = _writeValue;
            }

            return flash;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Saves flash file from order number and plus codes.
        /// </summary>
        /// <param name="fileName">file name where flash is saved</param>
        /// <param name="orderNumber">order number</param>
        /// <param name="plusCodes">plus codes</param>
        public static void SaveFlash(string fileName,
                                     string orderNumber,
                                     List<string> plusCodes,
                                     out string log)
        {
            try
            {
                // Generate flash
                GenerateFlashContent(orderNumber, plusCodes, new List<string>(), true, out log);
                SaveFile(fileName);
            }
            catch (Exception ex)
            {
                throw (new Exception("Failed to save flash file. " + ex.Message));
            }
        }

        /// <summary>
        /// Saves flash file from order number and plus codes.
        /// </summary>
        /// <param name="fileName">file name where flash is saved</param>
        /// <param name="orderNumber">order number</param>
        /// <param name="plusCodes">plus codes</param>
        /// <param name="unidentifiedPlusCodeValues">unidentifiedPlusCodeValues</param>
        public static void SaveFlash(string fileName,
                                     string orderNumber,
                                     List<string> plusCodes,
                                     List<string> unidentifiedPlusCodeValues,
                                     out string log)
        {
            try
            {
                // Generate flash
                GenerateFlashContent(orderNumber, plusCodes, unidentifiedPlusCodeValues, true, out log);
                SaveFile(fileName);
            }
            catch (Exception ex)
            {
                throw (new Exception("Failed to save flash file. " + ex.Message));
            }
        }

        /// <summary>
        /// Saves flash file.
        /// </summary>
        /// <param name="fileName">file name where flash is saved</param>
        /// <param name="content">flash content</param>
        public static void SaveFlash(string fileName, string content)
        {
            try
            {
                // The given content is saved as is and also becomes Content.
                m_content = content;
                SaveFile(fileName);
            }
            catch (Exception ex)
            {
                throw (new Exception("Failed to save flash file. " + ex.Message));
            }
        }

        /// <summary>
        /// Parses flash file content.
        /// </summary>
        /// <param name="filePath">file path</param>
        public static string ParseFlashContent(string filePath, out string log)
        {
            log = string.Empty;

            // Loop variables
            int ln = 0;
            bool pd = false;

            try
            {
                log += "Parsing flash content from file " + filePath + "\n";

                // Read flash
                if (!File.Exists(filePath))
                {
                    throw new Exception("Flash file not found.");
                }

                StringBuilder sb = new StringBuilder();

                // This overload only returns the text and leaves m_content unchanged.
                using (FileStream fs = new FileStream(filePath,FileMode.Open, FileAccess.Read))
                using (StreamReader reader = new StreamReader(fs))
                {
                    while (!reader.EndOfStream)
                    {
                        // Blank lines are counted too, so the reported line number matches the file.
                        ln++;
                        string value = reader.ReadLine();

                        // Blank lines are dropped, and the remaining lines are rejoined with
                        // Environment.NewLine.
                        if (value.Length != 0)
                        {
                            // add to list
                            sb.AppendLine(value);
                        }
                    }
                }

                log += "Flash content parsed successfully.\n";
                return sb.ToString();
            }
            catch (Exception ex)
            {
                string msg = "Failed to parse flash file. ";

                // ln is 0 when the failure happens before the first line is read, such as a
                // missing file, so no line number is reported.
                if (ln == 0 || pd)
                {
                    msg += ex.Message;
                }
                else
                {
                    msg += "Line " + ln.ToString() + ". " + ex.Message;
                }

                throw (new Exception(msg));
            }
        }

        /// <summary>
        /// Parses flash object content.
        /// </summary>
        /// <param name="flash">flash content</param>
        public static void ParseFlashContent(Flash flash)
        {
            // Content is regenerated from the object, so its data points and option order decide
            // the text.
            m_content = flash.Content;
        }

        /// <summary>
        /// Generates flash from the given order number
        /// and plus codes.
        /// </summary>
        /// <param name="orderNumber">order number</param>
        /// <param name="values">plus codes</param>
        public static void GenerateFlash(string orderNumber, List<string> values, out string log)
        {
            log = string.Empty;

            try
            {
                log += "Generating flash...\n";

                // Not extended
                _orderCodeDataPoint = string.Empty;
                _writeDataPoint = string.Empty;
                _writeValue = string.Empty;

                // Create flash object
                Flash flash = new Flash();

                // Set order number
                flash.OrderNumber = orderNumber;
                log += "Appended order number: " + orderNumber + "\n";

                // Append plus codes
                foreach( string v in values )
                {
                    // Duplicate values are dropped, and the first occurrence keeps its place.
                    if( !flash.Options.Contains(v) )
                    {
                        // Append not contained flash option
                        flash.Options.Add(v);
                        log += "Appended value: " + v + "\n";
                    }
                    else
                    {
                        log += "No need to add value: " + v + " because flash already contains this value. ";
                    }
                }

                // Conver flash to string
                m_content = flash.Content;
                log += "Generating flash... OK.\n";
            }
            catch (Exception ex)
            {
                throw (new Exception("Failed to generate flash. " + ex.Message));
            }

        }

        /// <summary>
        /// Generates flash from the given order number
        /// and plus codes and extended datapoints.
        /// </summary>
        /// <param name="orderNumberDataPoint">order number datapoint, e.g. LD0.LDEV1.OrdrNum</param>
        /// <param name="writeDataPoint">write datapoint, e.g. LD0.LLN0.NamPlt</param>
        /// <param name="writeValue">write value, e.g. WRITE</param>
        /// <param name="orderNumber">order number</param>
        /// <param name="values">plus codes</param>
        public static void GenerateFlash(string orderNumberDataPoint, 
                                         string writeDataPoint,
                                         string writeValue,
                                         string orderNumber,
                                         List<string> values,
                                         out string log)
        {
            log = string.Empty;

            try
            {
                log += "Generating flash...\n";

                // User-defined datapoints
                _orderCodeDataPoint = orderNumberDataPoint;
                _writeDataPoint = writeDataPoint;
                _writeValue = writeValue;

                // Empty arguments leave the Flash defaults in place.
                Flash flash = GetFlashObj();
                
                // Set order number
                flash.OrderNumber = orderNumber;
                log += "Appended order number: " + orderNumber + "\n";

                // Append plus codes
                foreach (string v in values)
                {
                    if (!flash.Options.Contains(v))
                    {
                        // Append not contained flash option
                        flash.Options.Add(v);
                        log += "Appended value: " + v + "\n";
                    }
                    else
                    {
                        log += "No need to add value: " + v + " because flash already contains this value. ";
                    }
                }

                // Conver flash to string
                m_content = flash.Content;
                log += "Generating flash... OK.\n";
            }
            catch (Exception ex)
            {
                throw (new Exception("Failed to generate flash. " + ex.Message));
            }

        }

        /// <summary>
        /// Resets class properties.
        /// </summary>
        public static void Reset()
        {
            m_content = string.Empty;
            _orderCodeDataPoint = string.Empty;
            _writeDataPoint = string.Empty;
            _writeValue = string.Empty;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns flash object.
        /// </summary>
        public static Flash FlashObject
        {
            get
            {
                // Null or empty content gives null. Otherwise the content is reparsed on every
                // call, so edits to the returned object do not change Content.
                if (string.IsNullOrEmpty(m_content))
                {
                    return null;
                }
                else
                {
                    return GetFlashObj(m_content);
                }
            }
        }

        /// <summary>
        /// Returns flash content as raw data.
        /// </summary>
        public static string Content
        {
            get { return m_content; }
        }

        #endregion
    }
}
