namespace TigerLoaderCoreUtils
{
    /// <summary>
    /// Provides exit codes.
    /// </summary>
    public static class ExitCodes
    {
        /// <summary>
        /// The success exit code.
        /// </summary>
        public const int SUCCESS = 0;

        /// <summary>
        /// The failed exit code.
        /// </summary>
        public const int FAILED = 1;

        /// <summary>
        /// The fatal error exit code.
        /// </summary>
        public const int FATAL_ERROR = 2;       
    }
}
