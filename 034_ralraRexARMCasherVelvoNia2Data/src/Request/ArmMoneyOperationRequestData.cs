/*
 * Carries a money operation request: login name, cash amount, header and footer text, and an
 * operation type. The decimal amount and the enum are marked XmlIgnore and mirrored by string and
 * int properties that hold the converter attribute and read and write the same stored value.
 */
using System;
using System.Xml.Serialization;
using ralraRex.ARMCasher.VelvoNia._2.Data.Common;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;
using ralraRex.KKMWrapper;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Request
{
    [Serializable]
    [XmlExraData("200007", DataType.Struct)]
    public class ArmMoneyOperationRequestData : ArmData
    {
        [XmlExraData("1021", DataType.String)]
        public string UserLoginName { get; set; }


        [XmlIgnore]
        public decimal CashSumm { get; set; }
        /// <summary>
        /// Keyed by name as a String here, whereas the receipt request keys its cash amount 1031 as
        /// Currency.
        /// </summary>
        [XmlExraData("CashSumm", DataType.String)]
        public string CashSummString
        {
            get { return CashSumm.FormatDecimal(2); }
            set { CashSumm = ArmUtils.ParseDecimalInvariant(value); }
        }

        /// <summary>
        /// The backing field starts as string.Empty, not null, and every read passes it through
        /// ArmUtils.NonZeroLengthString.
        /// </summary>
        private string _footer = string.Empty;
        [XmlExraData("Footer", DataType.String)]
        public string Footer
        {
            get { return ArmUtils.NonZeroLengthString(_footer); }
            set { _footer = value; }
        }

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
            get
            {
                return Convert.ToInt32(MoneyOperationType);
            }
            set
            {
                // The cast accepts any int, even one with no matching MoneyOperationType member.
                MoneyOperationType = (MoneyOperationType)value;
            }
        }
    }
}
