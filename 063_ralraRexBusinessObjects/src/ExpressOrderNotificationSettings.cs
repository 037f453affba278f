/*
 * Two integer settings serialized under the XML type name "Value", with PollTimerMinutes
 * defaulting to 1 and NotificationLifetime to 10.
 */
using System.Xml.Serialization;

namespace ralraRex.BusinessObjects
{
    [XmlType("Value")]
    public class ExpressOrderNotificationSettings
    {
        /// <summary>
        /// Конструктор настроек по умолчанию
        /// </summary>
        public ExpressOrderNotificationSettings()
        {
            PollTimerMinutes = 1;
            NotificationLifetime = 10;
        }

        public int PollTimerMinutes { get; set; }
        public int NotificationLifetime { get; set; }
    }
}
