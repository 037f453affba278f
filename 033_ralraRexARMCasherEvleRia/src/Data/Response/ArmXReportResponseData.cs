using System;
using System.Xml.Serialization;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;
using ralraRex.KKMWrapper;

namespace ralraRex.ARMCasher.EvleRia.Data.Response
{
    /// <summary>
    /// Кассовые итоги смены
    /// </summary>
    public class ShiftTotalCounters
    {
        /// <summary>
        /// Счетчики операций «приход»
        /// </summary>
        [XmlExraData( "1129", DataType.Struct )]
        public OperationCounter IncomeCounters { get; set; }

        /// <summary>
        /// Счетчики операций «возврат прихода»
        /// </summary>
        [XmlExraData( "1130", DataType.Struct )]
        public OperationCounter IncomeReturnCounters { get; set; }

        /// <summary>
        /// Счетчики операций «расход»
        /// </summary>
        [XmlExraData( "1131", DataType.Struct )]
        public OperationCounter OutcomeCounters { get; set; }

        /// <summary>
        /// Счетчики операций «возврат расхода»
        /// </summary>
        [XmlExraData( "1132", DataType.Struct )]
        public OperationCounter OutcomeReturnCounters { get; set; }

        /// <summary>
        /// Общее количество нефискальных документов
        /// </summary>
        [XmlExraData( "1134", DataType.Uint )]
        public int TotalChequesQuantity { get; set; }
    }

    /// <summary>
    /// Счетчики операций 
    /// </summary>
    public class OperationCounter
    {
        /// <summary>
        /// Количество чеков
        /// </summary>
        [XmlExraData( "1135", DataType.Uint )]
        public int ChequesQuantity { get; set; }

        /// <summary>
        /// Сумма выручки наличными 
        /// </summary>
        [XmlIgnore]
        public decimal CumulativeTotalCash { get; set; }

        /// <summary>
        /// Сумма выручки наличными (строковые данные)
        /// </summary>
        [XmlExraData( "1136", DataType.Currency )]
        public string CumulativeTotalCashString
        {
            // Tag 1136 is written from this string; the decimal above is XmlIgnore, so the amount
            // reaches the XML only in the form FormatDecimal(2) gives.
            get { return CumulativeTotalCash.FormatDecimal( 2 ); }
            // Reading the tag overwrites CumulativeTotalCash, so a value assigned before
            // deserialization is replaced. Every currency pair below follows the same pattern.
            set { CumulativeTotalCash = value.ParseDecimalInvariant(); }
        }

        /// <summary>
        /// Сумма выручки электронными 
        /// </summary>
        [XmlIgnore]
        public decimal CumulativeTotalCashless { get; set; }

        /// <summary>
        /// Сумма выручки электронными (строковые данные)
        /// </summary>
        [XmlExraData( "1138", DataType.Currency )]
        public string CumulativeTotalCashlessString
        {
            get { return CumulativeTotalCashless.FormatDecimal( 2 ); }
            set { CumulativeTotalCashless = value.ParseDecimalInvariant(); }
        }

        /// <summary>
        /// Сумма выручки с заполненным полем «Зачетная сумма»
        /// </summary>
        [XmlIgnore]
        public decimal CumulativeTotal { get; set; }

        /// <summary>
        /// Сумма выручки с заполненным полем «Зачетная сумма» (строковые данные)
        /// </summary>
        [XmlExraData( "1201", DataType.Currency )]
        public string CumulativeTotalString
        {
            // A new currency field keeps the pair shape: a decimal marked XmlIgnore for code, and
            // a tagged string property that formats and parses it.
            get { return CumulativeTotal.FormatDecimal( 2 ); }
            set { CumulativeTotal = value.ParseDecimalInvariant(); }
        }

        /// <summary>
        /// Сумма выручки с заполненным полем «Сумма предоплаты (зачет аванса и(или) предыдущих платежей)»
        /// </summary>
        [XmlIgnore]
        public decimal CumulativeTotalPrepay { get; set; }

        /// <summary>
        /// Сумма выручки с заполненным полем «Сумма предоплаты (зачет аванса и(или) предыдущих платежей)» (строковые данные)
        /// </summary>
        [XmlExraData( "1218", DataType.Currency )]
        public string CumulativeTotalPrepayString
        {
            get { return CumulativeTotalPrepay.FormatDecimal( 2 ); }
            set { CumulativeTotalPrepay = value.ParseDecimalInvariant(); }
        }

        /// <summary>
        /// Сумма выручки с заполненным полем «Сумма постоплаты (в кредит)»
        /// </summary>
        [XmlIgnore]
        public decimal CumulativeTotalPostpay { get; set; }

        /// <summary>
        /// Сумма выручки с заполненным полем «Сумма постоплаты (в кредит)» (строковые данные)
        /// </summary>
        [XmlExraData( "1219", DataType.Currency )]
        public string CumulativeTotalPostpayString
        {
            get { return CumulativeTotalPostpay.FormatDecimal( 2 ); }
            set { CumulativeTotalPostpay = value.ParseDecimalInvariant(); }
        }

        /// <summary>
        /// Сумма выручки с заполненным полем «Сумма встречным предоставлением»
        /// </summary>
        [XmlIgnore]
        public decimal MeetingProvision { get; set; }

        /// <summary>
        /// Сумма выручки с заполненным полем «Сумма встречным предоставлением» (строковые данные)
        /// </summary>
        [XmlExraData( "1220", DataType.Currency )]
        public string MeetingProvisionString
        {
            get { return MeetingProvision.FormatDecimal( 2 ); }
            set { MeetingProvision = value.ParseDecimalInvariant(); }
        }
    }

    /// <summary>
    /// ИТОГИ ВНЕСЕНИЙ И ВЫПЛАТ
    /// </summary>
    public class MoneyOperationCounters
    {
        /// <summary>
        /// Выплачено наличными суммой
        /// </summary>
        [XmlIgnore]
        public decimal CashSumm { get; set; }

        /// <summary>
        /// Выплачено наличными суммой (строковые данные)
        /// </summary>
        [XmlExraData( "CashSumm", DataType.Currency )]
        public string CashSummString
        {
            // Tags in this struct are names rather than numbers. The amount still goes through
            // FormatDecimal(2) and ParseDecimalInvariant like the numeric currency tags.
            get { return CashSumm.FormatDecimal( 2 ); }
            // An incoming value replaces CashSumm; whatever was assigned before is lost.
            set { CashSumm = value.ParseDecimalInvariant(); }
        }

        /// <summary>
        /// Внесений всего
        /// </summary>
        [XmlExraData( "MOIncomeCount", DataType.Uint )]
        public string IncomeCount { get; set; }

        /// <summary>
        /// Внесений на сумму
        /// </summary>
        [XmlIgnore]
        public decimal IncomeSum { get; set; }

        /// <summary>
        /// Внесений на сумму (строковые данные)
        /// </summary>
        [XmlExraData( "MOIncomeSum", DataType.Currency )]
        public string IncomeSumString
        {
            // IncomeCount and OutcomeCount above are plain strings with no parsing, so their text
            // passes through unchanged in both directions, unlike the sums.
            get { return IncomeSum.FormatDecimal( 2 ); }
            set { IncomeSum = value.ParseDecimalInvariant(); }
        }

        /// <summary>
        /// Выплат всего
        /// </summary>
        [XmlExraData( "MOOutcomeCount", DataType.Uint )]
        public string OutcomeCount { get; set; }

        /// <summary>
        /// Выплат на сумму
        /// </summary>
        [XmlIgnore]
        public decimal OutcomeSum { get; set; }

        /// <summary>
        /// Выплат на сумму (строковые данные)
        /// </summary>
        [XmlExraData( "MOOutcomeSum", DataType.Currency )]
        public string OutcomeSumString
        {
            get { return OutcomeSum.FormatDecimal( 2 ); }
            set { OutcomeSum = value.ParseDecimalInvariant(); }
        }
    }

    #region ArmXReportResponseData

    /// <summary>
    /// Данные для отчета без гашения  (в случае гашения будут дополнительно данные гашения, титульник и нижний колонтитул)
    /// </summary>
    [Serializable]
    [XmlExraData( "5", DataType.Struct )]
    public class ArmXReportResponseData : ArmData
    {
        /// <summary>
        /// The report is tag 5 and each member is matched by its XmlExraData tag. Tag numbers
        /// repeat at different depths (1136 is both here and in OperationCounter), so a tag is
        /// unique only within its struct.
        /// </summary>
        [XmlExraData( "1009", DataType.String )]
        public string Address { get; set; }

        /// <summary>
        /// Дата/время
        /// </summary>
        [XmlIgnore]
        public DateTime DateTime { get; set; }

        /// <summary>
        /// Дата/время
        /// </summary>
        [XmlExraData( "1012", DataType.DateTime )]
        public string DateTimeString
        {
            // The custom format has a 24-hour clock and no fraction of a second. Milliseconds are
            // dropped on writing, so a write then read yields whole seconds. An unset property is
            // DateTime.MinValue and is still written in this format.
            get { return DateTime.ToString( "yyyy-MM-dd HH:mm:ss" ); }
            // The XML reaches DateTime only through this setter; the DateTime property itself is
            // XmlIgnore.
            set { DateTime = value.ParseDateTimeInvariant(); }
        }

        [XmlExraData( "1013", DataType.String )]
        public string KktFactoryNumber { get; set; }

        /// <summary>
        /// ИНН кассира
        /// </summary>
        [XmlExraData( "1018", DataType.String )]
        public string UserLoginInn { get; set; }

        /// <summary>
        /// Фамилия кассира
        /// </summary>
        [XmlExraData( "1021", DataType.String )]
        public string UserLoginName { get; set; }

        /// <summary>
        /// Регистрационный номер ККТ
        /// </summary>
        [XmlExraData( "1037", DataType.String )]
        public string KKTRegNumber { get; set; }

        /// <summary>
        /// Номер смены
        /// </summary>
        [XmlExraData( "1038", DataType.Uint )]
        public int ShiftNumber { get; set; }

        /// <summary>
        /// Номер фискального документа
        /// </summary>
        [XmlExraData( "1040", DataType.Uint )]
        public int FiscalDocNumber { get; set; }

        /// <summary>
        /// Фискальный признак документа
        /// </summary>
        [XmlExraData( "1041", DataType.String )]
        public string FiscalSign { get; set; }

        /// <summary>
        /// Должность и фамилия кассира
        /// </summary>
        [XmlExraData( "1048", DataType.String )]
        public string UserName { get; set; }

        /// <summary>
        /// Признак исчерпания ресурса ФН
        /// </summary>
        [XmlExraData( "1050", DataType.Uint )]
        public int FNExhausted { get; set; }

        /// <summary>
        /// Признак необходимости срочной замены ФН
        /// </summary>
        [XmlExraData( "1051", DataType.Uint )]
        public int FNNeedChange { get; set; }

        /// <summary>
        /// Признак переполнения памяти ФН
        /// </summary>
        [XmlExraData( "1052", DataType.Uint )]
        public int FNOwerflow { get; set; }

        /// <summary>
        /// Признак превышения времени ожидания ответа ОФД
        /// </summary>
        [XmlExraData( "1053", DataType.Uint )]
        public int OFDLongWait { get; set; }

        /// <summary>
        /// Признак подлинности ФПД
        /// </summary>
        [XmlExraData( "1077", DataType.Uint )]
        public long FPD { get; set; }

        /// <summary>
        /// Кол-во не переданных документов ОФД
        /// </summary>
        [XmlExraData( "1097", DataType.Amount )]
        public int OFDQueueLegth { get; set; }

        /// <summary>
        /// Дата и время первого из неотправленных документов
        /// </summary>
        [XmlIgnore]
        public DateTime OFDfirstQueueDocDateTime { get; set; }

        /// <summary>
        /// Дата и время первого из неотправленных документов
        /// </summary>
        [XmlExraData( "1098", DataType.DateTime )]
        public string OFDfirstQueueDocDateTimeString
        {
            // Same format as tag 1012. On a new object with nothing assigned, the getter returns
            // DateTime.MinValue in this format rather than an empty string.
            get { return OFDfirstQueueDocDateTime.ToString( "yyyy-MM-dd HH:mm:ss" ); }
            set { OFDfirstQueueDocDateTime = value.ParseDateTimeInvariant(); }
        }

        /// <summary>
        /// Количество не подтвержденных платежных документов ФПО за смену
        /// </summary>
        [XmlExraData( "1111", DataType.Uint )]
        public int FiscalDocCount { get; set; }

        /// <summary>
        /// Количество документов за смену
        /// </summary>
        [XmlExraData( "1118", DataType.Uint )]
        public int ReceiptsCount { get; set; }

        /// <summary>
        /// Место расчетов
        /// </summary>
        [XmlExraData( "1187", DataType.String )]
        public string PlaceOfCalculation { get; set; }

        /// <summary>
        /// Кассовые итоги смены
        /// </summary>
        [XmlExraData( "1194", DataType.Struct )]
        public ShiftTotalCounters ShiftTotalCounters { get; set; }

        /// <summary>
        /// Счетчики итогов
        /// </summary>
        [XmlExraData( "1157", DataType.Struct )]
        public ShiftTotalCounters CumulativeCounters { get; set; }

        /// <summary>
        /// Внесений в кассу наличными и выплат из кассы наличными
        /// </summary>
        [XmlExraData( "MOCounters", DataType.Struct )]
        public MoneyOperationCounters MoneyOperationCounters { get; set; }

        /// <summary>
        /// Дата/время установки незафискальных данных в ККТ
        /// </summary>
        [XmlIgnore]
        public DateTime CCSetDateTime { get; set; }

        /// <summary>
        /// Дата/время установки незафискальных данных в ККТ
        /// </summary>
        [XmlElement( "CCSetDateTime" )]
        public string CCSetDateTimeString
        {
            // This member has an XmlElement name instead of an XmlExraData tag, so XmlSerializer
            // writes it under the element name CCSetDateTime.
            get { return CCSetDateTime.ToString( "yyyy-MM-dd HH:mm:ss" ); }
            set { CCSetDateTime = value.ParseDateTimeInvariant(); }
        }

        /// <summary>
        /// ИНН ККТ
        /// </summary>
        [XmlExraData( "1203", DataType.Uint )]
        public string UserInn { get; set; }

        /// <summary>
        /// Количество чеков
        /// </summary>
        [XmlExraData( "1135", DataType.Amount )]
        public int ChequesQuantity { get; set; }

        /// <summary>
        /// Сумма выручки наличными 
        /// </summary>
        [XmlIgnore]
        public decimal CumulativeTotalCash { get; set; }

        /// <summary>
        /// Сумма выручки наличными (строковые данные)
        /// </summary>
        [XmlExraData( "1136", DataType.Currency )]
        public string CumulativeTotalCashString
        {
            // Tags 1135 to 1220 at this level repeat the members of OperationCounter with the same
            // wrappers. When the format of one copy changes, change the other to match.
            get { return CumulativeTotalCash.FormatDecimal( 2 ); }
            set { CumulativeTotalCash = value.ParseDecimalInvariant(); }
        }

        /// <summary>
        /// Сумма выручки электронными 
        /// </summary>
        [XmlIgnore]
        public decimal CumulativeTotalCashless { get; set; }

        /// <summary>
        /// Сумма выручки электронными (строковые данные)
        /// </summary>
        [XmlExraData( "1138", DataType.Currency )]
        public string CumulativeTotalCashlessString
        {
            get { return CumulativeTotalCashless.FormatDecimal( 2 ); }
            set { CumulativeTotalCashless = value.ParseDecimalInvariant(); }
        }

        /// <summary>
        /// Сумма выручки с заполненным полем «Зачетная сумма»
        /// </summary>
        [XmlIgnore]
        public decimal CumulativeTotal { get; set; }

        /// <summary>
        /// Сумма выручки с заполненным полем «Зачетная сумма» (строковые данные)
        /// </summary>
        [XmlExraData( "1201", DataType.Currency )]
        public string CumulativeTotalString
        {
            get { return CumulativeTotal.FormatDecimal( 2 ); }
            set { CumulativeTotal = value.ParseDecimalInvariant(); }
        }

        /// <summary>
        /// Сумма выручки с заполненным полем «Сумма предоплаты (зачет аванса и(или) предыдущих платежей)»
        /// </summary>
        [XmlIgnore]
        public decimal CumulativeTotalPrepay { get; set; }

        /// <summary>
        /// Сумма выручки с заполненным полем «Сумма предоплаты (зачет аванса и(или) предыдущих платежей)» (строковые данные)
        /// </summary>
        [XmlExraData( "1218", DataType.Currency )]
        public string CumulativeTotalPrepayString
        {
            get { return CumulativeTotalPrepay.FormatDecimal( 2 ); }
            set { CumulativeTotalPrepay = value.ParseDecimalInvariant(); }
        }

        /// <summary>
        /// Сумма выручки с заполненным полем «Сумма постоплаты (в кредит)»
        /// </summary>
        [XmlIgnore]
        public decimal CumulativeTotalPostpay { get; set; }

        /// <summary>
        /// Сумма выручки с заполненным полем «Сумма постоплаты (в кредит)» (строковые данные)
        /// </summary>
        [XmlExraData( "1219", DataType.Currency )]
        public string CumulativeTotalPostpayString
        {
            get { return CumulativeTotalPostpay.FormatDecimal( 2 ); }
            set { CumulativeTotalPostpay = value.ParseDecimalInvariant(); }
        }

        /// <summary>
        /// Сумма выручки с заполненным полем «Сумма встречным предоставлением»
        /// </summary>
        [XmlIgnore]
        public decimal MeetingProvision { get; set; }

        /// <summary>
        /// Сумма выручки с заполненным полем «Сумма встречным предоставлением» (строковые данные)
        /// </summary>
        [XmlExraData( "1220", DataType.Currency )]
        public string MeetingProvisionString
        {
            get { return MeetingProvision.FormatDecimal( 2 ); }
            set { MeetingProvision = value.ParseDecimalInvariant(); }
        }
    }

    #endregion
}
