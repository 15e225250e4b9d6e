using System;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Checksum
{
    /// <summary>
    /// CRC class.
    /// </summary>
    public class CRC
    {
        #region Enums

        /// <summary>
        /// Crc mode enum.
        /// </summary>
        public enum CRCMode
        {
            CRC16,
            CRC16_CCITT,
            CRC16_IBM
        }

        /// <summary>
        /// Initial crc value.
        /// </summary>
        public enum InitialCRCValue
        {
            ZEROS = 0x0000,
            NONZERO_1 = 0xFFFF,
            NONZERO_2 = 0x1D0F
        }

        #endregion

        #region Fields

        private CRCMode m_CRCMode;

        private ushort m_polynomial;
        private ushort[] m_table;
        private ushort m_initialValue;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public CRC()
        {
        }

        /// <summary>
        /// Creates a new crc class instance.
        /// </summary>
        public CRC(CRCMode crcMode)
        {
            m_CRCMode = crcMode;

            switch (crcMode)
            {
                case CRCMode.CRC16:
                    // 0xA001 is 0x8005 bit-reversed. The table is built LSB-first, and the
                    // checksum starts from 0 with no final XOR.
                    m_polynomial = 0xA001;
                    m_table = new ushort[256];
                    CreateCRCTable();
                    break;
                case CRCMode.CRC16_CCITT:
                    // Non-reflected, MSB-first table with start value 0xFFFF and no final XOR.
                    m_polynomial = 0x1021;
                    m_table = new ushort[256];
                    CreateCRCTable(InitialCRCValue.NONZERO_1);
                    break;
                case CRCMode.CRC16_IBM:
                    // Same MSB-first table scheme as CCITT, using polynomial 0x8005 and start
                    // value 0xFFFF.
                    m_polynomial = 0x8005;
                    m_table = new ushort[256];
                    CreateCRCTable(InitialCRCValue.NONZERO_1);
                    break;
                default:
                    // Reached only when an int outside the defined values is cast to CRCMode.
                    throw new Exception("CRC mode missing.");
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Calculates crc table.
        /// </summary>
        private void CreateCRCTable()
        {
            for (ushort i = 0; i < m_table.Length; i++)
            {
                ushort crc = 0;
                ushort val = i;

                for (byte j = 0; j < 0x08; j++)
                {
                    if (((crc ^ val) & 0x0001) != 0)
                    {
                        crc = (ushort)((crc >> 1) ^ m_polynomial);
                    }
                    else
                    {
                        crc >>= 1;
                    }

                    val >>= 1;
                }

                m_table[i] = crc;
            }
        }

        /// <summary>
        /// Create crc table.
        /// </summary>
        /// <param name="initialValue">initial value</param>
        private void CreateCRCTable(InitialCRCValue initialValue)
        {
            m_initialValue = (ushort)initialValue;

            for (int i = 0; i < m_table.Length; i++)
            {
                ushort crc = 0;
                // The index is moved into the high byte because this table is processed MSB-first.
                ushort val = (ushort)(i << 8);

                for (int j = 0; j < 8; j++)
                {
                    if (((crc ^ val) & 0x8000) != 0)
                    {
                        crc = (ushort)((crc << 1) ^ m_polynomial);
                    }
                    else
                    {
                        crc <<= 1;
                    }

                    val <<= 1;
                }

                m_table[i] = crc;
            }
        }

        /// <summary>
        /// Computes checksum of byte array data.
        /// </summary>
        /// <param name="bytes">c bytes</param>
        /// <param name="length">count of bytes to use from byte array</param>
        /// <returns>crc16 checksum</returns>
        private ushort ComputeChecksum(byte[] bytes, int length)
        {
            // With length 0 the result is the start value: 0 for CRC16 and 0xFFFF for the other
            // modes.
            ushort result = 0;

            switch (m_CRCMode)
            {
                case CRCMode.CRC16:
                    result = 0;

                    for (int i = 0; i < length; i++)
                    {
                        // The cast keeps only the low 8 bits of result XOR data, so the index is
                        // always 0..255.
                        byte index = (byte)(result ^ bytes[i]);
                        result = (ushort)((result >> 8) ^ m_table[index]);
                    }
                    break;
                case CRCMode.CRC16_CCITT:
                case CRCMode.CRC16_IBM:
                    result = m_initialValue;

                    for (int i = 0; i < length; i++)
                    {
                        // result >> 8 is at most 0xFF, so the index stays in range. The ushort
                        // cast drops the bits shifted above 16.
                        result = (ushort)((result << 8) ^ (m_table[((result >> 8) ^ (0xFF & bytes[i]))]));
                    }
                    break;
            }

            return result;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Calculates CRC. Algorithm used shall be CRC-16 and
        /// the polynomial CRC-16 = X16 + x15 + 1
        /// </summary>
        /// <param name="bytes">bytes</param>
        /// <param name="length">count of bytes to use from byte array</param>
        /// <returns>crc bytes</returns>
        public byte[] ComputeChecksumBytes(byte[] bytes, int length)
        {
            try
            {
                // length must not exceed bytes.Length, or an IndexOutOfRangeException is wrapped
                // below. The result is big-endian, e.g. 0xA6B0 becomes { A6, B0 }.
                ushort val = ComputeChecksum(bytes, length);

                // Thow byte
                //   Byte has max hex value FF -> & FF -> byte
                return new byte[] { (byte)(val >> 8), (byte)(val & 0xff) };
            }
            catch (Exception ex)
            {
                throw (new Exception("Failed to compute crc. " + ex.Message));
            }
        }

        /// <summary>
        /// Calculates checksum. Length is entire string length
        /// function checks length-2 which is item name.
        /// </summary>
        /// <param name="bytes">byte representation of string, BitConverter.GetAsBytes()</param>
        /// <param name="length">entire string length</param>
        /// <returns>byte representation of checksum starting from 00h</returns>
        public byte ComputeChecksumByte(byte[] bytes, int length)
        {
            try
            {
                int val = 0;

                for (int i = 0; i < length; i++)
                {
                    if (bytes[i] < 0)
                    {
                        val = val + bytes[i] + 256;
                    }
                    else
                    {
                        val = val + bytes[i];
                    }
                }

                // Only the low byte of the sum counts, and it is inverted. Example: bytes 01 02
                // give sum 3, so the result is 0xFC. A sum of 0x1FF gives 0x00.
                return (byte)(val ^ 0xFF);
            }
            catch (Exception ex)
            {
                throw (new Exception("Failed to compute crc. " + ex.Message));
            }
        }

        #endregion
    }
}
