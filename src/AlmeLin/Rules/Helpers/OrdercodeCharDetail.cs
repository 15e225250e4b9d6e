namespace AlmeLin.Rules.Helpers
{
    /// <summary>
    /// Describes ordercode positions and character with some description.
    /// </summary>
    public class OrdercodeCharDetail
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OrdercodeCharDetail"/> class.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="character">The character.</param>
        /// <param name="description">The description.</param>
        public OrdercodeCharDetail(string index, string character, string description)
        {
            // Index and Character are strings, so one entry can describe several positions or
            // characters.
            Index = index;
            Character = character;
            Description = description;
        }

        /// <summary>
        /// Gets the index.
        /// </summary>
        /// <value>
        /// The index.
        /// </value>
        public string Index { get; private set; }

        /// <summary>
        /// Gets the character.
        /// </summary>
        /// <value>
        /// The character.
        /// </value>
        public string Character { get; private set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }
    }
}
