/*
 * Event data for a logging notification that carries no values beyond the base EventArgs.
 */
using System;

namespace AlmeLin.Logging.Helpers
{
    public class LoggedEventArgs : EventArgs
    {
        public LoggedEventArgs() :
            base()
        {
        }

    }
}
