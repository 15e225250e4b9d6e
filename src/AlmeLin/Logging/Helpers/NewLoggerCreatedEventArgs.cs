/*
 * Event data announcing a newly created logger. The logger is set once in the constructor and
 * exposed through a property that is read-only from outside.
 */
using System;
using AlmeLin.Logging.Interfaces;

namespace AlmeLin.Logging.Helpers
{
    public class NewLoggerCreatedEventArgs : EventArgs
    {
        public NewLoggerCreatedEventArgs(ILogger logger) :
            base()
        {
            this.Logger = logger;
        }

        public ILogger Logger
        {
            get; private set;
        }
    }
}
