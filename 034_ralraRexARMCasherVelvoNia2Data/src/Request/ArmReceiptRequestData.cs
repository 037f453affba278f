/*
 * Holds a whole receipt request: addresses, cashier data, receipt type, tax system, the list of
 * ArmReceiptItem lines, payment amounts by kind, and nested customer, branch, operational and user
 * requisites, plus print and point-of-sale fields. Each decimal amount and the ReceiptType enum
 * sit in XmlIgnore properties. Their string or int shadow properties carry the converter key, so
 * both forms share one stored value. Reference-typed members have no initializers and stay null
 * until assigned.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ralraRex.ARMCasher.VelvoNia._2.Data.Common;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;
using ralraRex.KKMWrapper;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Request
{
    [Serializable]
    [XmlExraData("3", DataType.Struct)]
    public class ArmReceiptRequestData : ArmData
    {
        [XmlExraData("1008", DataType.String)]
        public string CustomerAddress { get; set; }

        [XmlExraData("1009", DataType.String)]
        public string CalculationAddress { get; set; }

        [XmlExraData("1021", DataType.String)]
        public string UserLoginName { get; set; }

        [XmlIgnore]
        public decimal CashSumm { get; set; }
        /// <summary>
        /// Here cash is keyed 1031 as Currency, while ArmMoneyOperationRequestData keys its
        /// CashSumm by name as a String.
        /// </summary>
        [XmlExraData("1031", DataType.Currency)]
        public string CashSummString
        {
            get { return CashSumm.FormatDecimal(2); }
            set { CashSumm = ArmUtils.ParseDecimalInvariant(value); }
        }
        [XmlIgnore]
        public ReceiptType ReceiptType { get; set; }
        [XmlExraData("1054", DataType.Uint)]
        public int ReceiptTypeInt
        {
            get
            {
                return Convert.ToInt32(ReceiptType);
            }
            set
            {
                // Any int is cast without a range check, so undefined ReceiptType values are kept
                // as they are.
                ReceiptType = (ReceiptType)value;
            }
        }

        [XmlExraData("1055", DataType.Uint)]
        public int TaxSystem { get; set; }

        /// <summary>
        /// The element type ArmReceiptItem carries the same key, 1059, as a Struct, pairing with
        /// this Array key.
        /// </summary>
        [XmlExraData("1059", DataType.Array)]
        public List<ArmReceiptItem> ReceiptItems { get; set; }

        // 6.6.6 вместо суммы наличных расчетов могут передаваться суммы отдельных безналичных расчетов: 
        // 6.6.6.1 сумма электронными
        [XmlIgnore]
        public decimal NonCashSumm { get; set; }
        /// <summary>
        /// Each amount property below follows the same pattern. The getter formats the decimal with
        /// FormatDecimal(2) on every read, and the setter parses through ParseDecimalInvariant into
        /// the decimal, so the string keeps no value of its own.
        /// </summary>
        [XmlExraData("1081", DataType.Currency)]
        public string NonCashSummString
        {
            get { return NonCashSumm.FormatDecimal(2); }
            set { NonCashSumm = ArmUtils.ParseDecimalInvariant(value); }
        }

        [XmlExraData("1084", DataType.Struct)]
        public UserExtraRequisite UserExtraRequisite { get; set; }

        [XmlExraData("1187", DataType.String)]
        public string CalculationPlace { get; set; }
        [XmlExraData("1192", DataType.String)]
        public string ChequeExtraRequisite { get; set; }

        [XmlExraData("1203", DataType.String)]
        public string CashierInn { get; set; }

        [XmlIgnore]
        public decimal OncomingSumm { get; set; }
        [XmlExraData("1215", DataType.Currency)]
        public string OncomingSummString
        {
            get { return OncomingSumm.FormatDecimal(2); }
            set { OncomingSumm = ArmUtils.ParseDecimalInvariant(value); }
        }

        [XmlIgnore]
        public decimal PostcomingSumm { get; set; }
        [XmlExraData("1216", DataType.Currency)]
        public string PostcomingSummString
        {
            get { return PostcomingSumm.FormatDecimal(2); }
            set { PostcomingSumm = ArmUtils.ParseDecimalInvariant(value); }
        }

        [XmlIgnore]
        public decimal СonsiderationSumm { get; set; }
        [XmlExraData("1217", DataType.Currency)]
        public string СonsiderationSummString
        {
            get { return СonsiderationSumm.FormatDecimal(2); }
            set { СonsiderationSumm = ArmUtils.ParseDecimalInvariant(value); }
        }

        [XmlExraData("1256", DataType.Struct)]
        public CustomerData CustomerData { get; set; }


        [XmlExraData("1261", DataType.Struct)]
        public ChequeBranchRequisite ChequeBranchRequisite { get; set; }

        [XmlExraData("1270", DataType.Struct)]
        public ChequeOperationalRequisite ChequeOperationalRequisite { get; set; }

        /// <summary>
        /// Defaults to 0 like the other int fields; this class does not check the value.
        /// </summary>
        [XmlExraData("DoNotPrint", DataType.Uint)]
        public int DoNotPrint { get; set; }

        /// <summary>
        /// These are plain auto-properties, unlike the money-operation request, whose Footer and
        /// HeaderText pass through ArmUtils.NonZeroLengthString on read.
        /// </summary>
        [XmlExraData("Footer", DataType.String)]
        public string Footer { get; set; }

        [XmlExraData("HeaderText", DataType.String)]
        public string HeaderText { get; set; }

        [XmlExraData("PosNum", DataType.String)]
        public string PosNum { get; set; }

        /// <summary>
        /// PosReceiptNum and PosShiftNum are ints tagged Uint, while PosNum above is a string.
        /// </summary>
        [XmlExraData("PosReceiptNum", DataType.Uint)]
        public int PosReceiptNum { get; set; }

        [XmlExraData("PosShiftNum", DataType.Uint)]
        public int PosShiftNum { get; set; }

        [XmlExraData("TextAfterDoc", DataType.String)]
        public string TextAfterDoc { get; set; }
    }
}
