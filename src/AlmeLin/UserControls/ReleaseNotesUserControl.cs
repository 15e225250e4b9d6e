/*
 * Shows release notes as a tree: the product name at the root, one node per release, and under
 * each release its baseline, release date and notes grouped by category.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AlmeLin.Update.ReleaseNotes;

namespace AlmeLin.UserControls
{
    public partial class ReleaseNotesUserControl : UserControl
    {
        public ReleaseNotesUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Releases appear in list order. Each call adds another root without clearing earlier
        /// ones, and releaseNotes must not be null.
        /// </summary>
        public void InitializeTreeView(string productName, List<ReleaseNote> releaseNotes)
        {
            TreeNode rootNode = new TreeNode(productName);

            foreach (ReleaseNote releaseNote in releaseNotes)
            {
                TreeNode versionNode = new TreeNode(releaseNote.Version);

                // Baseline and release date lines are added only when set, ahead of the category
                // nodes.
                if (!string.IsNullOrEmpty(releaseNote.Baseline))
                {
                    TreeNode baselineNode = new TreeNode(string.Format("Baseline: {0}", releaseNote.Baseline));
                    versionNode.Nodes.Add(baselineNode);
                }

                if (!string.IsNullOrEmpty(releaseNote.ReleaseDate))
                {
                    TreeNode releaseDateNode = new TreeNode(string.Format("Release date: {0}", releaseNote.ReleaseDate));
                    versionNode.Nodes.Add(releaseDateNode);
                }

                // Categories follow the enum's value order, and a category with no notes in this
                // release gets no node.
                foreach (NoteCategory category in Enum.GetValues(typeof(NoteCategory)))
                {
                    List<Note> categoryNotes = releaseNote.GetNotes(category);

                    if (categoryNotes != null && categoryNotes.Count > 0)
                    {
                        TreeNode categoryNode = new TreeNode(category.ToString());

                        foreach (Note note in categoryNotes)
                        {
                            TreeNode noteNode = new TreeNode(note.Description);
                            categoryNode.Nodes.Add(noteNode);

                        }
                        versionNode.Nodes.Add(categoryNode);
                    }
                }

                rootNode.Nodes.Add(versionNode);
            }

            this.treeView.Nodes.Add(rootNode);
            // Expands the root and fully expands only the first release in the list; the rest stay
            // collapsed.
            rootNode.Expand();
            if (rootNode.Nodes.Count > 0)
            {
                rootNode.Nodes[0].ExpandAll();
            }
        }

    }
}
