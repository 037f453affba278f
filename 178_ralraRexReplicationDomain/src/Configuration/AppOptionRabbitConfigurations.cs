/*
 * Groups the Rabbit configurations for sending to all, sending to a target and receiving, plus a
 * bool flag, each tagged with an XmlProperty name.
 */
using ralraRex.Rabbit.Configurations;
using ralraRex.Rabbit.Interfaces;
using ralraRex.Replication.Domain.MetaData;

namespace ralraRex.Replication.Domain.Configuration
{
    public class AppOptionRabbitConfigurations
    {
        #region public

        [XmlProperty("SendGarronexMarketing")]
        public bool IsSendGarronexMarketing { get; set; }

        [XmlProperty("SenderAll")]
        public IRabbitConfiguration SenderAll { get; set; }

        [XmlProperty("SenderTarget")]
        public IRabbitConfiguration SenderTarget { get; set; }

        [XmlProperty("Receiver")]
        public IRabbitConfiguration Receiver { get; set; }

        #endregion

        /// <summary>
        /// Each configuration starts bound to its own app-config name, and the flag starts false.
        /// </summary>
        public AppOptionRabbitConfigurations()
        {
            SenderAll = new AppConfigRabbitConfiguration("Rabbit.Replication.All");
            SenderTarget = new AppConfigRabbitConfiguration("Rabbit.Replication.Target");
            Receiver = new AppConfigRabbitConfiguration("Rabbit.Replication");



            IsSendGarronexMarketing = false;
        }

        /// <summary>
        /// Loads in a fixed order; if one Load throws, those after it are not loaded.
        /// </summary>
        public void Load()
        {
            SenderAll.Load();
            SenderTarget.Load();
            Receiver.Load();
        }
    }
}
