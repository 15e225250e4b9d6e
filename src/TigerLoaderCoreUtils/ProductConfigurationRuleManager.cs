using System;
using System.Collections.Generic;
using System.ComponentModel;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Objects;

namespace TigerLoaderCoreUtils
{
    /// <summary>
    /// Holds the script's product configuration rules, which give the flash values for an order
    /// number or a plus code.
    /// </summary>
    public static class ProductConfigurationRuleManager
    {
        static BindingList<ProductConfigurationRule> m_productConfigurationRules = new BindingList<ProductConfigurationRule>();

        static bool m_active = false;

        public static void ParseProductConfigurationRules(List<string> productConfigurationRules)
        {
            try
            {
                foreach (string rule in productConfigurationRules)
                {
                    m_productConfigurationRules.Add(new ProductConfigurationRule(rule));
                }

                m_active = true;
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to parse product configuration rules. " + ex.Message);
            }
        }

        /// <summary>
        /// For an order number the data points of every rule whose mask matches, in rule order and
        /// without repeats; for a plus code those of the first rule that matches.
        /// </summary>
        public static List<string> GetProductConfigurationRuleValues(string code, bool isOrderNumber)
        {
            List<string> values = new List<string>();
            foreach (ProductConfigurationRule rule in m_productConfigurationRules)
            {
                if (!rule.OrderCodeMatches(code))
                    continue;

                foreach (string dataPoint in rule.DataPoints)
                {
                    if (!values.Contains(dataPoint))
                        values.Add(dataPoint);
                }

                if (!isOrderNumber)
                    break;
            }
            return values;
        }

        /// <summary>
        /// Clears the rules in memory, so that a new set can be loaded.
        /// </summary>
        public static void Reset()
        {
            m_productConfigurationRules.Clear();
            m_active = false;
        }

        public static BindingList<ProductConfigurationRule> ProductConfigurationRules
        {
            get { return m_productConfigurationRules; }
        }

        public static bool Active
        {
            get { return m_active; }
        }
    }
}
