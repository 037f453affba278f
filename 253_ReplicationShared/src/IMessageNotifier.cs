/*
 * Exposes one event through which an implementer passes messages to subscribers.
 */
using System;

namespace ReplicationShared
{
    public interface IMessageNotifier
    {
        event EventHandler<MessageEventArgs> NotifyMessage;
    }
}
