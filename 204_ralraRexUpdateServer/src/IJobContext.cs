/*
 * The services a running job reaches through one context: server environment, connected clients,
 * manager status, notifications, a cancellation check, and factories for remote listeners and send
 * payloads.
 */
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
    public interface IJobContext
    {
        IUpdateServerEnvironment Environment { get; }
        IHostClientCollection ClientCollection { get; }
        JobManagerStatus Status { get; }
        NotificationService NotificationService { get; }
        void ThrowIfCancelling();
        MessageListener CreateRemoteClientMessageListener();
        SendData CreateSendData(SendDataHeader[] headers, System.IO.Stream stream);
    }
}
