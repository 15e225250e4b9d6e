using System;

namespace TigerLoaderCore.EventCore
{
    /// <summary>
    /// One reported event: when it happened, its severity and its text.
    /// </summary>
    internal class LoaderEvent
    {
        public LoaderEvent(string message, EventType type)
        {
            Timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            Message = message;
            Type = type;
        }

        public string Timestamp { get; private set; }
        public EventType Type { get; private set; }
        public string Message { get; private set; }

        public override string ToString()
        {
            return Timestamp + " " + Type + ": " + Message;
        }
    }
}
