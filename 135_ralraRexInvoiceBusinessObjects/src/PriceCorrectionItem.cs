/*
 * Holds the supplier's per-unit price, with and without VAT, for one invoice line and derives the
 * per-unit VAT and the rounded line sums from QUANTITY. The derived properties have empty setters,
 * so assigning them has no effect and they always follow the stored quantity and prices. ToXml
 * writes the key, the prices, the derived values and the global ids as child nodes of a
 * caller-supplied node.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.BusinessObjects
{
    public class PriceCorrectionItem : ICloneable
    {
        /// <summary>
        /// QUANTITY and GOODS_NAME are not written here. The sums therefore appear only as already
        /// computed values.
        /// </summary>
        public void ToXml(XmlDocument doc, XmlNode root)
        {
            Utils.AddNode(root, "ID_INVOICE_ITEM", ID_INVOICE_ITEM);

            Utils.AddNode(root, "SUPPLIER_PRICE", SUPPLIER_PRICE);
            Utils.AddNode(root, "SUPPLIER_PRICE_VAT", SUPPLIER_PRICE_VAT);
            Utils.AddNode(root, "SUPPLIER_VAT_PER_UNIT", SUPPLIER_VAT_PER_UNIT);
            Utils.AddNode(root, "SUPPLIER_VAT_SUM", SUPPLIER_VAT_SUM);
            Utils.AddNode(root, "SUPPLIER_SUM", SUPPLIER_SUM);
            Utils.AddNode(root, "SUPPLIER_SUM_VAT", SUPPLIER_SUM_VAT);

            Utils.AddNode(root, "ID_INVOICE_ITEM_GLOBAL", ID_INVOICE_ITEM_GLOBAL);
            Utils.AddNode(root, "ID_INVOICE_GLOBAL", ID_INVOICE_GLOBAL);
        }

        /// <summary>
        /// код позиции в накладной
        /// </summary>
        [TableKeyField()]
        public long ID_INVOICE_ITEM
        {
            get { return id_invoice_item; }
            set { id_invoice_item = value; }
        }
        private long id_invoice_item;

        [TableField]
        public decimal QUANTITY
        {
            get { return quantity; }
            set { quantity = value; }
        }

        private decimal quantity;

        [TableField]
        public decimal SUPPLIER_PRICE
        {
            get { return contractor_price_per_unit; }
            set { contractor_price_per_unit = value; }
        }
        private decimal contractor_price_per_unit;

        [TableField]
        public decimal SUPPLIER_PRICE_VAT
        {
            get { return contractor_price_per_unit_vat; }
            set { contractor_price_per_unit_vat = value; }
        }
        private decimal contractor_price_per_unit_vat;

        [TableField]
        public decimal SUPPLIER_VAT_PER_UNIT
        {
            // VAT per unit is the difference of the two stored prices. For example, 12.60 with VAT
            // minus 10.50 without gives 2.10.
            get { return contractor_price_per_unit_vat - contractor_price_per_unit; }
            set { }
        }

        [TableField]
        public decimal SUPPLIER_SUM
        {
            // The sums multiply by the exact prices and then round to two places. For example,
            // quantity 3 at 10.50 gives 31.50, and at 12.60 it gives 37.80.
            get { return Utils.Round(quantity * SUPPLIER_PRICE, 2); }
            set { }
        }

        [TableField]
        public decimal SUPPLIER_SUM_VAT
        {
            get { return Utils.Round(quantity * SUPPLIER_PRICE_VAT, 2); }
            set { }
        }

        [TableField]
        public decimal SUPPLIER_VAT_SUM
        {
            // This sum is rounded separately from the other two, so it can differ by a cent from
            // SUPPLIER_SUM_VAT minus SUPPLIER_SUM. With the numbers above it gives 6.30, which
            // does match.
            get { return Utils.Round(quantity * SUPPLIER_VAT_PER_UNIT, 2); }
            set { }
        }

        [TableField]
        public string GOODS_NAME
        {
            get { return goods_name; }
            set { goods_name = value; }
        }
        private string goods_name;

        [TableField]
        public string ID_INVOICE_ITEM_GLOBAL
        {
            get { return id_invoice_item_global; }
            set { id_invoice_item_global = value; }
        }
        private string id_invoice_item_global;

        [TableField]
        public string ID_INVOICE_GLOBAL
        {
            get { return id_invoice_global; }
            set { id_invoice_global = value; }
        }
        private string id_invoice_global;


        public object Clone()
        {
            // Every field is a number or a string, so this shallow copy shares nothing with the
            // original that can be changed in place.
            return this.MemberwiseClone();
        }
    }
}
