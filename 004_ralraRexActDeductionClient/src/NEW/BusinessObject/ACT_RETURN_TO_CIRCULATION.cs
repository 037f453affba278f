using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.ActDeduction.Client.NEW.BusinessObject
{
    /// <summary>
    /// Акт возврата в оборот: returns to circulation goods written off by an act of deduction (its
    /// base document, ID_DOCUMENT_GLOBAL_BASE). Its lines take the lots and marking codes of that act.
    /// </summary>
    public class ACT_RETURN_TO_CIRCULATION : IBusinessObject, IReserveDoc
    {
        private readonly ValidatableList<ACT_RETURN_TO_CIRCULATION_ITEM> items;
        public ValidationHandler ValidateItem;

        public ACT_RETURN_TO_CIRCULATION()
        {
            // Each new act gets its own global id at once: its lines are loaded and reserved under it
            // before the first save.
            ID_ACT_RETURN_TO_CIRCULATION_GLOBAL = Guid.NewGuid();
            items = new ValidatableList<ACT_RETURN_TO_CIRCULATION_ITEM>(OnValidateItem);
        }

        [TableField]
        public Guid ID_ACT_RETURN_TO_CIRCULATION_GLOBAL { get; set; }

        [TableField]
        public string MNEMOCODE { get; set; }

        [TableField]
        public DateTime DOCUMENT_DATE { get; set; }

        [TableField]
        public string COMMENT { get; set; }

        [TableField]
        public long ID_STORE { get; set; }

        [TableField]
        public string DOCUMENT_STATE { get; set; }

        /// <summary>
        /// The act of deduction the goods are returned from.
        /// </summary>
        [TableField]
        public Guid ID_DOCUMENT_GLOBAL_BASE { get; set; }

        /// <summary>
        /// Code of the base act's write-off reason (for the national tracking system).
        /// </summary>
        [TableField]
        public int DEDUCTION_REASON_CODE { get; set; }

        /// <summary>
        /// The base act of deduction: its numeric id, document type (20, act of deduction) and the
        /// name shown for it on the form.
        /// </summary>
        [TableField]
        public long ID_DOCUMENT_BASE { get; set; }

        [TableField]
        public long ID_DOCUMENT_TYPE_BASE { get; set; }

        [TableField]
        public string ID_DOCUMENT_NAME_BASE { get; set; }

        [TableField]
        public string DEDUCTION_REASON_NAME { get; set; }

        public long RowId
        {
            get { return 0; }
        }

        public Guid RowGuid
        {
            get { return ID_ACT_RETURN_TO_CIRCULATION_GLOBAL; }
        }

        public string RowText
        {
            get { return MNEMOCODE; }
        }

        public ValidatableList<ACT_RETURN_TO_CIRCULATION_ITEM> Items
        {
            get { return items; }
        }

        private void OnValidateItem(object sender, ValidationArgs e)
        {
            if (ValidateItem != null)
                ValidateItem(sender, e);
        }

        Guid IReserveDoc.IdDocGlobal
        {
            get { return ID_ACT_RETURN_TO_CIRCULATION_GLOBAL; }
        }

        List<IReserveDocItem> IReserveDoc.Items
        {
            get { return Items.ConvertAll<IReserveDocItem>(x => x); }
        }

        /// <summary>
        /// Writes the header into root and each line into its own ITEM node.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_ACT_RETURN_TO_CIRCULATION_GLOBAL", ID_ACT_RETURN_TO_CIRCULATION_GLOBAL);
            Utils.AddNode(root, "MNEMOCODE", MNEMOCODE);
            Utils.AddNode(root, "DOCUMENT_DATE", DOCUMENT_DATE);
            Utils.AddNode(root, "COMMENT", COMMENT);
            Utils.AddNode(root, "ID_STORE", ID_STORE);
            if (ID_DOCUMENT_GLOBAL_BASE != Guid.Empty)
                Utils.AddNode(root, "ID_DOCUMENT_GLOBAL_BASE", ID_DOCUMENT_GLOBAL_BASE);
            foreach (var item in items)
                item.ToXml(Utils.AddNode(root, "ITEM"));
        }
    }
}
