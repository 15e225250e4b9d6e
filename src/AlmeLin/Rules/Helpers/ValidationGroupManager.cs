/*
 * Keeps one validation group per rule, keyed by the rule's TestChars, and lets callers mark each
 * group as passed or failed. The constructor builds every group from the order code and rule
 * array, and SetGroupOk later updates the group whose key matches a given rule.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AlmeLin.Rules.Helpers
{
    public class ValidationGroupManager
    {
        #region Constructors

        public ValidationGroupManager(string orderCode, ValidationRule[] validationRules)
        {
            foreach (ValidationRule validationRule in validationRules)
            {
                // Add throws if two rules share the same TestChars or if TestChars is null, so the
                // keys stay unique.
                _validationGroups.Add(validationRule.TestChars, new ValidationGroup(orderCode, validationRule));
            }
        }

        #endregion

        #region Setter methods

        public void SetGroupOk(ValidationRule rule, bool ok)
        {
            // The lookup uses only TestChars, so a different rule object with the same characters
            // updates the same group.
            if (_validationGroups.ContainsKey(rule.TestChars))
            {
                _validationGroups[rule.TestChars].Ok = ok;
            }
            else
            {
                // An unknown key throws instead of adding a new group.
                throw new Exception("Dictionary does not contain key " + rule.TestChars);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Property containing key : value pairs, where key is the group identifier and value is the validation group object
        /// </summary>
        public Dictionary<string, ValidationGroup> ValidationGroups
        {
            get
            {
                return _validationGroups;
            }
        }

        #endregion

        #region Private fields

        /// <summary>
        /// Field initialisers run before the constructor body, so the dictionary exists when the
        /// constructor loop adds to it.
        /// </summary>
        private Dictionary<string, ValidationGroup> _validationGroups = new Dictionary<string, ValidationGroup>();
        
        #endregion

    }
}
