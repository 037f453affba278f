namespace ralraRex.ARMCasher.VelvoNia._2.Data.Response
{
    using System;
    using ralraRex.ARMCasher.EvleRia.Data.DataConverter;
    using global::ralraRex.KKMWrapper;
    using System.Xml.Serialization;

    /// <summary>
    /// Settlement report answer under struct tag 21; MOCounters nests the cash movement counters as
    /// a separate struct.
    /// </summary>
    [XmlExraData("21", DataType.Struct)]
    [Serializable]
    public class ArmSettlementReportResponseData : ArmData
    {
        /// <summary>
        /// Адрес расчетов
        /// </summary>
        [XmlExraData("1009", DataType.String)]
        public string Address { get; set; }

        /// <summary>
        /// Дата, время формирования документа
        /// </summary>
        [XmlIgnore]
        public DateTime DateTime { get; set; }

        /// <summary>
        /// Same fixed date pattern as the other answers; the DateTime property itself is never
        /// written to XML.
        /// </summary>
        [XmlExraData("1012", DataType.DateTime)]
        public string DateTimeString
        {
            get { return DateTime.ToString("yyyy-MM-dd HH:mm:ss"); }
            set { DateTime = ArmUtils.ParseDateTimeInvariant(value); }
        }

        /// <summary>
        /// Имя неопределенного реквизита: Свойство платежа: 1202
        /// </summary>
        [XmlExraData("1013", DataType.String)]
        public string UnDefined { get; set; }

        /// <summary>
        /// ИНН
        /// </summary>
        [XmlExraData("1018", DataType.String)]
        public string INN { get; set; }

        /// <summary>
        /// Имя кассира
        /// </summary>
        [XmlExraData("1021", DataType.String)]
        public string UserLoginName { get; set; }

        /// <summary>
        /// Регистрационный номер ККТ
        /// </summary>
        [XmlExraData("1037", DataType.String)]
        public string KKTRegNumber { get; set; }

        /// <summary>
        /// Номер очередного фискального документа (записи) в ФН
        /// </summary>
        [XmlExraData("1040", DataType.Uint)]
        public long FiscalDocNumber { get; set; }

        /// <summary>
        /// Фискальный признак документа
        /// </summary>
        [XmlExraData("1041", DataType.Uint)]
        public long FiscalSign { get; set; }

        /// <summary>
        /// Имя наименование пользования
        /// </summary>
        [XmlExraData("1048", DataType.String)]
        public string UserName { get; set; }

        /// <summary>
        /// Фискальный признак платежа
        /// </summary>
        [XmlExraData("1077", DataType.Uint)]
        public long FPD { get; set; }

        /// <summary>
        /// Количество документов в очереди ФД на ОФД
        /// </summary>
        [XmlExraData("1097", DataType.Uint)]
        public int OFDQueueLegth { get; set; }

        /// <summary>
        /// Дата и время формирования первого документа в очереди ФД на ОФД
        /// </summary>
        [XmlIgnore]
        public DateTime OFDFirstQueueDocDateTime { get; set; }

        /// <summary>
        /// An OFD queue date is sent even when the queue is empty; in that case the parsed value is
        /// whatever the service sends.
        /// </summary>
        [XmlExraData("1098", DataType.DateTime)]
        public string OFDFirstQueueDocDateTimeString
        {
            get { return OFDFirstQueueDocDateTime.ToString("yyyy-MM-dd HH:mm:ss"); }
            set { OFDFirstQueueDocDateTime = ArmUtils.ParseDateTimeInvariant(value); }
        }

        /// <summary>
        /// Минимальный номер документа в очереди ФД на ОФД
        /// </summary>
        [XmlExraData("1116", DataType.Uint)]
        public int OFDFirstQueueDocNumber { get; set; }

        /// <summary>
        /// Адрес расчетов
        /// </summary>
        [XmlExraData("1187", DataType.String)]
        public string PlaceOfCalculation { get; set; }

        /// <summary>
        /// Объекты описывающий показатели денежных операций
        /// </summary>
        [XmlExraData("MOCounters", DataType.Struct)]
        public MoneyOperationCounters MoneyOperationCounters { get; set; }
    }
}
