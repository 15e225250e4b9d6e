using System.Windows.Forms;

namespace AlmeLin.Prompts
{
    /// <summary>
    /// Questions put to the user.
    /// </summary>
    public static class PromptUtils
    {
        /// <summary>
        /// Asks whether to save the log and send it as an error report; OK means yes.
        /// </summary>
        public static DialogResult SendErrorReportViaEmail()
        {
            return MessageBox.Show("An error occurred. Do you want to save the log and send it as an error report via email?",
                "Send error report", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }
    }
}
