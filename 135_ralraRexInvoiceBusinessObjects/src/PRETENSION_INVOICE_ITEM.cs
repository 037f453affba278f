/*
 * Holds one line of a claim against an invoice as a plain row for a table editor: the invoice line
 * it refers to, text describing the goods, the supplier's quantity, the claimed quantity, and the
 * claim's name and type. Every property only stores and returns its backing field, with no checks
 * or derived values.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Invoice.BusinessObjects
{
    /// <summary>
    /// Элемент претензии к накладной (позиция товара в претензии)
    /// </summary>
    public class PRETENSION_INVOICE_ITEM : ITableEditorItem
    {
        long _idInvoiceItem;
        [XmlProperty]
        public long ID_INVOICE_ITEM
        {
            get { return _idInvoiceItem; }
            set { _idInvoiceItem = value; }
        }

        /// <summary>
        /// Box, goods, producer and barcode text are plain strings without the XmlProperty
        /// attribute, unlike the invoice line key, the two quantities and the claim type.
        /// </summary>
        string _box;
        public string BOX { get { return _box; } set { _box = value; } }
        string _goodsName;
        public string GOODS_NAME { get { return _goodsName; } set { _goodsName = value; } }
        string _producerName;
        public string PRODUCER_NAME { get { return _producerName; } set { _producerName = value; } }
        string _barCode;
        public string BAR_CODE { get { return _barCode; } set { _barCode = value; } }

        decimal _qtySupplier;
        [XmlProperty]
        public decimal QTY_SUPPLIER { get { return _qtySupplier; } set { _qtySupplier = value; } }

        /// <summary>
        /// The claimed quantity is stored on its own, and nothing here keeps it at or below
        /// QTY_SUPPLIER.
        /// </summary>
        decimal _qtyPretension;
        [XmlProperty]
        public decimal QTY_PRETENSION { get { return _qtyPretension; } set { _qtyPretension = value; } }
        string _pretensionName;
        public string PRETENSION_NAME { get { return _pretensionName; } set { _pretensionName = value; } }
        string _pretensionType;
        [XmlProperty]
        public string PRETENSION_TYPE
        {
            get { return _pretensionType; }
            set { _pretensionType = value; }
        }
    }
}
