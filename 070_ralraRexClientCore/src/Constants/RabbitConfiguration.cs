/*
 * Holds RabbitMQ settings as plain properties, each tagged with an XmlProperty name.
 * RabbitConfigurationItem carries one connection's host, port, virtual host, credentials,
 * exchange, queue and source, and RabbitConfiguration groups three such items with boolean flags.
 * The constructor gives every item an empty instance.
 */
using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core.Constants
{
    /// <summary>
    /// Thông tin kết nối RabbitMQ
    /// </summary>
    public class RabbitConfigurationItem
    {
        [XmlProperty("Host")]
        public string Host { get; set; }

        /// <summary>
        /// Port is held as a string, not a number.
        /// </summary>
        [XmlProperty("Port")]
        public string Port { get; set; }

        [XmlProperty("VirtualHost")]
        public string VirtualHost { get; set; }

        [XmlProperty("User")]
        public string User { get; set; }

        [XmlProperty("Password")]
        public string Password { get; set; }

        [XmlProperty("ExchangeName")]
        public string ExchangeName { get; set; }

        [XmlProperty("QueueName")]
        public string QueueName { get; set; }

        [XmlProperty("Source")]
        public string Source { get; set; }
    }

    /// <summary>
    /// Groups two sender connections (SenderAll, SenderTarget) and one Receiver connection with
    /// switches for Garronex marketing.
    /// </summary>
    public class RabbitConfiguration
    {
        [XmlProperty("IsUseRabbitConfigFromDb")]
        public bool IsUseRabbitConfigFromDb { get; set; }

        [XmlProperty("SendGarronexMarketing")]
        public bool IsSendGarronexMarketing { get; set; }

        [XmlProperty("PurgeGarronexMarketing", false)]
        public bool IsPurgeGarronexMarketing { get; set; }

        [XmlProperty("SenderAll")]
        public RabbitConfigurationItem SenderAll { get; set; }

        [XmlProperty("SenderTarget")]
        public RabbitConfigurationItem SenderTarget { get; set; }

        [XmlProperty("Receiver")]
        public RabbitConfigurationItem Receiver { get; set; }

        public RabbitConfiguration()
        {
            IsUseRabbitConfigFromDb = false;
            // Each item starts as an empty object rather than null, so code such as Receiver.Host
            // reads null instead of throwing.
            SenderAll = new RabbitConfigurationItem();
            SenderTarget = new RabbitConfigurationItem();
            Receiver = new RabbitConfigurationItem();
            IsSendGarronexMarketing = false;
            // Unlike the other two flags, purge starts as true.
            IsPurgeGarronexMarketing = true;
        }
    }
}
