/*
 * Bundles three endpoint settings, for sending to all, sending to a target and receiving, together
 * with three flags, all tagged for XmlProperty-based reading.
 */
using ralraRex.Replication.Domain.MetaData;

namespace ralraRex.Replication.Domain.Configuration
{
    /// <summary>
    /// Message-queue settings read through XmlProperty names; note SendGarronexMarketing and
    /// PurgeGarronexMarketing map to properties with an Is prefix.
    /// </summary>
    public class SysOptionRabbitConfigurations
    {
        /// <summary>
        /// Starts every flag as false and gives each endpoint a fresh empty item rather than null.
        /// Code that reads SenderAll, SenderTarget or Receiver right after construction therefore
        /// gets an object whose strings are null, not a null reference.
        /// </summary>
        public SysOptionRabbitConfigurations()
        {
            IsUseRabbitConfigFromDb = false;
            SenderAll = new RabbitConfigurationItem();
            SenderTarget = new RabbitConfigurationItem();
            Receiver = new RabbitConfigurationItem();
            IsSendGarronexMarketing = false;
            IsPurgeGarronexMarketing = false;
        }

        [XmlProperty("IsUseRabbitConfigFromDb")]
        public bool IsUseRabbitConfigFromDb { get; set; }

        [XmlProperty("SendGarronexMarketing")]
        public bool IsSendGarronexMarketing { get; set; }

        [XmlProperty("PurgeGarronexMarketing")]
        public bool IsPurgeGarronexMarketing { get; set; }

        /// <summary>
        /// The endpoint properties have public setters, so a reader may replace the constructor's
        /// items, and may also set them to null.
        /// </summary>
        [XmlProperty("SenderAll")]
        public RabbitConfigurationItem SenderAll { get; set; }

        [XmlProperty("SenderTarget")]
        public RabbitConfigurationItem SenderTarget { get; set; }

        [XmlProperty("Receiver")]
        public RabbitConfigurationItem Receiver { get; set; }
    }
}
