/*
 * Builds a binary EEPROM image from MAC address, hardware revision, serial number and production
 * date strings and writes it to a file. Save calls GetBytes, which appends the fields in a fixed
 * order to one shared list, appends a CRC-16 (IBM) of those bytes and then inserts a two-byte
 * header in front. Each helper rethrows a failure as a plain Exception that carries the offending
 * value and the inner message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Encoders;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Checksum;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Objects
{
    public class CPUEeprom
    {
        private const string OFFSET = "83";
        private const char HEXSEPARATOR = '-';

        public CPUEeprom()
        {
        }

        /// <summary>
        /// Resulting layout: OFFSET byte, length byte, rear MAC, front MAC, revision, serial, date,
        /// a zero byte, then the CRC. The CRC is computed before the header is inserted, so it
        /// covers only the field bytes.
        /// </summary>
        private byte[] GetBytes()
        {
            // Create array to hold all the bytes
            List<byte> bytes = new List<byte>();

            // Add rear port MAC address
            ParseMACAddress(this.RearPortMAC1, ref bytes);

            // Add front port MAC address
            ParseMACAddress(this.FrontPortMAC2, ref bytes);

            // Add hardware revision (1 character)
            ConvertToBytes(this.HwRevision, 1, ref bytes, true);

            // Add serial number 
            ConvertToBytes(this.SerialNumber, 14, ref bytes, true);

            // Add production date
            ConvertToBytes(this.ProductionDate, 10, ref bytes, false);

            // Add last 0
            bytes.Add(Convert.ToByte(0));

            // Add CRC 
            CalculateCRC(ref bytes);

            // Insert the offset and the data length
            bytes.Insert(0, Convert.ToByte(OFFSET));
            // After OFFSET is inserted, Count minus one equals the field and CRC bytes and counts
            // neither header byte; Convert.ToByte throws OverflowException if this exceeds 255.
            bytes.Insert(1, Convert.ToByte(bytes.Count - 1));

            return bytes.ToArray();
        }

        /// <summary>
        /// Each '-'-separated part goes through HexEncoder.GetBytes and its bytes are appended in
        /// order; a null address fails in Split and is rewrapped with the address in the message.
        /// </summary>
        private void ParseMACAddress(string macAddress, ref List<byte> bytes)
        {
            try
            {
                string[] macParts = macAddress.Split(HEXSEPARATOR);

                foreach (string macPart in macParts)
                {
                    int hexLength = 0;
                    foreach (byte hexByte in HexEncoder.GetBytes(macPart, out hexLength))
                    {
                        bytes.Add(hexByte);
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("Failed to parse MAC address " + macAddress + " to bytes. " + e.Message);
            }
        }

        /// <summary>
        /// Writes each character as one byte, then an optional zero terminator, then zero padding
        /// up to the required length; longer values are not truncated. Serial "12345" with 14
        /// required and terminated gives 5 + 1 + 9 = 15 bytes, and a 10-character unterminated date
        /// gives exactly 10.
        /// </summary>
        private void ConvertToBytes(string value, int numberOfRequiredCharacters, ref List<byte> bytes, bool nullTerminated)
        {
            try
            {
                foreach (char c in value)
                {
                    // Convert.ToByte(char) throws OverflowException for characters above U+00FF,
                    // which surfaces as the wrapped Exception.
                    bytes.Add(Convert.ToByte(c));
                }

                if (nullTerminated)
                {
                    bytes.Add(Convert.ToByte(0));
                }

                if (value.Length < numberOfRequiredCharacters)
                {
                    int numberOfRemaining = numberOfRequiredCharacters - value.Length;
                    // Fill up the rest of the characters with \0
                    for (int i = 0; i < numberOfRemaining; i++)
                    {
                        bytes.Add(Convert.ToByte(0));
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("Failed to convert string value " + value + " to bytes. " + e.Message);
            }
        }

        private void CalculateCRC(ref List<byte> bytes)
        {
            try
            {
                CRC crc = new CRC(CRC.CRCMode.CRC16_IBM);
                byte[] checksumBytes = bytes.ToArray();

                foreach (byte b in crc.ComputeChecksumBytes(checksumBytes, checksumBytes.Length))
                {
                    bytes.Add(b);
                }
            }
            catch (Exception e)
            {
                throw new Exception("Failed to calculate CRC. " + e.Message);
            }
        }

        public void Save(string filepath)
        {
            using (BinaryWriter stream = new BinaryWriter(File.Open(filepath, FileMode.Create)))
                stream.Write(this.GetBytes());
        }

        public string FileName
        {
            get;
            set;
        }

        public string RearPortMAC1
        {
            get;
            set;
        }

        public string FrontPortMAC2
        {
            get;
            set;
        }

        public string HwRevision
        {
            get;
            set;
        }

        public string SerialNumber
        {
            get;
            set;
        }

        public string ProductionDate
        {
            get;
            set;
        }

    }
}
