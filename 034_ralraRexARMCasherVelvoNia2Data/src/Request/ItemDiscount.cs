/*
 * Describes one named discount amount for a receipt line; its class key, ItemDiscounts, matches
 * the Array property on ArmReceiptItem that holds these elements.
 */
using System;
using System.Xml.Serialization;
using ralraRex.ARMCasher.VelvoNia._2.Data.Common;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;
using ralraRex.KKMWrapper;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Request
{
    [XmlExraData("ItemDiscounts", DataType.Struct)]
    public class ItemDiscount
    {
        private string _name = string.Empty;
        [XmlExraData("Name", DataType.String)]
        public string Name
        {
            get { return ArmUtils.NonZeroLengthString(_name); }
            set { _name = value; }
        }

        [XmlIgnore]
        public decimal Value { get; set; }
        /// <summary>
        /// Currency key. The decimal Value is the stored form, and the string is formatted and
        /// parsed from it.
        /// </summary>
        [XmlExraData("Value", DataType.Currency)]
        public string ValueString
        {
            get { return Value.FormatDecimal(2); }
            set { Value = ArmUtils.ParseDecimalInvariant(value); }
        }
    }
}
