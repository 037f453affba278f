/*
 * Models the device status response tagged 200000 as a root struct of scalar fields plus nested
 * FNStatus and OFDStatus structs, each member mapped to its tag by XmlExraData. Date-time values
 * are held as DateTime properties hidden from XmlSerializer. They reach the tag mapping only
 * through string twins that format to whole seconds and parse back with
 * ArmUtils.ParseDateTimeInvariant. The nested classes have no tag of their own on the class; the
 * parent property supplies the Struct tag.
 */
using System;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Response
{
    /// <summary>
    /// Класс для представления ответа на запрос состояния ККТ.
    /// </summary>
    [Serializable]
    [XmlExraData("200000", DataConverter.DataType.Struct)]
    public class ArmGetStatusResponseData : ArmData
    {
        /// <summary>
        /// Tag 1013 maps straight to a plain string with no conversion step.
        /// </summary>
        [XmlExraData("1013", DataConverter.DataType.String)]
        public string KKTFactoryNumber { get; set; }

        /// <summary>
        /// Reference-typed nested struct; it stays null unless something assigns it, so callers
        /// should check before reading its fields.
        /// </summary>
        [XmlExraData("FNStatus", DataConverter.DataType.Struct)]
        public FNStatus FNStatus { get; set; }

        [XmlExraData("KKTFWVersion", DataConverter.DataType.String)]
        public string KKTFWVersion { get; set; }    

        [XmlExraData("NetworkInterface", DataConverter.DataType.String)]
        public string NetworkInterface { get; set; }

        /// <summary>
        /// Like FNStatus, this is null until assigned.
        /// </summary>
        [XmlExraData("OFDStatus", DataConverter.DataType.Struct)]
        public OFDStatus OFDStatus { get; set; }

        /// <summary>
        /// ширина печати. Количество символов в строке чека.
        /// </summary>
        [XmlExraData("PaperWidth", DataConverter.DataType.Uint)]
        public int PaperWidth { get; set; }

        /// <summary>
        /// These three carry no XmlExraData tag and are hidden from XmlSerializer, unlike every
        /// other member of this class.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int LastCommand { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public int LastCommandStatus { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public long LastCommandExecTime { get; set; }
    }

    /// <summary>
    /// State nested under the root FNStatus tag; numeric tags such as 1050 to 1053 are declared
    /// Uint but stored in signed int properties.
    /// </summary>
    public class FNStatus
    {
        /// <summary>
        /// Заводской (серийный) номер ФН.
        /// </summary>
        [XmlExraData("1041", DataConverter.DataType.String)]
        public string FNFactoryNumber { get; set; }

        [XmlExraData("1050", DataConverter.DataType.Uint)]
        public int FNExhausted { get; set; }

        [XmlExraData("1051", DataConverter.DataType.Uint)]
        public int FNNeedReplacement { get; set; }

        [XmlExraData("1052", DataConverter.DataType.Uint)]
        public int FNOwerflow { get; set; }

        [XmlExraData("1053", DataConverter.DataType.Uint)]
        public int OFDWaitngTimeElapsed { get; set; }

        [XmlExraData("CurrentDocData", DataConverter.DataType.Uint)]
        public int CurrentDocData { get; set; }

        [XmlExraData("CurrentDocType", DataConverter.DataType.Uint)]
        public int CurrentDocType { get; set; }

        /// <summary>
        /// Дата и время окончания срока действия ФН
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public DateTime ExpirationDate { get; set; }

        /// <summary>
        /// String twin of ExpirationDate; an unset value still formats here as DateTime.MinValue
        /// rather than returning null.
        /// </summary>
        [XmlExraData("ExpirationDate", DataConverter.DataType.DateTime)]
        public string ExpirationDateString
        {
            get { return ExpirationDate.ToString("yyyy-MM-dd HH:mm:ss"); }
            // This setter adds no validation; how ParseDateTimeInvariant treats a bad string
            // decides the outcome.
            set { ExpirationDate = ArmUtils.ParseDateTimeInvariant(value); }
        }

        [XmlExraData("FWVersion", DataConverter.DataType.String)]
        public string FWVersion { get; set; }

        [XmlExraData("LifePhase", DataConverter.DataType.Uint)]
        public int LifePhase { get; set; }

        [XmlExraData("ShiftState", DataConverter.DataType.Uint)]
        public int ShiftState { get; set; }

        /// <summary>
        /// Последнее значение даты-времени документа, записанного в ФН.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public DateTime LastDocDateTime { get; set; }

        /// <summary>
        /// Same whole-second twin pattern for LastDocDateTime, under a lowerCamel tag name.
        /// </summary>
        [XmlExraData("lastDocDateTime", DataConverter.DataType.DateTime)]
        public string LastDocDateTimeString
        {
            get { return LastDocDateTime.ToString("yyyy-MM-dd HH:mm:ss"); }
            set { LastDocDateTime = ArmUtils.ParseDateTimeInvariant(value); }
        }

        /// <summary>
        /// Номер последнего из записанных фискальных документов
        /// </summary>
        [XmlExraData("lastDocNumber", DataConverter.DataType.Uint)]
        public int LastDocNumber { get; set; }
    }

    /// <summary>
    /// Send-queue state nested under the root OFDStatus tag.
    /// </summary>
    public class OFDStatus
    {
        /// <summary>
        /// Количество фискальных документов, ожидающих отправки оператору.
        /// </summary>
        [XmlExraData("1097", DataConverter.DataType.Uint)]
        public int QueueLength { get; set; }

        /// <summary>
        /// Дата и время формирования первого в очереди на передачу фискального документа.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public DateTime FirstQueueDocDateTime { get; set; }

        /// <summary>
        /// Twin of FirstQueueDocDateTime; formatting drops sub-second precision, so a read-back
        /// value can differ from the original by under a second.
        /// </summary>
        [XmlExraData("1098", DataConverter.DataType.DateTime)]
        public string FirstQueueDocDateTimeString
        {
            get { return FirstQueueDocDateTime.ToString("yyyy-MM-dd HH:mm:ss"); }
            set { FirstQueueDocDateTime = ArmUtils.ParseDateTimeInvariant(value); }
        }

        /// <summary>
        /// Номер первого в очереди на передачу фискального документа.
        /// </summary>
        [XmlExraData("1116", DataConverter.DataType.Uint)]
        public string FirstQueueDocNumber { get; set; }
    }
}
