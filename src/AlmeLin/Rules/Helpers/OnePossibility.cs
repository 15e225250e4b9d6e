/*
 * Holds one list of index-character pairs, created once and exposed for in-place changes.
 */
using System.Collections.Generic;

namespace AlmeLin.Rules.Helpers
{
    internal class OnePossibility
    {
        public List<IndexCharacterWrapper> Wrappers
        {
            get { return _wrappers; }
        }

        private List<IndexCharacterWrapper> _wrappers = new List<IndexCharacterWrapper>();
    }
}
