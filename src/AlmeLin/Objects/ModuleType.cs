using System;

namespace AlmeLin.Objects
{
    /// <summary>
    /// Represnts the type of an Module.
    /// </summary>
    [Serializable]
    public enum ModuleType
    {
        /// <summary>
        /// Tested is the default (0), so a module that has no type set counts as tested.
        /// </summary>
        Tested,       
        Untested,
        Extra
    }
}
