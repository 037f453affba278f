/*
 * Collects the fields of a goods record to be created and writes only the populated ones into an
 * XML element. Most properties are write-only; only ID_COUNTRY can be read back. ToXml omits empty
 * strings, ids that are zero or negative, and nullable values with no value, so a missing element
 * stands for an unset field.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Import
{
    internal class NewGoods4Serialize
    {
        private string goods_name;
        /// <summary>
        /// The id fields default to 0, which ToXml treats as unset.
        /// </summary>
        private long id_producer = 0;
        private string producer_name = null;
        private long id_country = 0;
        private string country_name = null;
        private long id_tax_type = 0;
        /// <summary>
        /// Nullable so that false can still be written; only null is skipped.
        /// </summary>
        private Nullable<bool> important = null;
        private Nullable<Decimal> register_price = null;
        private string code = null;
        private long id_supplier = 0;

        public string GOODS_NAME { set { goods_name = value; } }
        public long ID_PRODUCER { set { id_producer = value; } }
        public string PRODUCER_NAME { set { producer_name = value; } }
        /// <summary>
        /// This is the only getter in the class, so callers can read back the country id they set.
        /// </summary>
        public long ID_COUNTRY { get { return id_country; } set { id_country = value; } }
        public string COUNTRY_NAME { set { country_name = value; } }
        public long ID_TAX_TYPE { set { id_tax_type = value; } }
        public Nullable<bool> IMPORTANT { set { important = value; } }
        public Nullable<Decimal> REGISTER_PRICE { set { register_price = value; } }
        public string CODE { set { code = value; } }
        public long ID_SUPPLIER { set { id_supplier = value; } }

        public void ToXml(XmlNode root)
        {
            if (goods_name != null && !string.IsNullOrEmpty(goods_name))
            {
                root.AddNode("GOODS_NAME", goods_name);
            }
            // Example: id_producer of 0 or -5 writes nothing; 12 writes an ID_PRODUCER node.
            if (id_producer > 0)
            {
                root.AddNode("ID_PRODUCER", id_producer);
            }
            if (producer_name != null && !string.IsNullOrEmpty(producer_name))
            {
                root.AddNode("PRODUCER_NAME", producer_name);
            }
            if (id_country > 0)
            {
                root.AddNode("ID_COUNTRY", id_country);
            }
            if (country_name != null && !string.IsNullOrEmpty(country_name))
            {
                root.AddNode("COUNTRY_NAME", country_name);
            }
            if (id_tax_type > 0)
            {
                root.AddNode("ID_TAX_TYPE", id_tax_type);
            }
            if (important != null)
            {
                // The unwrapped bool is written, so an explicit false still produces an IMPORTANT
                // node.
                root.AddNode("IMPORTANT", important.Value);
            }
            if (register_price != null)
            {
                // A price of 0 is still written, unlike a zero id, because only null is excluded.
                root.AddNode("REGISTER_PRICE", register_price.Value);
            }
            if (code != null && !string.IsNullOrEmpty(code))
            {
                root.AddNode("CODE", code);
            }
            if (id_supplier > 0)
            {
                root.AddNode("ID_SUPPLIER", id_supplier);
            }
        }
    }
}
