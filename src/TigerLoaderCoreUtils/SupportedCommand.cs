namespace TigerLoaderCoreUtils
{
	/// <summary>
	/// Holds one command name so it can be shown in a bound list; the name may be null since the
	/// constructor does not check it.
	/// </summary>
	public class SupportedCommand
	{
		#region Member Variables

		private string m_name = string.Empty;

		#endregion

		#region Constructor

		public SupportedCommand(string name)
		{
			m_name = name;
		}

		#endregion

		public string SupportedCommandName
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }

        }

        /// <summary>
        /// Lets a binding use the object itself as a value member.
        /// </summary>
        public SupportedCommand Self
        {
            //We need this to support data binding to properties of an List<...> object
            get
            {
                return this;
            }
        }

    }
}
