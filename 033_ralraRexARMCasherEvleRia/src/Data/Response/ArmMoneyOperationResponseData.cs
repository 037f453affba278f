/*
 * Money operation response payload with cashier, registration and place fields, three cash
 * amounts, header and footer texts and the operation type. Typed values are excluded from
 * serialization and paired with string or int companions: amounts are formatted with
 * FormatDecimal(2) and parsed with ArmUtils.ParseDecimalInvariant, dates use the fixed format and
 * ParseDateTimeInvariant, and the enum travels as an int.
 */
using System;
using System.Xml.Serialization;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;
using ralraRex.ARMCasher.EvleRia.Data.Request;
using ralraRex.KKMWrapper;

namespace ralraRex.ARMCasher.EvleRia.Data.Response
{
    [Serializable]
    [XmlExraData("200007", DataType.Struct)]
    public class ArmMoneyOperationResponseData : ArmData
    {
        [XmlExraData("1009", DataType.String)]
        public string AddressOfCalculation { get; set; }
        [XmlIgnore]
        public DateTime DateTime { get; set; }
        [XmlExraData("1012", DataType.DateTime)]
        public string DateTimeString
        {
            get { return DateTime.ToString("yyyy-MM-dd HH:mm:ss"); }
            set { DateTime = ArmUtils.ParseDateTimeInvariant(value); }
        }
        [XmlExraData("1018", DataType.String)]
        public string Inn { get; set; }
        [XmlExraData("1021", DataType.String)]
        public string Cashier { get; set; }
        [XmlExraData("1037", DataType.String)]
        public string KKTRegNumber { get; set; }
        [XmlExraData("1048", DataType.String)]
        public string UserName { get; set; }
        [XmlExraData("1187", DataType.String)]
        public string PlaceOfCalculation { get; set; }
        [XmlIgnore]
        public decimal CashSumm { get; set; }
        [XmlExraData("CashSumm", DataType.Currency)]
        public string CashSummString
        {
            // Formatting to two places fixes the written scale regardless of the decimal's own
            // scale.
            get { return CashSumm.FormatDecimal(2); }
            set { CashSumm = ArmUtils.ParseDecimalInvariant(value); }
        }
        [XmlIgnore]
        public decimal CashSummAfter { get; set; }
        [XmlExraData("CashSummAfter", DataType.Currency)]
        public string CashSummAfterString
        {
            get { return CashSummAfter.FormatDecimal(2); }
            set { CashSummAfter = ArmUtils.ParseDecimalInvariant(value); }
        }
        [XmlIgnore]
        public decimal CashSummBefore { get; set; }
        [XmlExraData("CashSummBefore", DataType.Currency)]
        public string CashSummBeforeString
        {
            get { return CashSummBefore.FormatDecimal(2); }
            set { CashSummBefore = ArmUtils.ParseDecimalInvariant(value); }
        }
        /// <summary>
        /// AttributeSerializer only reads public properties, so this private field is never
        /// serialized whatever its attributes.
        /// </summary>
        [XmlIgnore]
        private string _footer = string.Empty;
        [XmlExraData("Footer", DataType.String)]
        public string Footer
        {
            // Empty by default, so an unset footer reaches ArmUtils.NonZeroLengthString as an
            // empty string on every read.
            get { return ArmUtils.NonZeroLengthString(_footer); }
            set { _footer = value; }
        }
        [XmlIgnore]
        private string _headerText = string.Empty;
        [XmlExraData("HeaderText", DataType.String)]
        public string HeaderText
        {
            get { return ArmUtils.NonZeroLengthString(_headerText); }
            set { _headerText = value; }
        }
        [XmlIgnore]
        public MoneyOperationType MoneyOperationType { get; set; }
        [XmlExraData("MoneyOperationType", DataType.Uint)]
        public int MoneyOperationTypeInt
        {
            // Convert.ToInt32 yields the enum's underlying number; the setter casts any int back,
            // including values that are not defined members.
            get { return Convert.ToInt32(MoneyOperationType); }
            set { MoneyOperationType = (MoneyOperationType)value; }
        }
    }
}
