/*
 * Wraps each script line in a ProductionScript and keeps the wrappers in a BindingList, whose
 * change notifications let bound controls see lines being added or removed.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace TigerLoaderCoreUtils
{
    public class ProductionScript
    {
        private string m_scriptLine = string.Empty;

        public ProductionScript(string scriptLine)
        {
            m_scriptLine = scriptLine;
        }

        public string ScriptLine
        {
            get { return m_scriptLine; }
            set { m_scriptLine = value; }
        }
    }

    public class ProductionScriptManager
    {
        private BindingList<ProductionScript> m_productionScriptLines = new BindingList<ProductionScript>();

        /// <summary>
        /// Lines are copied in their original order, with duplicates and empty strings included; a
        /// null list throws when it is enumerated.
        /// </summary>
        public ProductionScriptManager(List<string> scriptLines)
        {
            foreach (string line in scriptLines)
                m_productionScriptLines.Add(new ProductionScript(line));
        }

        public BindingList<ProductionScript> ProductionScriptLines
        {
            get { return m_productionScriptLines; }
        }
    }
}
