/*
 * Models a VAT correction document made of line items, each holding supplier-side and sales-side
 * gross sums at one VAT rate and deriving the VAT part and net part of each sum. The document
 * serializes to XML by writing the base document fields, then its own header fields, then an ITEMS
 * node, then one ITEM node for each line item, which fills that node itself. On each item, the VAT
 * properties recompute their values from the gross sum and rate when read, and the net properties
 * depend on that cached result.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.CommonEx.Document;
using ralraRex.MetaData.Core;

// ReSharper disable once CheckNamespace
namespace ralraRex.Client.Core.VatCorrect
{
    [Serializable]
    public class VAT_CORRECT_ITEM : ralraRex.MetaData.Core.MetaGe.ITableEditorItem
    {
        private long id_vat_correct_item;
        private Guid id_vat_correct_global;
        private decimal vat_rate;
        private decimal svat_sup;
        private decimal sum_sup;
        private decimal svat_sal;
        private decimal sum_sal;

        /// <summary>
        /// Written and read only through SUMM; no other member uses it.
        /// </summary>
        private decimal summ;
        /// <summary>
        /// SUMM and the derived net sums are not written. Reading SVAT_SUP and SVAT_SAL here also
        /// refreshes their cached fields.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_VAT_CORRECT_ITEM", ID_VAT_CORRECT_ITEM);
            Utils.AddNode(root, "ID_VAT_CORRECT_GLOBAL", ID_VAT_CORRECT_GLOBAL);
            Utils.AddNode(root, "VAT_RATE", VAT_RATE);
            Utils.AddNode(root, "SVAT_SUP", SVAT_SUP);
            Utils.AddNode(root, "SUM_SUP", SUM_SUP);
            Utils.AddNode(root, "SVAT_SAL", SVAT_SAL);
            Utils.AddNode(root, "SUM_SAL", SUM_SAL);

        }
        [TableKeyField]
        public long ID_VAT_CORRECT_ITEM
        {
            get { return id_vat_correct_item; }
            set { id_vat_correct_item = value; }
        }
        [TableField]
        public Guid ID_VAT_CORRECT_GLOBAL
        {
            get { return id_vat_correct_global; }
            set { id_vat_correct_global = value; }
        }
        [TableField]
        public decimal VAT_RATE
        {
            get { return vat_rate; }
            set { vat_rate = value; }
        }
        [TableField]
        public decimal  SUM_SUP
        {
            get { return sum_sup; }
            set { sum_sup = value; }
        }
        [TableField] 
        public decimal SVAT_SUP
        {
            set { svat_sup = value; }
            // Extracts the VAT included in a gross sum, e.g. sum 120 at rate 20 gives 120*20/120 =
            // 20, and caches it. Any setter value is replaced on the next read. A rate of -100
            // divides by zero.
            get { return svat_sup = sum_sup*vat_rate/(100 + vat_rate); }
        }
        [TableField] 
        public decimal SUM0_SUP
        {
            // Uses the cached svat_sup, so it is current only after SVAT_SUP has been read or set;
            // with 120 at 20 it gives 100.
            get { return sum_sup - svat_sup; }
        }

        [TableField] 
        public decimal SUM_SAL
        {
            get { return sum_sal; }
            set { sum_sal = value; }
        }
        [TableField] 
        public decimal SVAT_SAL
        {
            set { svat_sal = value; }
            get {return svat_sal = sum_sal*vat_rate/(100 + vat_rate); }
        }
        [TableField] 
        public decimal SUM0_SAL
        {
            // Same as SUM0_SUP: it reads the cached svat_sal, which is refreshed only by the
            // SVAT_SAL getter or setter.
            get { return sum_sal - svat_sal; }
        }
        [TableField]
        public decimal SUMM
        {
            get { return summ; }
            set { summ = value; }
        }
    }
    [Serializable]
    public class VAT_CORRECT:DocumentBase
    {
        private long id_store;
        private decimal sum_sal;
        private List<VAT_CORRECT_ITEM> list=new List<VAT_CORRECT_ITEM>();
        /// <summary>
        /// Passes the document type name to the base class.
        /// </summary>
        public VAT_CORRECT():base("VAT_CORRECT"){}
        public override void ToXml(XmlNode root)
        {
            // Base fields are written first so they precede this document's own fields.
            base.ToXml(root);
            Utils.AddNode(root, "ID_STORE", ID_STORE);
            Utils.AddNode(root, "SUM_SAL", SUM_SAL);
            Utils.AddNode(root, "ITEMS", (string)null);
            foreach (var vatCorrectItem in list)
            {
                var item_node = Utils.AddNode(root, "ITEM", (string)null);
                vatCorrectItem.ToXml(item_node);
            }

        }
        /// <summary>
        /// Returns the live list, so callers add and remove items directly.
        /// </summary>
        public List<VAT_CORRECT_ITEM>Items
        {
            get { return list; }
        }
        [TableField]
        public long ID_STORE
        {
            get { return id_store; }
            set { id_store = value; }
        }

        [TableField]
        public decimal SUM_SAL
        {
            get { return sum_sal; }
            set { sum_sal = value; }
        }
    }
}
