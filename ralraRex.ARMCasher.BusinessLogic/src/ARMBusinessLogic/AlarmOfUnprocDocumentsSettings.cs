using System.Xml.Serialization;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Общая настройка ALARM_OF_UNPROC_DOCUMENTS: через сколько дней необработанный документ
    /// считается просроченным (AlarmPeriod) и через сколько дней после этого касса блокируется
    /// (BanPeriod).
    /// </summary>
    [XmlType("Value")]
    public class AlarmOfUnprocDocumentsSettings
    {
        public AlarmOfUnprocDocumentsSettings()
        {
            AlarmPeriod = 3;
            BanPeriod = 10;
        }

        public int AlarmPeriod { get; set; }

        public int BanPeriod { get; set; }
    }
}
