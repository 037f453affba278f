/*
 * Two flat records for exporting summary request lines: one per goods line, with producer,
 * supplier, recommended supplier, price, rating and remainder, and one per supplier goods code.
 * Each ToXml writes its fields as child nodes through Utils.AddNode, empty or not. A line's
 * supplier codes live in its Codes list and are not written by the line's ToXml; each code
 * serializes itself.
 */
namespace ralraRex.Request.Summary.BusinessObjects
{
    using ralraRex.MetaData.Core;
    using System;
    using System.Collections.Generic;
    using System.Xml;

    public class EXPORT_REQUEST_SUMMARY_ITEM
    {
        private System.Guid id_request;
        private System.Guid id_request_item;
        private string goods_code;
        private string goods_name;
        private string producer_code;
        private string producer_name;
        private decimal quantity;
        private decimal price_sup;
        private string supplier_name;
        private string rec_supplier_code;
        private string rec_supplier_name;
        private Guid guid_es;
        /// <summary>
        /// Stored as int and widened to long when written.
        /// </summary>
        private int raiting;
        private decimal remain;
        private long id_goods;

        /// <summary>
        /// Plain decimal with no range check; negatives pass through to ToXml unchanged.
        /// </summary>
        public decimal REMAIN
        {
            get { return remain; }
            set { remain = value; }
        }

        public int RAITING
        {
            get { return raiting; }
            set { raiting = value; }
        }

        /// <summary>
        /// Kept on the line but not exported; codes carry their own ID_GOODS.
        /// </summary>
        public long ID_GOODS
        {
            get { return id_goods; }
            set { id_goods = value; }
        }

        public Guid ID_REQUEST
        {
            get { return id_request; }
            set { id_request = value; }
        }

        public string GOODS_CODE
        {
            get { return goods_code; }
            set { goods_code = value; }
        }

        public string GOODS_NAME
        {
            get { return goods_name; }
            set { goods_name = value; }
        }

        public string PRODUCER_CODE
        {
            get { return producer_code; }
            set { producer_code = value; }
        }

        public string PRODUCER_NAME
        {
            get { return producer_name; }
            set { producer_name = value; }
        }

        public decimal QUANTITY
        {
            get { return quantity; }
            set { quantity = value; }
        }

        public decimal PRICE_SUP
        {
            get { return price_sup; }
            set { price_sup = value; }
        }

        public string SUPPLIER_NAME
        {
            get { return supplier_name; }
            set { supplier_name = value; }
        }

        public string REC_SUPPLIER_CODE
        {
            get { return rec_supplier_code; }
            set { rec_supplier_code = value; }
        }

        public string REC_SUPPLIER_NAME
        {
            get { return rec_supplier_name; }
            set { rec_supplier_name = value; }
        }

        public Guid GUID_ES
        {
            get { return guid_es; }
            set { guid_es = value; }
        }

        /// <summary>
        /// Created with the item and readonly, so Codes is never null; the getter returns this live
        /// list, so callers fill it directly.
        /// </summary>
        private readonly List<EXPORT_REQUEST_SUMMARY_ITEM_GOODS_CODE> codes =
            new List<EXPORT_REQUEST_SUMMARY_ITEM_GOODS_CODE>();

        public List<EXPORT_REQUEST_SUMMARY_ITEM_GOODS_CODE> Codes
        {
            get { return codes; }
        }

        public Guid ID_REQUEST_ITEM
        {
            get { return id_request_item; }
            set { id_request_item = value; }
        }

        /// <summary>
        /// ID_REQUEST and ID_GOODS are not written; the line is keyed in XML by ID_REQUEST_ITEM,
        /// which is written even when empty.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_REQUEST_ITEM", id_request_item);
            // String fields go out as they are; null names are passed straight to Utils.AddNode.
            Utils.AddNode(root, "GOODS_CODE", goods_code);
            Utils.AddNode(root, "GOODS_NAME", goods_name);
            Utils.AddNode(root, "PRODUCER_CODE", producer_code);
            Utils.AddNode(root, "PRODUCER_NAME", producer_name);
            // Quantity and price are written even when zero.
            Utils.AddNode(root, "QUANTITY", quantity);
            Utils.AddNode(root, "PRICE_SUP", price_sup);
            Utils.AddNode(root, "SUPPLIER_NAME", supplier_name);
            Utils.AddNode(root, "REC_SUPPLIER_CODE", rec_supplier_code);
            Utils.AddNode(root, "REC_SUPPLIER_NAME", rec_supplier_name);
            // GUID_ES is written as is, including Guid.Empty.
            Utils.AddNode(root, "GUID_ES", guid_es);
            Utils.AddNode(root, "RAITING", (long)raiting);
            Utils.AddNode(root, "REMAIN", remain);
        }
    }

    /// <summary>
    /// One supplier's code for a goods item, held in EXPORT_REQUEST_SUMMARY_ITEM.Codes.
    /// </summary>
    public class EXPORT_REQUEST_SUMMARY_ITEM_GOODS_CODE
    {
        private long id_goods;
        private string supplier_name;
        private string goods_code_sup;

        public long ID_GOODS
        {
            get { return id_goods; }
            set { id_goods = value; }
        }

        public string SUPPLIER_NAME
        {
            get { return supplier_name; }
            set { supplier_name = value; }
        }

        public string GOODS_CODE_SUP
        {
            get { return goods_code_sup; }
            set { goods_code_sup = value; }
        }

        /// <summary>
        /// Writes only the supplier name and code; ID_GOODS stays out of the XML.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "SUPPLIER_NAME", SUPPLIER_NAME);
            Utils.AddNode(root, "GOODS_CODE_SUP", GOODS_CODE_SUP);
        }
    }
}
