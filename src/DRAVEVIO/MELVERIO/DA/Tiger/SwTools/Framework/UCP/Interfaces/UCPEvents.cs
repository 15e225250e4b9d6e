/*
 * LogEventHandler takes only its arguments and no sender, unlike the handlers for sent and
 * received messages.
 */
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.UCP.EventArguments;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.UCP.Interfaces
{
    public delegate void LogEventHandler(LogEventArgs args);
    public delegate void MessageSentEventHandler(object sender, MessageSentEventArgs args);
    public delegate void MessageReceivedEventHandler(object sender, MessageReceivedEventArgs args);
}
