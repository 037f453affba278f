/*
 * Represents one receipt line: quantity, name, price, codes, tax and marking data, and nested
 * agent, supplier, branch and discount structures. Its attribute key matches the element key of
 * the ReceiptItems list on ArmReceiptRequestData. Decimal and enum values are held in XmlIgnore
 * properties. Each is paired with a string or int shadow property that carries the converter
 * attribute and converts on every get and set, so both forms share one stored value.
 */
using System;
using System.Xml.Serialization;
using ralraRex.ARMCasher.VelvoNia._2.Data.Common;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;
using ralraRex.KKMWrapper;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Request
{
    [Serializable]
    [XmlExraData("1059", DataType.Struct)]
    public class ArmReceiptItem
    {
        [XmlIgnore]
        public decimal Quantity { get; set; }
        /// <summary>
        /// Quantity is formatted with FormatDecimal(3), one more than the 2 used for Price, and is
        /// tagged Amount rather than Currency. The setter reparses through ParseDecimalInvariant,
        /// so assigning the string replaces Quantity.
        /// </summary>
        [XmlExraData("1023", DataType.Amount)]
        public string QuantityString
        {
            get { return Quantity.FormatDecimal(3); }
            set { Quantity = ArmUtils.ParseDecimalInvariant(value); }
        }
        [XmlExraData("1030", DataType.String)]
        public string ItemName { get; set; }
        [XmlIgnore]
        public decimal Price { get; set; }
        [XmlExraData("1079", DataType.Currency)]
        public string PriceString
        {
            get { return Price.FormatDecimal(2); }
            set { Price = ArmUtils.ParseDecimalInvariant(value); }
        }

        /// <summary>
        /// Код товара
        /// </summary>
        [XmlExraData("1163", DataType.Struct)]
        public Barcode Barcode { get; set; }

        [XmlExraData("1191", DataType.String)]
        public string CalculationSubjectExtraRequisite { get; set; }

        [XmlExraData("1197", DataType.String)]
        public string MeasurementUnit { get; set; }

        [XmlIgnore]
        public TaxType TaxType { get; set; }
        [XmlExraData("1199", DataType.Uint)]
        public int TaxTypeInt
        {
            get
            {
                return Convert.ToInt32(TaxType);
            }
            set
            {
                // The cast does not check that the int is a defined TaxType value; any int is
                // stored as it is.
                TaxType = (TaxType)value;
            }
        }

        [XmlExraData("1212", DataType.Uint)]
        public int SubjectSign { get; set; }

        /// <summary>
        /// Признак способа расчета
        /// </summary>
        [XmlExraData("1214", DataType.Uint)]
        public int CalculationSign { get; set; }

        /// <summary>
        /// Key 1223 matches the one on the AgentData class itself; 1224 below likewise matches
        /// SupplierData.
        /// </summary>
        [XmlExraData("1223", DataType.Struct)]
        public AgentData AgentData { get; set; }

        [XmlExraData("1224", DataType.Struct)]
        public SupplierData SupplierData { get; set; }

        [XmlExraData("1226", DataType.String)]
        public string SupplierInn { get; set; }

        [XmlExraData("1229", DataType.String)]
        public string Excise { get; set; }

        [XmlExraData("1230", DataType.String)]
        public string OriginCountryCode { get; set; }

        [XmlExraData("1231", DataType.String)]
        public string CustomsDeclarationNumber { get; set; }

        /// <summary>
        /// The same ChequeBranchRequisite type is keyed 1260 here and 1261 on the receipt request,
        /// so the key tells the two placements apart.
        /// </summary>
        [XmlExraData("1260", DataType.Struct)]
        public ChequeBranchRequisite ChequeBranchRequisite { get; set; }

        [XmlExraData("1291", DataType.Struct)]
        public FractionalQuantity FractionalQuantity { get; set; }

        /// <summary>
        /// Маркировка
        /// </summary>
        [XmlExraData("2000", DataType.String)]
        public string MarkingCode { get; set; }

        [XmlExraData("2102", DataType.Uint)]
        public int MarkingCodeProcessingRegime { get; set; }

        [XmlExraData("2106", DataType.Uint)]
        public int GoodsCheckResult { get; set; }

        [XmlExraData("2108", DataType.Uint)]
        public int Measurement { get; set; }

        [XmlExraData("2110", DataType.Uint)]
        public int GoodsStatus { get; set; }

        /// <summary>
        /// The list has no initializer, so it is null until assigned; each ItemDiscount element
        /// carries the matching ItemDiscounts key as a Struct.
        /// </summary>
        [XmlExraData("ItemDiscounts", DataType.Array)]
        public System.Collections.Generic.List<ItemDiscount> ItemDiscounts { get; set; }

        [XmlExraData("ItemText", DataType.String)]
        public string ItemText { get; set; }

        [XmlExraData("ItemTextBefore", DataType.String)]
        public string ItemTextBefore { get; set; }
    }
}
