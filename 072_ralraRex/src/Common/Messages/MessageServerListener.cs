/*
 * Supports .NET Remoting notifications. MessageServerListener is a remote endpoint that adds or
 * removes clients on the shared MessageServer instance. RemoteNotified is the client-side callback
 * that turns each incoming message into its MessageReceived event.
 */
using System;

namespace ralraRex.Common.Messages
{
    [Serializable]
    public class MessageReceivedEventArgs : EventArgs
    {
        public object Args;

        public MessageReceivedEventArgs(object args)
        {
            Args = args;
        }
    }

    public class MessageServerListener : MarshalByRefObject, IMessageServerListener
    {
        public MessageServerListener()
        {

        }

        #region IMessageServerListener Members

        public void AddClient(IRemoteNotified client)
        {
            MessageServer.Instance.AddClient(client);
        }

        public void RemoveClient(IRemoteNotified client)
        {
            MessageServer.Instance.RemoveClient(client);
        }
        #endregion
    }

    public class RemoteNotified : MarshalByRefObject, IRemoteNotified
    {
        public RemoteNotified()
        {

        }

        /// <summary>
        /// OneWay makes the remote caller send without waiting for this method and without seeing
        /// its exceptions.
        /// </summary>
        [System.Runtime.Remoting.Messaging.OneWay]
        void IRemoteNotified.SendMessage(object sender, MessageReceivedEventArgs e)
        {
            OnMessageReceived(e);
        }

        #region MessageReceived event

        public event MessageReceivedEventHandler MessageReceived;

        protected void OnMessageReceived(MessageReceivedEventArgs e)
        {
            // The event is null while nobody subscribes, so it is checked before it is raised.
            if (MessageReceived != null)
            {
                MessageReceived(this, e);
            }
        }
        #endregion
    }
}
