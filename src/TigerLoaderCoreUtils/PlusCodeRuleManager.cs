/*
 * Holds one process-wide, ordered list of PlusCodeRule objects built from strings, and answers
 * lookups against it. Parsing appends rules and raises the Active flag, while Reset empties the
 * list and lowers it, so loading a fresh set means Reset first, then ParsePlusCodeRules. Lookups
 * scan the list front to back, and the first hit wins.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace TigerLoaderCoreUtils
{
    public static class PlusCodeRuleManager
    {
        #region Attributes

        static BindingList<PlusCodeRule> m_plusCodeRules = new BindingList<PlusCodeRule>();

        /// <summary>
        /// Set true only after a whole parse succeeds and false after Reset; assigning
        /// PlusCodeRules leaves it unchanged.
        /// </summary>
        static bool m_active = false;

        #endregion

        #region Methods

        /// <summary>
        /// Adds to the rules already loaded rather than replacing them. If one string fails to
        /// build a rule, the rules before it stay in the list, Active is not set, and the error is
        /// rethrown with a prefixed message.
        /// </summary>
        public static void ParsePlusCodeRules(List<string> plusCodeRules)
        {

            try
            {
                foreach (string plusCodeRule in plusCodeRules)
                {
                    m_plusCodeRules.Add(new PlusCodeRule(plusCodeRule));
                }

                m_active = true;

            }
            catch (Exception ex)
            {
                throw new Exception("Failed to parse plus code rules. " + ex.Message);
            }
        }

        /// <summary>
        /// Uses each rule's own IsMatch test, so earlier rules shadow later ones; no match returns
        /// a new empty list, never null.
        /// </summary>
        public static List<string> GetPlusCodeRuleValues(string plusCode)
        {
            try
            {
                foreach (PlusCodeRule plusCodeRule in m_plusCodeRules)
                {
                    if (plusCodeRule.IsMatch(plusCode))
                    {
                        return plusCodeRule.Values;
                    }
                }

                return new List<string>();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get plus code rule values for plus code " + plusCode +
                  ". " + ex.Message);
            }
        }

        /// <summary>
        /// Compares PlusCode by exact equality, unlike IsMatch above. The not-found exception is
        /// caught by this method's own catch, so the caller gets both messages joined.
        /// </summary>
        public static PlusCodeRule GetPlusCodeRule(string plusCode)
        {
            try
            {
                foreach (PlusCodeRule plusCodeRule in m_plusCodeRules)
                {
                    if (plusCodeRule.PlusCode.Equals(plusCode))
                    {
                        return plusCodeRule;
                    }
                }

                throw new Exception("There is no plus code rule for plus code " + plusCode + " .");
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get plus code. " + ex.Message);
            }
        }

        /// <summary>
        /// Clears the plus code rules that are in memory, so that a new set of default values can be loaded.
        /// </summary>
        public static void Reset()
        {
            try
            {
                m_plusCodeRules.Clear();
                m_active = false;
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to reset PlusCodeRuleManager. " + ex.Message);
            }
        }

        #endregion

        #region Properties

        public static BindingList<PlusCodeRule> PlusCodeRules
        {
            get
            {

                return m_plusCodeRules;
            }
            set
            {

                m_plusCodeRules = value;
            }
        }

        public static bool Active
        {

            get { return PlusCodeRuleManager.m_active; }
        }

        #endregion

    }
}
