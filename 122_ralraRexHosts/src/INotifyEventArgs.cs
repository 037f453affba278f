/*
 * Declares read-only access to a notification's message text and its date.
 */
using System;
using System.Data.Common;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using ralraRex.CommonEx;
using WrClientLib;

namespace ralraRex.Hosts
{
    public interface INotifyEventArgs
    {
        string Message { get; }
        DateTime Date { get; }
    }
}
