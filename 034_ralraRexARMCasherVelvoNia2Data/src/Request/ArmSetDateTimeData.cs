/*
 * Holds the set-time command, tagged 200001 as a struct, whose DateTime is passed to the tag
 * mapping only as text.
 */
using System;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Request
{
    /// <summary>
    /// Класс для представления команды установки времени
    /// </summary>
    [Serializable]
    [XmlExraData("200001", DataConverter.DataType.Struct)]
    public class ArmSetDateTimeData : ArmData
    {
        /// <summary>
        /// Дата и время.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public DateTime DateTime { get; set; }

        /// <summary>
        /// Only this string twin carries an XmlExraData tag; the DateTime itself is hidden from
        /// XmlSerializer.
        /// </summary>
        [XmlExraData("DateTime", DataConverter.DataType.DateTime)]
        public string DateTimeString
        {
            // Formats to whole seconds, so sub-second parts are lost on a round trip.
            get { return DateTime.ToString("yyyy-MM-dd HH:mm:ss"); }
            set { DateTime = ArmUtils.ParseDateTimeInvariant(value); }
        }
    }
}
