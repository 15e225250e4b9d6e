/*
 * Turns a list of command strings into a data-bindable list of Command objects at construction,
 * one per string and in input order.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;

namespace TigerLoaderCoreUtils
{
	public class CommandManager
	{
		#region Member variables

		/// <summary>
		/// BindingList raises list-change notifications, so controls bound to Commands refresh when
		/// items are added or removed.
		/// </summary>
		private BindingList<Command> m_commands = new BindingList<Command>();

		#endregion

		#region Public properties

		public BindingList<Command> Commands
		{
			get
			{
				return m_commands;
			}
		}
		#endregion

		#region Constructor

		public CommandManager(List<string> commands)
		{
			ParseCommands(commands);
		}

		#endregion

		/// <summary>
		/// Any exception, including the NullReferenceException from a null list, is rethrown as a
		/// plain Exception carrying only the inner message text.
		/// </summary>
		private void ParseCommands(List<String> commands)
        {
            try
            {
                foreach (string command in commands)
                {
                    m_commands.Add(new Command(command));
                }
            }
            catch (Exception ex)
            {
                //wrapping exception.
                throw new Exception("Failed to parse commands. " + ex.Message);
            }
        }



	}
}
