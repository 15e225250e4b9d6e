/*
 * XML-mapped release entry that holds version attributes and a list of notes, with a helper that
 * filters those notes by category.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AlmeLin.Update.ReleaseNotes
{
    [XmlType("ReleaseNote")]
    public class ReleaseNote
    {
        public ReleaseNote()
        {
        }

        /// <summary>
        /// Scans Notes in order and returns a new list of the notes whose Category matches. No
        /// match gives an empty list, and Notes must not be null.
        /// </summary>
        public List<Note> GetNotes(NoteCategory category)
        {
            List<Note> selected = new List<Note>();

            foreach (Note note in this.Notes)
            {
                if (note.Category == category)
                {
                    selected.Add(note);
                }
            }

            return selected;
        }

        [XmlAttribute("Version")]
        public string Version { get; set; }

        [XmlAttribute("Baseline")]
        public string Baseline { get; set; }

        [XmlAttribute("ReleaseDate")]
        public string ReleaseDate { get; set; }

        [XmlArray("Notes")]
        [XmlArrayItem("Note")]
        public List<Note> Notes { get; set; }
    }
}
