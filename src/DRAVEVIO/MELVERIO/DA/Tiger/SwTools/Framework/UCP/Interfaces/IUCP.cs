/*
 * Defines a UCP endpoint that can be started and stopped and reports whether it is running. A
 * client adds message sending and events for sent messages, received messages and log output,
 * while a server adds only the received-message event.
 */
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.UCP.EventArguments;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.UCP.Objects;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.UCP.Interfaces
{
    public interface IUCP
    {
        void Start();
        void Stop();
        bool Running { get; }
    }

    public interface IUCPClient : IUCP
    {
        event MessageSentEventHandler MessageSentEvent;
        event MessageReceivedEventHandler MessageReceivedEvent;
        event LogEventHandler LogEvent;
        void SendMessage(Message message);
    }

    public interface IUCPServer : IUCP
    {
        event MessageReceivedEventHandler MessageReceivedEvent;
    }
}
