namespace AlmeLin.Variants.Objects
{
    /// <summary>
    /// Represents the configuration type.
    /// </summary>
    public enum ConfigurationType
    {
        /// <summary>
        /// Separates software configurations from language-package configurations.
        /// </summary>
        Sw,
        Language    
    }
}
