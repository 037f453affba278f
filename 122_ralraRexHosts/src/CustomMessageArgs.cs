/*
 * Holds a text message and its severity type as serializable event data; both are set by a
 * constructor and afterwards only read through the properties.
 */
namespace ralraRex.Hosts
{
    using System;

    [Serializable]
    public class CustomMessageArgs : EventArgs
    {
        private string message = string.Empty;
        private CustomMessageType messageType = CustomMessageType.Info;

        /// <summary>
        /// Chains to the two-argument constructor with Info as the type.
        /// </summary>
        public CustomMessageArgs(string message) : this(message, CustomMessageType.Info)
        {
            this.message = message;
        }

        public CustomMessageArgs(string message, CustomMessageType messageType)
        {
            this.message = message;
            this.messageType = messageType;
        }

        public string Message
        {
            get { return message; }
        }

        public CustomMessageType MessageType
        {
            get { return messageType; }
        }
    }
}
