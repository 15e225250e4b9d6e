using System;
using System.Collections.Generic;

namespace TigerLoaderCoreUtils
{
    /// <summary>
    /// One plus code rule line, CODE="value;value": the flash values that a plus code brings.
    /// </summary>
    public class PlusCodeRule
    {
        public PlusCodeRule(string line)
        {
            int index = line.IndexOf('=');
            if (index < 1)
                throw new Exception(string.Format("Plus code rule line {0} is not valid. Equal character not found.", line));

            PlusCode = line.Substring(0, index).Trim();
            Values = new List<string>();
            foreach (string value in line.Substring(index + 1).Trim().Trim('"').Split(';'))
            {
                if (value.Length > 0)
                    Values.Add(value);
            }
        }

        public string PlusCode { get; private set; }
        public List<string> Values { get; private set; }

        /// <summary>
        /// Each '*' in the rule's code matches any one character; the lengths must be equal.
        /// </summary>
        public bool IsMatch(string plusCode)
        {
            if (PlusCode.Length != plusCode.Length)
                return false;

            for (int i = 0; i < PlusCode.Length; i++)
            {
                if (PlusCode[i] != '*' && PlusCode[i] != plusCode[i])
                    return false;
            }
            return true;
        }
    }
}
