/*
 * Holds the header of a summary inventory document (contractor, store, supplier and sale sums with
 * VAT, a full-inventory flag and the owning inventory session) together with the list of statement
 * rows it groups. ToXml writes the base document fields first, then this document's table fields,
 * then one ITEMS element per row that carries only the row's Guid; the business layer wraps this
 * output and passes it to the save procedure. The row list is given OnValidateItem, which passes
 * validation requests on to whatever handler is attached to the public ValidateItem field.
 */
using System;
using System.Xml;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Document;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Inventory.Client.InventorySved
{
    [Serializable]
    public class INVENTORY_SVED : DocumentBase, ITableEditorItem
    {
        #region Class memebers

        /// <summary>
        /// Statement rows of this summary; the list instance is never replaced, so loading appends
        /// to it with AddRange, and ToXml writes only each row's Guid.
        /// </summary>
        private readonly ValidatableList<InventoryVedRowItem> items;
        /// <summary>
        /// Starts as an empty string rather than null for a newly created document.
        /// </summary>
        private string contractor = "";
        private long id_contractor;
        private long id_store;
        private decimal svat_sup;
        private decimal sum_sup;
        private decimal svat_sal;
        private decimal sum_sal;
        private bool full;
        private Guid id_inventory_session_global;
        private string store_name;
        private decimal diff_with_nds;
        private decimal diff;
        private decimal vat_sum_sup;
        /// <summary>
        /// Nullable; while null, ToXml leaves out the DOC_MOV_ALG_VER element entirely.
        /// </summary>
        private short? _docMovAlgVer;

        #endregion

        public INVENTORY_SVED() : base("INVENTORY_SVED")
        {
            // The list receives OnValidateItem, so validation raised through the list reaches this
            // document's ValidateItem handler.
            items = new ValidatableList<InventoryVedRowItem>(OnValidateItem);
        }

        #region Overriden methods

        /// <summary>
        /// Сериализация элемента DOCUMENT
        /// </summary>
        /// <param name="root">Корневой узел для сериализации документа - ROW</param>
        public override void ToXml(XmlNode root)
        {
            // Base fields go first, so they come before the fields below inside the same ROW node.
            base.ToXml(root);

            Utils.AddNode(root, "ID_CONTRACTOR", ID_CONTRACTOR);
            Utils.AddNode(root, "CONTRACTOR", CONTRACTOR);
            Utils.AddNode(root, "ID_STORE", ID_STORE);

            Utils.AddNode(root, "SVAT_SUP", SVAT_SUP);
            Utils.AddNode(root, "SUM_SUP", SUM_SUP);
            Utils.AddNode(root, "SVAT_SAL", SVAT_SAL);
            Utils.AddNode(root, "SUM_SAL", SUM_SAL);

            Utils.AddNode(root, "FULL", FULL);

            Utils.AddNode(root, "ID_INVENTORY_SESSION_GLOBAL", ID_INVENTORY_SESSION_GLOBAL);
            // Written only when a value is set; a document with no version emits no element for
            // it.
            if (DOC_MOV_ALG_VER != null)
                Utils.AddNode(root, "DOC_MOV_ALG_VER", DOC_MOV_ALG_VER.Value);

            // Each row becomes its own ITEMS element holding ID_DOCUMENT_GLOBAL, so two rows give
            // two sibling ITEMS elements. No other row field is serialized.
            foreach (var item in items)
            {
                var tempNode = Utils.AddNode(root, "ITEMS", null);
                Utils.AddNode(tempNode, "ID_DOCUMENT_GLOBAL", item.Guid);
            }
        }

        #endregion

        [TableField]
        public Guid ID_INVENTORY_SESSION_GLOBAL
        {
            get { return id_inventory_session_global; }
            set { id_inventory_session_global = value; }
        }

        [TableField]
        public long ID_CONTRACTOR
        {
            get { return id_contractor; }
            set { id_contractor = value; }
        }

        [TableField]
        public string CONTRACTOR
        {
            get { return contractor; }
            set { contractor = value; }
        }

        [TableField]
        public long ID_STORE
        {
            get { return id_store; }
            set { id_store = value; }
        }

        [TableField]
        public decimal SVAT_SUP
        {
            get { return svat_sup; }
            set { svat_sup = value; }
        }

        [TableField]
        public decimal SUM_SUP
        {
            get { return sum_sup; }
            set { sum_sup = value; }
        }

        [TableField]
        public decimal SVAT_SAL
        {
            get { return svat_sal; }
            set { svat_sal = value; }
        }

        [TableField]
        public decimal SUM_SAL
        {
            get { return sum_sal; }
            set { sum_sal = value; }
        }

        [TableField]
        public bool FULL
        {
            get { return full; }
            set { full = value; }
        }

        public ValidatableList<InventoryVedRowItem> Items
        {
            get { return items; }
        }

        /// <summary>
        /// STORE_NAME, DIFF_WITH_NDS, DIFF and VAT_SUM_SUP carry no [TableField] mark and are not
        /// written by ToXml.
        /// </summary>
        public string STORE_NAME
        {
            get { return store_name; }
            set { store_name = value; }
        }

        /// <summary>
        /// Public delegate field that starts as null; while it stays null, row validation forwarded
        /// by OnValidateItem does nothing.
        /// </summary>
        public ValidationHandler ValidateItem;

        public decimal DIFF_WITH_NDS
        {
            get { return diff_with_nds; }
            set { diff_with_nds = value; }
        }

        public decimal DIFF
        {
            get { return diff; }
            set { diff = value; }
        }

        public decimal VAT_SUM_SUP
        {
            get { return vat_sum_sup; }
            set { vat_sum_sup = value; }
        }

        public short? DOC_MOV_ALG_VER
        {
            get { return _docMovAlgVer; }
            set { _docMovAlgVer = value; }
        }

        /// <summary>
        /// Re-raises the list's validation with this document as the sender, and only when a
        /// handler is attached.
        /// </summary>
        private void OnValidateItem(object sender, ValidationArgs e)
        {
            if (ValidateItem != null)
            {
                ValidateItem(this, e);
            }
        }
    }
}
