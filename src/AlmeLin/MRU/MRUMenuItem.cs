using System.Windows.Forms;
using System.Drawing;

namespace AlmeLin.MRU
{
    /// <summary>
    /// Provides the items of a MRU menu.
    /// </summary>
    public class MRUMenuItem : ToolStripMenuItem
    {
        private MRUItem m_MRUI = null;
        /// <summary>
        /// Constructs a MRUMenuItem.
        /// </summary>
        /// <param name="MRUI">MRU item.</param>
        /// <param name="image">Image shown on the menu item.</param>
        public MRUMenuItem(MRUItem MRUI, Image image)
        {
            // MRUI must be non-null, because DisplayName is read from it straight away.
            m_MRUI = MRUI;
            this.Text = m_MRUI.DisplayName;
            // The menu shows only the display name, so the full path appears as the tooltip.
            this.ToolTipText = m_MRUI.FilePath;
            this.Image = image;
        }

        public MRUItem MRUI
        {
            get { return m_MRUI; }
        }
    }
}
