/*
 * Splits a "device/variable" path into LogicalDevice and VariableName, and carries a settable
 * Value string.
 */
using System;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.MMS.Objects
{
    class DataPoint
    {
        public DataPoint(string dataPoint)
        {
            // IndexOf finds the first slash, so "LD0/MMXU1/A" gives "LD0" and "MMXU1/A"; a leading
            // slash yields an empty LogicalDevice.
            int index = dataPoint.IndexOf('/');

            if (index == -1)
            {
                throw new Exception("Invalid syntax, slash character not found.");
            }

            LogicalDevice = dataPoint.Substring(0, index);
            VariableName = dataPoint.Substring(index + 1);
        }

        public string LogicalDevice { get; private set; }

        public string VariableName { get; private set; }

        public string Value { get; set; }
    }
}
