/*
 * Holds the fields of an X-report response, each bound by an XmlExraData attribute to a numeric
 * tag or a name, plus a data type. Dates and money amounts are kept as pairs: a typed property
 * marked XmlIgnore for code to use, and a string twin that is the form actually serialized. The
 * string twin converts to and from the typed value on every get and set. Nested counter blocks
 * travel as ShiftTotalCounters and MoneyOperationCounters structures.
 */
using System;
using System.Xml.Serialization;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;
using ralraRex.KKMWrapper;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Response
{
    /// <summary>
    /// The struct tag "5" is the same one ArmShiftCloseResponseData carries, and most tags below
    /// repeat that class's fields. This type adds the factory number, cumulative counters and
    /// cumulative money totals.
    /// </summary>
    [XmlExraData("5", DataType.Struct)]
    [Serializable]
    public class ArmXReportResponseData : ArmData
    {
        [XmlExraData("1009", DataType.String)]
        public string Address { get; set; }
        [XmlIgnore]
        public DateTime DateTime { get; set; }
        /// <summary>
        /// Serialized form of DateTime; a DateTime that was never set is written as 0001-01-01
        /// 00:00:00. The setter replaces DateTime with whatever ArmUtils.ParseDateTimeInvariant
        /// returns.
        /// </summary>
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

        [XmlExraData("1013", DataType.String)]
        public string KktFactoryNumber { get; set; }
        [XmlExraData("1018", DataType.String)]
        public string UserLoginInn { get; set; }
        [XmlExraData("1021", DataType.String)]
        public string UserLoginName { get; set; }
        [XmlExraData("1037", DataType.String)]
        public string KKTRegNumber { get; set; }
        [XmlExraData("1038", DataType.Uint)]
        public int ShiftNumber { get; set; }
        [XmlExraData("1040", DataType.Uint)]
        public int FiscalDocNumber { get; set; }
        [XmlExraData("1041", DataType.String)]
        public string FiscalSign { get; set; }
        [XmlExraData("1048", DataType.String)]
        public string UserName { get; set; }
        [XmlExraData("1050", DataType.Uint)]
        public int FNExhausted { get; set; }
        [XmlExraData("1051", DataType.Uint)]
        public int FNNeedChange { get; set; }
        [XmlExraData("1052", DataType.Uint)]
        public int FNOwerflow { get; set; }
        [XmlExraData("1053", DataType.Uint)]
        public int OFDLongWait { get; set; }
        [XmlExraData("1077", DataType.Uint)]
        public long FPD { get; set; }
        /// <summary>
        /// Tag 1097 is declared as Amount but held in an int, as is tag 1135 further down.
        /// </summary>
        [XmlExraData("1097", DataType.Amount)]
        public int OFDQueueLegth { get; set; }

        /// <summary>
        /// Not serialized itself; OFDfirstQueueDocDateTimeString below carries it under tag 1098.
        /// </summary>
        [XmlIgnore]
        public DateTime OFDfirstQueueDocDateTime { get; set; }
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

        [XmlExraData("1111", DataType.Uint)]
        public int FiscalDocCount { get; set; }
        [XmlExraData("1118", DataType.Uint)]
        public int ReceiptsCount { get; set; }
        [XmlExraData("1187", DataType.String)]
        public string PlaceOfCalculation { get; set; }

        /// <summary>
        /// Tags 1194 and 1157 share the ShiftTotalCounters shape, one for the shift and one for
        /// cumulative counters.
        /// </summary>
        [XmlExraData("1194", DataType.Struct)]
        public ShiftTotalCounters ShiftTotalCounters { get; set; }
        [XmlExraData("1157", DataType.Struct)]
        public ShiftTotalCounters CumulativeCounters { get; set; }
        [XmlExraData("MOCounters", DataType.Struct)]
        public MoneyOperationCounters MoneyOperationCounters { get; set; }

        [XmlIgnore]
        public DateTime CCSetDateTime { get; set; }
        /// <summary>
        /// Unlike the other dates, this pair is mapped by a plain XmlElement named CCSetDateTime
        /// instead of an XmlExraData tag. Its conversion matches the other date pairs.
        /// </summary>
        [XmlElement("CCSetDateTime")]
        public string CCSetDateTimeString
        {
            get
            {
                return CCSetDateTime.ToString("yyyy-MM-dd HH:mm:ss");
            }

            set
            {
                CCSetDateTime = ArmUtils.ParseDateTimeInvariant(value);
            }
        }


        /// <summary>
        /// Declared as string although its tag type is Uint.
        /// </summary>
        [XmlExraData("1203", DataType.Uint)]
        public string UserInn { get; set; }

        [XmlExraData("1135", DataType.Amount)]
        public int ChequesQuantity { get; set; }

        /// <summary>
        /// Each cumulative money field from here on is a decimal marked XmlIgnore with a
        /// Currency-typed string twin. The twin writes the decimal through FormatDecimal(2) and
        /// reads it back with ArmUtils.ParseDecimalInvariant, so code should set the decimal and
        /// let the string follow.
        /// </summary>
        [XmlIgnore]
        public decimal CumulativeTotalCash { get; set; }
        [XmlExraData("1136", DataType.Currency)]
        public string CumulativeTotalCashString
        {
            get { return CumulativeTotalCash.FormatDecimal(2); }
            set { CumulativeTotalCash = ArmUtils.ParseDecimalInvariant(value); }
        }

        [XmlIgnore]
        public decimal CumulativeTotalCashless { get; set; }
        [XmlExraData("1138", DataType.Currency)]
        public string CumulativeTotalCashlessString
        {
            get { return CumulativeTotalCashless.FormatDecimal(2); }
            set { CumulativeTotalCashless = ArmUtils.ParseDecimalInvariant(value); }
        }

        [XmlIgnore]
        public decimal CumulativeTotal { get; set; }
        [XmlExraData("1201", DataType.Currency)]
        public string CumulativeTotalString
        {
            get { return CumulativeTotal.FormatDecimal(2); }
            set { CumulativeTotal = ArmUtils.ParseDecimalInvariant(value); }
        }

        [XmlIgnore]
        public decimal CumulativeTotalPrepay { get; set; }
        [XmlExraData("1218", DataType.Currency)]
        public string CumulativeTotalPrepayString
        {
            get { return CumulativeTotalPrepay.FormatDecimal(2); }
            set { CumulativeTotalPrepay = ArmUtils.ParseDecimalInvariant(value); }
        }

        [XmlIgnore]
        public decimal CumulativeTotalPostpay { get; set; }
        [XmlExraData("1219", DataType.Currency)]
        public string CumulativeTotalPostpayString
        {
            get { return CumulativeTotalPostpay.FormatDecimal(2); }
            set { CumulativeTotalPostpay = ArmUtils.ParseDecimalInvariant(value); }
        }

        /// <summary>
        /// Tag 1220 uses the same decimal and string pairing as the cumulative totals above.
        /// </summary>
        [XmlIgnore]
        public decimal MeetingProvision { get; set; }
        [XmlExraData("1220", DataType.Currency)]
        public string MeetingProvisionString
        {
            get { return MeetingProvision.FormatDecimal(2); }
            set { MeetingProvision = ArmUtils.ParseDecimalInvariant(value); }
        }
    }
}
