/*
 * Models a document header: contract, contractor, state, date, number and comment, plus a
 * validatable list of PURCHASE_CONTRACT_REBIND_ITEM lines. ToXml writes only the header fields
 * that are set and does not serialize the items. Each item's validation is routed through
 * OnValidateItem to the public ValidateItem handler, which callers attach. Through IContractsDoc
 * the document reports its type as PurshaseContractsRebind and gives its date and its items as
 * IContractsGoodsDocItem. It reports zero for the supplier, store, payer and consignee ids.
 */
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client;
using ralraRex.MetaData.Core;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Xml;

namespace ralraRex.Contracts.BusinessObjects
{
    public class PURCHASE_CONTRACT_REBIND : IBusinessObject, IContractsDoc
    {
        private Guid id_purchase_contract_rebind;
        private Guid id_contract;
        private long id_contractor;
        private string doc_state;
        private DateTime doc_date;
        private string doc_num;
        private string comment;
        private long id_contractor_self;

        public Guid ID_PURCHASE_CONTRACT_REBIND
        {
            get { return id_purchase_contract_rebind; }
            set { id_purchase_contract_rebind = value; }
        }
        public Guid ID_CONTRACT
        {
            get { return id_contract; }
            set { id_contract = value; }
        }
        public string DOC_STATE
        {
            get { return doc_state; }
            set { doc_state = value; }
        }
        public DateTime DOC_DATE
        {
            get { return doc_date; }
            set { doc_date = value; }
        }
        public string DOC_NUM
        {
            get { return doc_num; }
            set { doc_num = value; }
        }
        public string COMMENT
        {
            get { return comment; }
            set { comment = value; }
        }
        public long ID_CONTRACTOR
        {
            get { return id_contractor; }
            set { id_contractor = value; }
        }
        public long ID_CONTRACTOR_SELF
        {
			get { return id_contractor_self; }
			set { id_contractor_self = value; }
		}
        public void ToXml(XmlNode root)
        {
            if (id_purchase_contract_rebind != Guid.Empty)
                Utils.AddNode(root, "ID_PURCHASE_CONTRACT_REBIND", id_purchase_contract_rebind);
            if (id_contract != Guid.Empty)
                Utils.AddNode(root, "ID_CONTRACT", id_contract);
            // DOC_DATE is written only when it lies strictly inside the SQL datetime range. A
            // default DateTime (year 1) is therefore left out, and so are the exact SqlDateTime
            // bounds.
            if (SqlDateTime.MinValue.Value < doc_date && doc_date < SqlDateTime.MaxValue.Value)
                Utils.AddNode(root, "DOC_DATE", doc_date);
            // A comment made only of whitespace counts as absent. When a comment is written, it
            // keeps its original untrimmed text.
            if (comment != null && !string.IsNullOrEmpty(comment.Trim()))
                Utils.AddNode(root, "COMMENT", comment);
            // A contractor id of zero or below is omitted.
            if(id_contractor > 0)
                Utils.AddNode(root, "ID_CONTRACTOR", id_contractor);
        }
        #region ValidatableList
        private ValidatableList<PURCHASE_CONTRACT_REBIND_ITEM> items;

        public PURCHASE_CONTRACT_REBIND()
        {
            // The list gets OnValidateItem at construction rather than the handler itself.
            // ValidateItem can therefore be assigned or replaced later and still be reached by
            // item validation.
            items = new ValidatableList<PURCHASE_CONTRACT_REBIND_ITEM>(OnValidateItem);
        }

        public ValidatableList<PURCHASE_CONTRACT_REBIND_ITEM> Items
        {
            get { return items; }
        }

        /// <summary>
        /// A public delegate field. While it is null, OnValidateItem drops validation calls without
        /// raising anything.
        /// </summary>
        public ValidationHandler ValidateItem;

        protected void OnValidateItem(object sender, ValidationArgs e)
        {
            if (ValidateItem != null)
                ValidateItem(sender, e);
        }
        #endregion

        #region IRow
        public Guid RowGuid
        {
            get { return id_purchase_contract_rebind; }
        }

        public long RowId
        {
            // RowId is always 0 for this document, so rows are keyed by RowGuid.
            get { return 0L; }
        }

        public string RowText
        {
            get { return doc_num; }
        }
        #endregion

        #region IContractsDoc
        /// <summary>
        /// A shared static delegate used by every IContractsDoc.Items call. The cast holds because
        /// the item class implements IContractsGoodsDocItem.
        /// </summary>
        private static Converter<PURCHASE_CONTRACT_REBIND_ITEM, IContractsGoodsDocItem> ForIContractsDocGeneric = delegate(PURCHASE_CONTRACT_REBIND_ITEM i) { return (IContractsGoodsDocItem)i; };

        List<IContractsGoodsDocItem> IContractsDoc.Items
        {
            // ConvertAll builds a new list on each call, so adding to or removing from the
            // returned list does not change Items.
            get { return items.ConvertAll(ForIContractsDocGeneric); }
        }

        /// <summary>
        /// This document carries no supplier, store, payer or consignee, so each of these ids
        /// reports 0.
        /// </summary>
        long IContractsDoc.IdSupplier
        {
            get { return 0L; }
        }

        long IContractsDoc.IdStore
        {
            get { return 0L; }
        }

        long IContractsDoc.IdPayer
        {
            get { return 0L; }
        }

        long IContractsDoc.IdConsignee
        {
            get { return 0L; }
        }

        ContractsDocumentType IContractsDoc.DocumentType
        {
            get { return ContractsDocumentType.PurshaseContractsRebind; }
        }

        DateTime IContractsDoc.DocDate
        {
            get { return DOC_DATE; }
        }
        #endregion
    }
}
