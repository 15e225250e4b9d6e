using System;

namespace TigerLoaderCore.EventCore
{
    /// <summary>
    /// One reported event: when it happened, its severity and its text.
    /// </summary>
    internal class LoaderEvent
    {
        /// <summary>
        /// Creates an event stamped with the current time.
        /// </summary>
        /// <param name="message"> Event message. </param>
        /// <param name="type"> Event severity. </param>
        public LoaderEvent(string message, EventType type)
        {
            Timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            Message = message;
            Type = type;
        }

        /// <summary>
        /// Local time of the event, yyyy-MM-dd HH:mm:ss.fff.
        /// </summary>
        public string Timestamp { get; private set; }
        /// <summary>
        /// Event severity.
        /// </summary>
        public EventType Type { get; private set; }
        /// <summary>
        /// Event message.
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// The event as one line: time, severity and message.
        /// </summary>
        /// <returns> Returns the event line. </returns>
        public override string ToString()
        {
            return Timestamp + " " + Type + ": " + Message;
        }
    }
}
