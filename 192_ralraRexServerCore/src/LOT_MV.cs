/*
 * Holds one lot record as plain fields behind get/set properties, with no checks or derived values
 * of its own. LOT_MV_BL fills instances through SqlLoader<LOT_MV> over "MV_LOT". The properties
 * carry TableKeyField on ID_LOT and TableField on the rest. ToXml writes every property, in a
 * fixed order, as a child of a node the caller supplies. ToString builds a short label from the
 * barcode, goods name and scale name. Each setter stores its value exactly as given, so the object
 * is only as consistent as whoever fills it.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Server;

namespace ralraRex.Server.Core
{
    #region BEGIN ralraRex_LOT
    /// <summary>
    /// Marked Serializable, so a formatter copies the private fields below rather than the
    /// properties; every field type used here is itself serializable.
    /// </summary>
    [Serializable]
    public class LOT_MV
    {
        /// <summary>
        /// These backing fields map one-to-one onto the upper-case properties below, and only those
        /// setters write to them.
        /// </summary>
        private Int64 id_lot;
        /// <summary>
        /// LOT_MV_BL.Load(Guid) finds a lot by this value through a text filter on ID_LOT_GLOBAL.
        /// </summary>
        private Guid id_lot_global;
        /// <summary>
        /// Unlike the Int64 ids around them, the parent and document references are kept as
        /// strings, so no numeric conversion happens for them here.
        /// </summary>
        private string id_parent;
        private string lot_name;
        /// <summary>
        /// The Int64 references to store, goods, supplier, producer, series and scaling ratio hold
        /// 0 until set, and nothing in this class checks them.
        /// </summary>
        private Int64 id_store;
        private Int64 id_goods;
        private Int64 id_supplier;
        private Int64 id_producer;
        private Int64 id_series;
        private Int64 id_scaling_ratio;
        /// <summary>
        /// ToString puts the barcode text first; it can be null, in which case the label starts
        /// with the colon.
        /// </summary>
        private string internal_barcode;
        private Int64 id_table;
        private string id_document;
        private string id_document_item;
        /// <summary>
        /// The explicit 0 initialisers match the decimal and int defaults, so a freshly built
        /// object reports zero quantities and prices.
        /// </summary>
        private decimal quantity_rem            = 0;
        private decimal quantity_add            = 0;
        private decimal quantity_sub            = 0;
        private decimal quantity_res            = 0;
        /// <summary>
        /// The _PROD, _SUP and _SAL groups each pair an int VAT_ value with two decimal amounts,
        /// PRICE_ and PVAT_. Nothing in this class derives one from another, so all three are
        /// stored independently.
        /// </summary>
        private int     vat_prod                = 0;
        private decimal price_prod              = 0;
        private decimal pvat_prod               = 0;
        private int     vat_sup                 = 0;
        private decimal price_sup               = 0;
        private decimal pvat_sup                = 0;
        private int     vat_sal                 = 0;
        private decimal price_sal               = 0;
        private decimal pvat_sal                = 0;
        /// <summary>
        /// These display names are carried alongside the ids. GOODS_NAME, together with SCALE_NAME,
        /// also feeds ToString.
        /// </summary>
        private string goods_name;
        /// <summary>
        /// NUMERATOR and DENOMINATOR start at 0 and are only stored. A caller that divides by
        /// DENOMINATOR must handle the 0 it holds until it is set.
        /// </summary>
        private int numerator                   = 0;
        private int denominator                 = 0;
        private string scale_name;
        private string store_name;
        private string series_number;
        /// <summary>
        /// A DateTime cannot be null, so a lot whose date was never assigned carries
        /// DateTime.MinValue, and ToXml writes that value like any other.
        /// </summary>
        private DateTime best_before;
        
        /// <summary>
        /// Appends one child element per property under root through Utils.AddNode, each named like
        /// its column. How each value becomes text is decided by AddNode for each value type: long,
        /// Guid, string, decimal, int and DateTime.
        /// </summary>
        public void ToXml(XmlDocument doc, XmlNode root)
        {
            // Element order follows the order of these calls. A new property must also get a line
            // here, or it will be missing from the XML.
            ralraRex.MetaData.Core.Utils.AddNode(root, "ID_LOT", this.ID_LOT);
            ralraRex.MetaData.Core.Utils.AddNode(root, "ID_LOT_GLOBAL", this.ID_LOT_GLOBAL);
            ralraRex.MetaData.Core.Utils.AddNode(root, "ID_PARENT", this.ID_PARENT);
            ralraRex.MetaData.Core.Utils.AddNode(root, "LOT_NAME", this.LOT_NAME);
            ralraRex.MetaData.Core.Utils.AddNode(root, "ID_STORE", this.ID_STORE);
            ralraRex.MetaData.Core.Utils.AddNode(root, "ID_GOODS", this.ID_GOODS);
            ralraRex.MetaData.Core.Utils.AddNode(root, "ID_SUPPLIER", this.ID_SUPPLIER);
            ralraRex.MetaData.Core.Utils.AddNode(root, "ID_PRODUCER", this.ID_PRODUCER);
            ralraRex.MetaData.Core.Utils.AddNode(root, "ID_SERIES", this.ID_SERIES);
            ralraRex.MetaData.Core.Utils.AddNode(root, "ID_SCALING_RATIO", this.ID_SCALING_RATIO);
            ralraRex.MetaData.Core.Utils.AddNode(root, "INTERNAL_BARCODE", this.INTERNAL_BARCODE);
            ralraRex.MetaData.Core.Utils.AddNode(root, "ID_TABLE", this.ID_TABLE);
            ralraRex.MetaData.Core.Utils.AddNode(root, "ID_DOCUMENT", this.ID_DOCUMENT);
            ralraRex.MetaData.Core.Utils.AddNode(root, "ID_DOCUMENT_ITEM", this.ID_DOCUMENT_ITEM);
            ralraRex.MetaData.Core.Utils.AddNode(root, "QUANTITY_REM", this.QUANTITY_REM);
            ralraRex.MetaData.Core.Utils.AddNode(root, "QUANTITY_ADD", this.QUANTITY_ADD);
            ralraRex.MetaData.Core.Utils.AddNode(root, "QUANTITY_SUB", this.QUANTITY_SUB);
            ralraRex.MetaData.Core.Utils.AddNode(root, "QUANTITY_RES", this.QUANTITY_RES);
            ralraRex.MetaData.Core.Utils.AddNode(root, "VAT_PROD", this.VAT_PROD);
            ralraRex.MetaData.Core.Utils.AddNode(root, "PRICE_PROD", this.PRICE_PROD);
            ralraRex.MetaData.Core.Utils.AddNode(root, "PVAT_PROD", this.PVAT_PROD);
            ralraRex.MetaData.Core.Utils.AddNode(root, "VAT_SUP", this.VAT_SUP);
            ralraRex.MetaData.Core.Utils.AddNode(root, "PRICE_SUP", this.PRICE_SUP);
            ralraRex.MetaData.Core.Utils.AddNode(root, "PVAT_SUP", this.PVAT_SUP);
            ralraRex.MetaData.Core.Utils.AddNode(root, "VAT_SAL", this.VAT_SAL);
            ralraRex.MetaData.Core.Utils.AddNode(root, "PRICE_SAL", this.PRICE_SAL);
            ralraRex.MetaData.Core.Utils.AddNode(root, "PVAT_SAL", this.PVAT_SAL);
            ralraRex.MetaData.Core.Utils.AddNode(root, "GOODS_NAME", this.GOODS_NAME);
            ralraRex.MetaData.Core.Utils.AddNode(root, "NUMERATOR", this.NUMERATOR);
            ralraRex.MetaData.Core.Utils.AddNode(root, "DENOMINATOR", this.DENOMINATOR);
            ralraRex.MetaData.Core.Utils.AddNode(root, "SCALE_NAME", this.SCALE_NAME);
            ralraRex.MetaData.Core.Utils.AddNode(root, "STORE_NAME", this.STORE_NAME);
            ralraRex.MetaData.Core.Utils.AddNode(root, "SERIES_NUMBER", this.SERIES_NUMBER);
            ralraRex.MetaData.Core.Utils.AddNode(root, "BEST_BEFORE", this.BEST_BEFORE);
        }

        /// <summary>
        /// This is the only TableKeyField in the class. Adding a column means adding a field, a
        /// property with its attribute, and a ToXml line.
        /// </summary>
        [ralraRex.MetaData.Core.TableKeyField]
        public Int64 ID_LOT
        {
            get { return id_lot; }
            set { id_lot = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public Guid ID_LOT_GLOBAL
        {
            get { return id_lot_global; }
            set { id_lot_global = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public string ID_PARENT
        {
            get { return id_parent; }
            set { id_parent = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public string LOT_NAME
        {
            get { return lot_name; }
            set { lot_name = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public Int64 ID_STORE
        {
            get { return id_store; }
            set { id_store = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public Int64 ID_GOODS
        {
            get { return id_goods; }
            set { id_goods = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public Int64 ID_SUPPLIER
        {
            get { return id_supplier; }
            set { id_supplier = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public Int64 ID_PRODUCER
        {
            get { return id_producer; }
            set { id_producer = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public Int64 ID_SERIES
        {
            get { return id_series; }
            set { id_series = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public Int64 ID_SCALING_RATIO
        {
            get { return id_scaling_ratio; }
            set { id_scaling_ratio = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public string INTERNAL_BARCODE
        {
            get { return internal_barcode; }
            set { internal_barcode = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public Int64 ID_TABLE
        {
            get { return id_table; }
            set { id_table = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public string ID_DOCUMENT
        {
            get { return id_document; }
            set { id_document = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public string ID_DOCUMENT_ITEM
        {
            get { return id_document_item; }
            set { id_document_item = value; }
        }
        /// <summary>
        /// No property here is computed from another, so changing one of the four quantities leaves
        /// the other three as they were.
        /// </summary>
        [ralraRex.MetaData.Core.TableField]
        public decimal QUANTITY_REM
        {
            get { return quantity_rem; }
            set { quantity_rem = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public decimal QUANTITY_ADD
        {
            get { return quantity_add; }
            set { quantity_add = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public decimal QUANTITY_SUB
        {
            get { return quantity_sub; }
            set { quantity_sub = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public decimal QUANTITY_RES
        {
            get { return quantity_res; }
            set { quantity_res = value; }
        }
        /// <summary>
        /// VAT_ properties are int while their PVAT_ partners are decimal. Changing either type
        /// changes which AddNode overload ToXml calls.
        /// </summary>
        [ralraRex.MetaData.Core.TableField]
        public int     VAT_PROD
        {
            get { return vat_prod; }
            set { vat_prod = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public decimal PRICE_PROD
        {
            get { return price_prod; }
            set { price_prod = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public decimal PVAT_PROD
        {
            get { return pvat_prod; }
            set { pvat_prod = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public int     VAT_SUP
        {
            get { return vat_sup; }
            set { vat_sup = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public decimal PRICE_SUP
        {
            get { return price_sup; }
            set { price_sup = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public decimal PVAT_SUP
        {
            get { return pvat_sup; }
            set { pvat_sup = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public int     VAT_SAL
        {
            get { return vat_sal; }
            set { vat_sal = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public decimal PRICE_SAL
        {
            get { return price_sal; }
            set { price_sal = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public decimal PVAT_SAL
        {
            get { return pvat_sal; }
            set { pvat_sal = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public string GOODS_NAME
        {
            get { return goods_name; }
            set { goods_name = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public int NUMERATOR
        {
            get { return numerator; }
            set { numerator = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public int DENOMINATOR
        {
            get { return denominator; }
            set { denominator = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public string SCALE_NAME
        {
            get { return scale_name; }
            set { scale_name = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public string STORE_NAME
        {
            get { return store_name; }
            set { store_name = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public string SERIES_NUMBER
        {
            get { return series_number; }
            set { series_number = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public DateTime BEST_BEFORE
        {
            get { return best_before; }
            set { best_before = value; }
        }

        /// <summary>
        /// Gives a short label in the form barcode, colon, goods name, comma, scale name.
        /// </summary>
        public override string ToString()
        {
            // string.Format writes a null argument as nothing. A lot with barcode "A1", goods
            // "Salt" and no scale name therefore gives "A1: Salt, ".
            string res = string.Format("{0}: {1}, {2}", internal_barcode, goods_name, scale_name);
            return res;
        }
}
    #endregion
}
