/*
 * Client-side callback contract for remote control, combining the update host client roles with
 * server and client-list change notifications.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
    public interface IRemoteControlHostClient: IUpdateHostClient2, IHostClient
    {
        void ServerNotify(EventArgs e);
        void ClientsChanged(EventArgs e);
    }

}
