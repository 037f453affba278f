/*
 * Groups the connection and routing settings for one message-queue endpoint as strings. Each is
 * tagged with an XmlProperty name equal to its own property name.
 */
using ralraRex.Replication.Domain.MetaData;

namespace ralraRex.Replication.Domain.Configuration
{
    public class RabbitConfigurationItem
    {
        [XmlProperty(@"Host")]
        public string Host { get; set; }

        /// <summary>
        /// Port is held as text rather than a number, so a caller that needs a numeric port must
        /// parse it, and a non-numeric value is not caught here.
        /// </summary>
        [XmlProperty(@"Port")]
        public string Port { get; set; }

        [XmlProperty(@"VirtualHost")]
        public string VirtualHost { get; set; }

        [XmlProperty(@"User")]
        public string User { get; set; }

        [XmlProperty(@"Password")]
        public string Password { get; set; }

        [XmlProperty(@"ExchangeName")]
        public string ExchangeName { get; set; }

        [XmlProperty(@"QueueName")]
        public string QueueName { get; set; }

        [XmlProperty(@"Source")]
        public string Source { get; set; }
    }
}
