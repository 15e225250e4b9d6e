namespace AlmeLin.Rules.Helpers
{
    /// <summary>
    /// One order-code character with its position; both are fixed after construction.
    /// </summary>
    internal class IndexCharacterWrapper
    {
        public IndexCharacterWrapper(int index, char character)
        {
            Index = index;
            Character = character;
        }

        /// <summary>
        /// Gets the index.
        /// </summary>
        /// <value>
        /// The index.
        /// </value>
        public int Index { get; private set; }

        /// <summary>
        /// Gets the character.
        /// </summary>
        /// <value>
        /// The character.
        /// </value>
        public char Character { get; private set; }
    }
}
