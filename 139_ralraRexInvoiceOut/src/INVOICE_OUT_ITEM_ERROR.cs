/*
 * Row type for the invoice-line error table. It pairs a line's id and goods name with its invoice
 * price and the price under the contract, and ToXml writes these four values as child nodes of the
 * given root in a fixed order. ID_INVOICE_OUT_ITEM is the row's key field, and the other three
 * properties are plain table fields.
 */
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.InvoiceOut
{
    public class INVOICE_OUT_ITEM_ERROR : ITableEditorItem
    {
        long id_invoice_out_item;
        [ralraRex.MetaData.Core.TableKeyField]
        public long ID_INVOICE_OUT_ITEM
        {
            get { return id_invoice_out_item; }
            set { id_invoice_out_item = value; }
        }

        string goods_name;
        [ralraRex.MetaData.Core.TableField]
        public string GOODS_NAME
        {
            get { return goods_name; }
            set { goods_name = value; }
        }

        decimal invoice_out_price;
        [ralraRex.MetaData.Core.TableField]
        public decimal INVOICE_OUT_PRICE
        {
            get { return invoice_out_price; }
            set { invoice_out_price = value; }
        }

        /// <summary>
        /// Backing field for CONTRACTS_PRICE; the field and property names differ.
        /// </summary>
        decimal contractors_price;
        [ralraRex.MetaData.Core.TableField]
        public decimal CONTRACTS_PRICE
        {
            get { return contractors_price; }
            set { contractors_price = value; }
        }
        public void ToXml(XmlDocument doc, XmlNode root)
        {
            root.AddNode("ID_INVOICE_OUT_ITEM", ID_INVOICE_OUT_ITEM);
            root.AddNode("GOODS_NAME", GOODS_NAME);
            root.AddNode("INVOICE_OUT_PRICE", INVOICE_OUT_PRICE);
            root.AddNode("CONTRACTS_PRICE", CONTRACTS_PRICE);
        }
    }
}
