/*
 * Builds a map from character position numbers to text at construction: with several positions,
 * each takes one character of the value in order, while a single position takes the whole value,
 * e.g. {5} with "XYZ" gives 5→"XYZ".
 */
using System;
using System.Collections.Generic;

namespace AlmeLin.Rules.Helpers
{
    class CharNumberValuePairs
    {
        Dictionary<int, string> _pairs = new Dictionary<int, string>();

        public CharNumberValuePairs(int[] charNumbers, string value)
        {
            ParseCharNumberValuePairs(charNumbers, value);
        }

        /// <summary>
        /// Parses the char number value pairs.
        /// </summary>
        /// <param name="charNumbers">The char numbers.</param>
        /// <param name="value">The value.</param>
        private void ParseCharNumberValuePairs(int[] charNumbers, string value)
        {
            if (charNumbers.Length > 1)
            {
                // Lengths must match exactly; for example {3,4} with "AB" yields 3→"A", 4→"B",
                // while "ABC" throws.
                if (value.Length != charNumbers.Length)
                    throw new Exception(String.Format("Value {0} length does not match characters numbers count!", value));

                for (int i = 0; i < value.Length; i++)
                {
                    _pairs.Add(charNumbers[i], value[i].ToString());
                }
            }
            else
            {
                // An empty array also reaches this branch and fails on index 0, and a repeated
                // position number makes Add throw.
                _pairs.Add(charNumbers[0], value);
            }
        }


        /// <summary>
        /// kljuc char value parovi
        /// </summary>
        public Dictionary<int, string> Pairs
        {
            get { return _pairs; }
        }

    }
}
