using System;
using System.Xml.Serialization;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Response
{
    /// <summary>
    /// Answer to shift closing; it reuses struct tag 5 like the X report, so the two classes can
    /// only be told apart by the request that produced them.
    /// </summary>
    [XmlExraData("5", DataType.Struct)]
    [Serializable]
    public class ArmShiftCloseResponseData : ArmData
    {
        /// <summary>
        /// Адрес
        /// </summary>
        [XmlExraData("1009", DataType.String)]
        public string Address { get; set; }

        [XmlIgnore]
        public DateTime DateTime { get; set; }
        [XmlExraData("1012", DataType.DateTime)]
        public string DateTimeString
        {
            get
            {
                return DateTime.ToString("yyyy-MM-dd HH:mm:ss");
            }

            set
            {
                DateTime = ArmUtils.ParseDateTimeInvariant(value);
            }
        }

        /// <summary>
        /// ИНН пользователя
        /// </summary>
        [XmlExraData("1018", DataType.String)]
        public string UserLoginInn { get; set; }

        /// <summary>
        /// ФИО пользователя
        /// </summary>
        [XmlExraData("1021", DataType.String)]
        public string UserLoginName { get; set; }

        /// <summary>
        /// Регистрационный номер ККМ
        /// </summary>
        [XmlExraData("1037", DataType.String)]
        public string KKTRegNumber { get; set; }

        /// <summary>
        /// Номер смены
        /// </summary>
        [XmlExraData("1038", DataType.Uint)]
        public int ShiftNumber { get; set; }

        /// <summary>
        /// Номер фискального документа
        /// </summary>
        [XmlExraData("1040", DataType.Uint)]
        public int FiscalDocNumber { get; set; }

        /// <summary>
        /// Фискальный признак документа
        /// </summary>
        [XmlExraData("1041", DataType.String)]
        public string FiscalSign { get; set; }

        /// <summary>
        /// ФИО кассира
        /// </summary>
        [XmlExraData("1048", DataType.String)]
        public string UserName { get; set; }

        /// <summary>
        /// Flags 1050 to 1053 are 0 or 1 as documented for the neighbouring properties.
        /// </summary>
        [XmlExraData("1050", DataType.Uint)]
        public int FNExhausted { get; set; }

        /// <summary>
        /// 0- ресурс ФН не исчерпан, 
        ///1- исчерпание ресурса ФН более 30 дней,
        /// </summary>
        [XmlExraData("1051", DataType.Uint)]
        public int FNNeedChange { get; set; }

        /// <summary>
        /// 0 - переполнение памяти ФН не более, чем на 30 дней, 
        /// 1 - переполнение памяти ФН
        /// </summary>
        [XmlExraData("1052", DataType.Uint)]
        public int FNOwerflow { get; set; }

        /// <summary>
        /// 0 - нет проблем с ОФД
        /// 1 - есть проблемы с ОФД
        /// </summary>
        [XmlExraData("1053", DataType.Uint)]
        public int OFDLongWait { get; set; }

        /// <summary>
        /// Фискальный признак смены (администратора)
        /// </summary>
        [XmlExraData("1077", DataType.Uint)]
        public long FPD { get; set; }

        /// <summary>
        /// Количество документов для передачи в ОФД 
        /// </summary>
        [XmlExraData("1097", DataType.Amount)]
        public int OFDQueueLegth { get; set; }

        /// <summary>
        /// Kept alongside the string form; only the string is serialized.
        /// </summary>
        [XmlIgnore]
        public DateTime OFDfirstQueueDocDateTime { get; set; }
        /// <summary>
        /// Дата и время формирования первого из фискальных документов, не 
        /// переданных в ОФД 
        /// </summary>
        [XmlExraData("1098", DataType.DateTime)]
        public string OFDfirstQueueDocDateTimeString
        {
            get
            {
                return OFDfirstQueueDocDateTime.ToString("yyyy-MM-dd HH:mm:ss");
            }

            set
            {
                OFDfirstQueueDocDateTime = ArmUtils.ParseDateTimeInvariant(value);
            }
        }

        /// <summary>
        /// Счетчик фискальных документов
        /// </summary>
        [XmlExraData("1111", DataType.Uint)]
        public int FiscalDocCount { get; set; }

        /// <summary>
        /// Счетчик чеков за смену
        /// </summary>
        [XmlExraData("1118", DataType.Uint)]
        public int ReceiptsCount { get; set; }

        /// <summary>
        /// Место расчетов
        /// </summary>
        [XmlExraData("1187", DataType.String)]
        public string PlaceOfCalculation { get; set; }

        /// <summary>
        /// ИНН кассира
        /// </summary>
        [XmlExraData("1203", DataType.Uint)]
        public string UserInn { get; set; }

        /// <summary>
        /// Итоги смены
        /// </summary>
        [XmlExraData("1194", DataType.Struct)]
        public ShiftTotalCounters ShiftTotalCounters { get; set; }

        /// <summary>
        /// Счетчики денежных операций
        /// </summary>
        [XmlExraData("MOCounters", DataType.Struct)]
        public MoneyOperationCounters MoneyOperationCounters { get; set; }
    }
}
