/*
 * Represents one rule linking an order code mask to a list of data points and a description, built
 * either from values or by parsing one script line. Parsing splits the line at its first '=' into
 * the mask and an argument part, pulls two quoted fields out of the argument and splits the first
 * field on ';' into data points. OrderCodeMatches then tests a concrete order code against the
 * mask, with '*' as a one-character wildcard.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Objects
{
    public class ProductConfigurationRule
    {
        public ProductConfigurationRule()
        {
        }

        public ProductConfigurationRule(string orderCodeMask, List<string> dataPoints, string description)
        {
            this.OrderCodeMask = orderCodeMask;
            this.DataPoints = dataPoints;
            this.Description = description;
        }

        public ProductConfigurationRule(string line)
        {
            ParseScriptLine(line);
        }

        private void ParseScriptLine(string line)
        {
            int index_equal = line.IndexOf('=');

            if (index_equal == -1)
            {
                throw new Exception(string.Format("Product configuration rule line {0} is not valid. Equal character not found.", line));
            }

            // The mask ends at the first '=', so a mask cannot contain '='.
            this.OrderCodeMask = line.Substring(0, index_equal);
            string argument = line.Substring(index_equal + 1, line.Length - (index_equal + 1));

            List<string> argumentsList = new List<string>();
            string buffer = string.Empty;
            // Expected argument form is "a;b"="desc". A quote followed by = and another quote ends
            // the first field, other quotes are dropped, and the loop stops at the second-to-last
            // character, so the closing quote is never read. For "a;b"="desc" this yields "a;b"
            // and "desc".
            for (int i = 0; i < argument.Length; i++)
            {
                if(argument[i].Equals('"'))
                {
                    if (argument[i + 1].Equals('='))
                    {
                        if (argument[i + 2].Equals('"'))
                        {
                            argumentsList.Add(buffer);
                            buffer = string.Empty;
                            // Skips the '='; the loop's own increment then skips the opening quote
                            // of the second field.
                            i++;
                        }
                    }
                }
                else
                {
                    buffer = buffer + argument[i];
                }
                if (i == argument.Length - 2)
                {
                    argumentsList.Add(buffer);
                    break;
                }
            }
            if (argumentsList.Count != 2)
            {
                throw new Exception("Found " + argumentsList.Count.ToString() + " arguments, expecting 2");
            }
            this.DataPoints = GetDataPoints(argumentsList[0]);
            this.Description = argumentsList[1];
        }

        /// <summary>
        /// Splits on ';' with no trimming: "a;b" gives [a, b], a trailing ';' adds no empty entry
        /// while a leading ';' or ";;" does, and an empty string gives an empty list.
        /// </summary>
        private List<string> GetDataPoints(string dataPointsString)
        {
            List<string> dataPoints = new List<string>();
            string buffer = string.Empty;
            for (int i = 0; i < dataPointsString.Length; i++)
            {
                char c = dataPointsString[i];
                if (c.Equals(';'))
                {
                    dataPoints.Add(buffer);
                    buffer = string.Empty;
                }
                else
                {
                    buffer = buffer + dataPointsString[i];
                    if (i == dataPointsString.Length - 1)
                    {
                        dataPoints.Add(buffer);
                    }
                }
            }
            return dataPoints;
        }

        /// <summary>
        /// Works like ActivationRule.IsMatch: lengths must be equal and '*' in the mask matches any
        /// character, so "12*4" matches "1294" but not "124".
        /// </summary>
        public bool OrderCodeMatches(string orderCode)
        {
            if (this.OrderCodeMask.Equals(orderCode)) return true;
            if (this.OrderCodeMask.Length != orderCode.Length) return false;

            for (int i = 0; i < this.OrderCodeMask.Length; i++)
            {
                if (!this.OrderCodeMask[i].Equals('*'))
                {
                    if (!this.OrderCodeMask[i].Equals(orderCode[i]))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /******************** Properties ********************/
        #region "Properties"
        public string OrderCodeMask
        {
            get;
            set;
        }

        [XmlArray]
        [XmlArrayItem(ElementName = "DataPoint")]
        public List<string> DataPoints
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }
        #endregion
    }
}
