using System.Collections.Generic;
using System.Windows.Forms;

namespace AlmeLin.IO
{
    /// <summary>
    /// File dialogs.
    /// </summary>
    public static class BrowseUtils
    {
        /// <summary>
        /// Lets the user choose a file to open or save; an empty string when the user cancels.
        /// </summary>
        public static string BrowseFile(DialogType dialogType, List<FileType> fileTypes, string initialDirectory, string fileName)
        {
            using (FileDialog dialog = dialogType == DialogType.Open ? (FileDialog)new OpenFileDialog() : new SaveFileDialog())
            {
                dialog.Filter = string.Join("|", fileTypes.ConvertAll(fileType => fileType.ToString()).ToArray());
                dialog.InitialDirectory = initialDirectory;
                dialog.FileName = fileName;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : string.Empty;
            }
        }
    }
}
