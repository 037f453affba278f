using System;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Response
{
    /// <summary>
    /// Класс для представления ответа на запрос текущего времени на ККТ.
    /// </summary>
    [Serializable]
    [XmlExraData("200001", DataConverter.DataType.Struct)]
    public class ArmGetDateTimeResponseData : ArmData
    {
        /// <summary>
        /// Текущие дата и время ККТ.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public DateTime DateTime { get; set; }

        /// <summary>
        /// The reply is tagged 200001 like the set-time request; the clock value is carried as
        /// yyyy-MM-dd HH:mm:ss text and parsed invariantly.
        /// </summary>
        [XmlExraData("DateTime", DataConverter.DataType.DateTime)]
        public string DateTimeString
        {
            get { return DateTime.ToString("yyyy-MM-dd HH:mm:ss"); }
            set { DateTime = ArmUtils.ParseDateTimeInvariant(value); }
        }
    }
}
