using System;
using System.Xml.Serialization;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.EvleRia.Data.Request
{
    /// <summary>
    /// Входной экстра параметр для операции установки даты и времени
    /// </summary>
    [Serializable]
    [XmlExraData("200001", DataType.Struct)]
    public class ArmSetDateTimeData : ArmData
    {
        /// <summary>
        /// Дата и время устанавливаемой смены
        /// </summary>
        [XmlIgnore]
        public DateTime DateTime { get; set; }

        /// <summary>
        /// Дата и время устанавливаемой смены
        /// </summary>
        [XmlExraData("DateTime", DataType.DateTime)]
        public string DateTimeString
        {
            // The clock value sent to the device uses the same fixed yyyy-MM-dd HH:mm:ss text as
            // the response dates, for example 2019-03-05 23:59:59. Sub-second precision is dropped
            // before sending.
            get
            {
                return DateTime.ToString("yyyy-MM-dd HH:mm:ss");
            }
            // The value goes through ArmUtils.ParseDateTimeInvariant, so the same text parses
            // identically on any culture.
            set
            {
                DateTime = ArmUtils.ParseDateTimeInvariant(value);
            }
        }
    }
}
