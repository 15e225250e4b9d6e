using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace AlmeLin.MRU
{
    /// <summary>
    /// Provides methods to maintain a MRU list.
    /// </summary>
    public class MRUManager
    {
        #region Private variables
        private const int m_maxMRUs = 5;
        private List<MRUItem> m_MRUItems = new List<MRUItem>();
        #endregion
        
        #region Constructors
        /// <summary>
        /// Constructs a MRUManager object with the specified collection.
        /// </summary>
        /// <param name="collection">A string collection containing MRU file paths.</param>
        public MRUManager(StringCollection collection)
        {
            // Every failure, including one from an item built out of a saved path, is rethrown as
            // a plain Exception carrying only the inner message.
            try
            {
                // A null collection leaves the list empty, so the manager still starts with no
                // entries.
                if (collection != null)
                {
                    InitializeMRUs(collection);
                }   
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to create MRU manager. " + ex.Message);
            }
        }
        #endregion
        
        #region Private methods

        /// <summary>
        /// Initializes the MRU list.
        /// </summary>
        /// <param name="collection">Contains MRU file paths.</param>
        private void InitializeMRUs(StringCollection collection)
        {
            // Saved order is kept as given, and neither the cap of m_maxMRUs nor duplicate checks
            // apply here.
            foreach (string item in collection)
            {
                m_MRUItems.Add(new MRUItem(item));
            }   
        }

        /// <summary>
        /// Checks if an MRU item for the specified file path already exists.
        /// </summary>
        /// <param name="filePath">Path of the MRU file.</param>
        /// <returns>True if MRU item exists; otherwise, returns false.</returns>
        private bool MRUAlreadyExists(string filePath)
        {
            try
            {
                foreach (MRUItem item in m_MRUItems)
                {
                    // Matching uses ordinal string equality, so paths differing only in case count
                    // as different entries.
                    if (item.FilePath == filePath)
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to check if MRU already exists. " + ex.Message);
            }   
        }

        /// <summary>
        /// Removes a MRU object for the specified file path.
        /// </summary>
        /// <param name="filePath">Path of the MRU file.</param>
        private void RemoveMRUI(string filePath)
        {
            try
            {
                // Only the first match is removed; returning at once also avoids changing the list
                // while it is being enumerated.
                foreach (MRUItem item in m_MRUItems)
                {
                    if (item.FilePath == filePath)
                    {
                        m_MRUItems.Remove(item);
                        return;
                    }
                }

                // Reaching here means no entry matched, which AddMRU avoids by checking existence
                // first.
                throw new Exception("MRU item for file path " + filePath + " not found.");
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to remove MRU item. " + ex.Message);
            }
        }

        /// <summary>
        /// Gets a StringCollection of the MRU items.
        /// </summary>
        /// <returns>StringCollection containing the MRU items.</returns>
        private StringCollection GetMRUIsAsStringCollection()
        {
            StringCollection sc = new StringCollection();
            foreach (MRUItem item in m_MRUItems)
            {
                sc.Add(item.FilePath);
            }

            return sc;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Adds a new MRU item at the beginning of the list maintaining the max number of MRUs.
        /// </summary>
        /// <param name="filePath">Path of the file to add.</param>
        /// <remarks>Removes last MRU if max number of MRUs are present.</remarks>
        public void AddMRU(string filePath)
        {
            try
            {
                if (String.IsNullOrEmpty(filePath))
                {
                    throw new Exception("File path can not be null or empty.");
                }

                // A reopened file is taken out first so it can go back in at the top instead of
                // appearing twice.
                if (MRUAlreadyExists(filePath))
                {
                    RemoveMRUI(filePath);
                }

                // The oldest entries are at the end; with five or more already held, they are
                // dropped so the list stays at five after the insert.
                while (m_MRUItems.Count >= m_maxMRUs)
                {
                    m_MRUItems.RemoveAt(m_MRUItems.Count - 1);
                }

                // Newest first: with A, B, C held, adding B gives B, A, C.
                m_MRUItems.Insert(0, new MRUItem(filePath));
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to add MRU. " + ex.Message);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the MRU items as a list.
        /// </summary>
        public List<MRUItem> MRUIsAsList
        {
            get 
            {
                // This hands out the live list, so changes made by callers affect the manager
                // directly.
                return m_MRUItems;
            }
        }

        /// <summary>
        /// Gets the MRU list items as a string collection.
        /// </summary>
        public StringCollection MRUIsAsStringCollection
        {
            get
            {
                // A new collection is built on each read, so editing it leaves the manager
                // unchanged.
                return GetMRUIsAsStringCollection();
            }
        }
        #endregion
    }
}
