using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Checksum;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Encoders;

namespace TigerLoaderCoreUtils
{
    /// <summary>
    /// EEPROM content generator.
    /// 
    /// EEPROM HW-Information Layout
    /// 
    /// 02 – 07       MAC-Address MMI
    /// 08 – 0D       MAC-Address XDCR
    /// 0E            Hardware version
    /// 0F            Minor version (always 0)
    /// 10 – 1D       Serial number
    /// 1E            Production week
    /// 1F – 28       Production date
    /// 29            Stock data
    /// 2A            Quality data
    /// 2B – end      Customers space (may be different for feature production programs)
    /// 
    /// EEPROM content:
    ///        
    /// 83 1F 00 00 00 00 00 34 46 37 49 32 30 41 39 31 35 30 30 36 30 37 37 36 47 36
    /// 33 34 32 38 33 31 32 30 31 37 00 00 00 00 00 00 00 00 00 00 00 00 A6 B0
    /// 
    /// EEPROM parsed:
    /// 
    /// 83	    65535 (offset starts)
    /// 1F		    31 (bytes between offset start and end)
    /// 00 00 	       MAC-Address MMI  
    /// 00 00 00       MAC-Address XDCR
    /// 00		      Hardware version
    /// 34 46 37 49    Serial number 4F7I
    /// 32 30 41 39    Serial number 20A9
    /// 31 35 30 30    Serial number 1500
    /// 36 30 37 37    Serial number 6077
    /// 36 47 36 33    Serial number 6G63
    /// 34 32 38 33    Serial number 4283
    /// 31 32 30 31 37 Serial number 12017
    /// 00             Always zero
    /// 00 00 00       EMPTY (Space between serial number and production date)
    /// 00 00 00 00    EMPTIES (Space between serial number and production date)
    /// A6 B0          CRC checksum
    /// 
    ///  Offset is not included to CRC calculation.
    /// </summary>
    public static class EepromGenerator
    {
        #region Fields

        private static byte[] m_content;
        private static ProdInfoManager m_pim;
        /// <summary>
        /// Convert.ToByte parses this string as decimal, so the first byte written is 83 (0x53).
        /// </summary>
        private static string m_offset = "83";
        private static readonly char HEXSEPARATOR = '-';

        #endregion

        #region Private methods

        /// <summary>
        /// Returns byte array.
        /// </summary>
        /// <param name="bytes">list of bytes</param>
        /// <returns>byte array</returns>
        private static byte[] GetByteArray(List<byte> bytes)
        {
            try
            {
                byte[] byteArray = new byte[bytes.Count];

                for (int i = 0; i < bytes.Count; i++)
                {
                    byteArray[i] = bytes[i];
                }

                return byteArray;
            }
            catch (Exception ex)
            {
                throw (new Exception("Failed to get byte array. " + ex.Message));
            }
        }

        /// <summary>
        /// Parses mac address to bytes.
        /// </summary>
        /// <param name="macAddress">mac address, delimiter '-', e.g. 00-00-00-00-00-00</param>
        /// <param name="bytes">list of bytes</param>
        private static void ParseMACAddress(string macAddress, ref List<byte> bytes)
        {
            try
            {
                // No length check is made here. The reading side assumes 6 bytes per MAC, at
                // offsets 2 and 8.
                string[] splittedMac = macAddress.Split(HEXSEPARATOR);

                foreach (string realHex in splittedMac)
                {
                    int numBytes = 0;
                    byte[] hexBytes = HexEncoder.GetBytes(realHex, out numBytes);

                    foreach (byte value in hexBytes)
                    {
                        bytes.Add(value);
                    }
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("Failed to parse MAC address " +
                macAddress + " to bytes. " + ex.Message));
            }
        }

        /// <summary>
        /// Parses string value to bytes list.
        /// </summary>
        /// <param name="bytes">list of bytes</param>
        private static void ConvertToBytes(string value,
                                           int numberOfRequiredCharacters,
                                           ref List<byte> bytes,
                                           bool nullTerminated)
        {
            try
            {
                // convert characters to bytes
                for (int i = 0; i < value.Length; i++)
                {
                    // convert character to byte
                    char character = value[i];
                    // One byte per character. A character above 0xFF throws OverflowException.
                    bytes.Add(Convert.ToByte(character));
                }

                // add null termination if desired
                if (nullTerminated)
                {
                    // The terminator is added before the padding, so the field takes max(length,
                    // required) + 1 bytes. Example: serial "12" with 14 required gives 2 + 1 + 12
                    // = 15 bytes. Longer values are not truncated, which shifts every later
                    // offset.
                    bytes.Add(Convert.ToByte(0));
                }

                // fill it with zeroes if value is less than required
                if (value.Length < numberOfRequiredCharacters)
                {
                    int diff = numberOfRequiredCharacters - value.Length;

                    for (int i = 0; i < diff; i++)
                    {
                        bytes.Add(Convert.ToByte(0));
                    }
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("Failed to convert string value " +
                        value + " to bytes. " + ex.Message));
            }
        }

        /// <summary>
        /// Returns string version of value by getting value from byte array content.
        /// </summary>
        /// <param name="index">starting index</param>
        /// <param name="numberOfRequiredCharacters">number of required characters</param>
        private static string GetStringFromContent(int index,
                                                   int numberOfRequiredCharacters,
                                                   bool macAddress)
        {
            string val = string.Empty;

            // get bytes and convert them to strings
            for (int i = 0; i < numberOfRequiredCharacters; i++)
            {
                // No bounds check: index + numberOfRequiredCharacters must lie within m_content.
                byte b = m_content[index];

                // In the non-MAC branch bytes map to chars one to one, so zero padding stays in
                // the string as '\0'.
                if (macAddress)
                {
                    // One byte becomes two uppercase hex digits, e.g. 0x0A gives "0A", so the
                    // result has the same dashed form ParseMACAddress reads.
                    string s = BitConverter.ToString(new byte[] { b });
                    val += s;
                    val += HEXSEPARATOR;
                }
                else
                {
                    // character is ok
                    val += Convert.ToChar(b);
                }

                index++;
            }

            // remove '-' if it's last char in string
            if (macAddress)
            {
                // Drops the trailing separator. numberOfRequiredCharacters must be at least 1, or
                // Remove gets -1 and throws.
                val = val.Remove(val.Length - 1, 1);
            }

            return val;
        }

        /// <summary>
        /// Calculates CRC and adds CRC checksum bytes to byte list.
        /// </summary>
        /// <param name="bytes"></param>
        private static void CalculateCRC(ref List<byte> bytes)
        {
            try
            {
                // CRC is computed before the two header bytes are inserted, so the header is not
                // covered.
                CRC crc = new CRC(CRC.CRCMode.CRC16_IBM);
                byte[] bytesForCrc = GetByteArray(bytes);
                byte[] crcBytes = crc.ComputeChecksumBytes(bytesForCrc, bytesForCrc.Length);

                // add crc bytes
                foreach (byte crcb in crcBytes)
                {
                    bytes.Add(crcb);
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("Failed to calculate CRC. " + ex.Message));
            }
        }

        /// <summary>
        /// Generates eeprom content in bytes.
        /// 83 1F - -> offset after write
        /// 00 00 - -> mac
        /// 00 00 00 - -> mac
        /// 00 - -> hw revision - only one byte
        /// 00 00 00 00 00 00 00 00 00 00 00 00 00 00 - -> serial number 14-digit
        /// 32 30 31 30 31 32 30 31 30 00 - -> production date + '\0'
        /// </summary>
        /// <param name="prodInfo">production information</param>
        private static void GenerateEeprom7(string prodInfo)
        {
            try
            {
                ProdInfoManager pim = new ProdInfoManager();
                pim.ParseProdInfo(prodInfo);

                List<byte> bytes = new List<byte>();
                ParseMACAddress(pim.MAC1, ref bytes);
                ParseMACAddress(pim.MAC2, ref bytes);
                // Revision occupies offset 14 and its terminator offset 15. The serial starts at
                // 16, with its terminator at 30 when it has at most 14 characters.
                ConvertToBytes(pim.IEDHwRevision, 1, ref bytes, true);
                ConvertToBytes(pim.IEDSerialNumber, 14, ref bytes, true);
                // Production date fills offsets 31–40 with no terminator. An end zero at 41 and
                // CRC at 42–43 follow.
                ConvertToBytes(pim.IEDProductionDate, 10, ref bytes, false);

                // add end space
                bytes.Add(Convert.ToByte(0));

                CalculateCRC(ref bytes);

                // add byte count to offset so we know content byte count
                bytes.Insert(0, Convert.ToByte(m_offset));
                // Counted after the offset byte is inserted, so this is the number of bytes
                // following the two header bytes. Example: 6+6+2+15+10+1+2 = 42, giving a 44-byte
                // image.
                bytes.Insert(1, Convert.ToByte(bytes.Count - 1));

                // convert to array
                m_content = GetByteArray(bytes);
            }
            catch (Exception ex)
            {
                throw (new Exception("Failed to generate eeprom content. " + ex.Message));
            }
        }

        /// <summary>
        /// Returns content as string.
        /// </summary>
        private static string ContentToString()
        {
            string content = string.Empty;

            foreach (byte val in m_content)
            {
                // Each byte becomes the char with the same code; no text encoding is applied.
                content += ((char)val).ToString();
            }

            return content;
        }

        /// <summary>
        /// Returns content as hex.
        /// </summary>
        private static string ContentToHex()
        {
            string content = string.Empty;
            int paragraph = 0;

            foreach (byte val in m_content)
            {
                paragraph++;
                // Every entry starts with a space, and a line break follows each eighth byte.
                content += " 0x" + val.ToString("X2");

                // new line after 8 chars
                //82  0x1F 0x00 0x25 0x00 0xCB 0xFF 0x00 0x33
                if (paragraph == 8)
                {
                    content += Environment.NewLine;
                    paragraph = 0;
                }
            }

            return content;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Saves eeprom file.
        /// </summary>
        /// <param name="filePath">file path</param>
        public static void SaveEeprom7(string filePath, string prodInfo)
        {
            try
            {
                // The existing file is removed before generation, so a failing prodInfo leaves no
                // file at this path.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                GenerateEeprom7(prodInfo);
                BinaryWriter bw = new BinaryWriter(File.Open(filePath, FileMode.Create));
                bw.Write(m_content);
                bw.Close();
            }
            catch (Exception ex)
            {
                throw (new Exception("Failed to save eeprom7. " + ex.Message));
            }
        }

        /// <summary>
        /// Updates ProdInfoManager-object to
        /// match eeprom content.
        /// </summary>
        public static void UpdateProdInfoManager()
        {
            // Offsets follow the layout written by GenerateEeprom7. m_content must hold at least
            // 41 bytes.
            string mac1 = GetStringFromContent(2, 6, true);
            string mac2 = GetStringFromContent(8, 6, true);
            string hw = GetStringFromContent(14, 1, false);
            string serialNumber = GetStringFromContent(16, 14, false);
            string productionInfo = GetStringFromContent(31, 10, false);
            // Only the fields read here are filled. The first two arguments are passed empty.
            m_pim = new ProdInfoManager(
                string.Empty,
                string.Empty,
                mac1,
                mac2,
                hw,
                serialNumber,
                productionInfo);
        }

        /// <summary>
        /// Resets class properties.
        /// </summary>
        public static void Reset()
        {
            m_content = null;
            m_pim = null;
        }

        /// <summary>
        /// Returns true if content contains default values.
        /// </summary>
        /// <param name="cpuEepromObject">cpu eeprom content as standard object</param>
        public static bool ContainsDefaultValues(CPUEeprom cpuEepromObject)
        {
            if (cpuEepromObject != null)
            {
                // Checks stop at the first field that differs from the defaults. A null object
                // also gives false.
                if (cpuEepromObject.RearPortMAC1 != CPUEepromDefaultValues.DefaultMACAddress)
                {
                    return false;
                }

                if (cpuEepromObject.FrontPortMAC2 != CPUEepromDefaultValues.DefaultMACAddress)
                {
                    return false;
                }

                if (cpuEepromObject.HwRevision != CPUEepromDefaultValues.DefaultHwRevision)
                {
                    return false;
                }

                // Serial text read from content keeps its '\0' padding. It is stripped on the
                // passed object itself before comparing.
                if (cpuEepromObject.SerialNumber.Contains("\0"))
                {
                    cpuEepromObject.SerialNumber = cpuEepromObject.SerialNumber.Replace("\0", "");
                }

                if (cpuEepromObject.SerialNumber != CPUEepromDefaultValues.DefaultSerialNumber)
                {
                    return false;
                }

                if (cpuEepromObject.ProductionDate != CPUEepromDefaultValues.DefaultProductionDate)
                {
                    return false;
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns or sets eeprom content as a byte array object.
        /// </summary>
        public static byte[] Content
        {
            get { return m_content; }
            set { m_content = value; }
        }

        /// <summary>
        /// Returns content as string.
        /// </summary>
        public static string ContentString
        {
            get { return ContentToString(); }
        }

        /// <summary>
        /// Returns content as hex.
        /// </summary>
        public static string ContentHex
        {
            get { return ContentToHex(); }
        }

        /// <summary>
        /// Returns prodinfomanager object.
        /// </summary>
        public static ProdInfoManager ProdInfoManager
        {
            get { return m_pim; }
        }

        /// <summary>
        /// Returns CPU EEPROM as a standard object.
        /// </summary>
        public static CPUEeprom CPUEepromObject
        {
            get
            {
                // Null or empty content gives null. Content shorter than 41 bytes throws from
                // GetStringFromContent.
                if (m_content == null || m_content.Length == 0)
                {
                    return null;
                }

                CPUEeprom cpuEeprom = new CPUEeprom();

                cpuEeprom.RearPortMAC1 = GetStringFromContent(2, 6, true);
                cpuEeprom.FrontPortMAC2 = GetStringFromContent(8, 6, true);
                cpuEeprom.HwRevision = GetStringFromContent(14, 1, false);
                cpuEeprom.SerialNumber = GetStringFromContent(16, 14, false);
                cpuEeprom.ProductionDate = GetStringFromContent(31, 10, false);

                return cpuEeprom;
            }
        }

        #endregion
    }
}
