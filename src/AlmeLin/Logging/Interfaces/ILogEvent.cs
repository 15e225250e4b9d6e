/*
 * Describes one logged entry: its severity, a settable timestamp plus a separate timestamp object,
 * text, an exception, a bitmap and a settable source.
 */
using System;
using System.Drawing;
using AlmeLin.Logging.LogEvents;
using AlmeLin.Logging.Helpers;

namespace AlmeLin.Logging.Interfaces
{
    public interface ILogEvent
    {
        LogEventType Type { get; }
        DateTime Timestamp { get; set; }
        LogEventTimestamp LogEventTimestamp { get; }
        string Description { get; }
        Exception Exception { get; }
        Bitmap Image { get; }
        string Source { get; set; }
    }
}
