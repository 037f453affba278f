using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using ralraRex.ActReturnBuyerPlugin.BusinessObjects;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject
{
    /// <summary>
    /// Акт возврата от покупателя: the buyer (ID_BUYER) returns goods to a store (ID_STORE), usually
    /// against a base document (a cheque or an outgoing invoice, ID_DOCUMENT_BASE_GLOBAL). Its lines
    /// are ACT_RETURN_FROM_BUYER_ITEM; each line's supplier contract is checked through its own
    /// contract document (GetContractsDoc).
    /// </summary>
    public class ACT_RETURN_FROM_BUYER : IBusinessObject, IContractsDoc, ralraRex.Pricing.Compilation.IPricingEnvironment
    {
        private readonly ValidatableList<ACT_RETURN_FROM_BUYER_ITEM> items;
        private readonly List<ActReturn2BuyerContractsDoc> contractsDocs = new List<ActReturn2BuyerContractsDoc>();
        public ValidationHandler ValidateItem;

        public ACT_RETURN_FROM_BUYER()
        {
            ID_ACT_RETURN_FROM_BUYER_GLOBAL = Guid.NewGuid();
            items = new ValidatableList<ACT_RETURN_FROM_BUYER_ITEM>(OnValidateItem);
            items.ListChanged += OnItemsChanged;
        }

        [TableField]
        public long ID_ACT_RETURN_FROM_BUYER { get; set; }

        [TableField]
        public Guid ID_ACT_RETURN_FROM_BUYER_GLOBAL { get; set; }

        [TableField]
        public string MNEMOCODE { get; set; }

        [TableField]
        public DateTime DOC_DATE { get; set; }

        [TableField]
        public string DOC_STATE { get; set; }

        [TableField]
        public long ID_STORE { get; set; }

        /// <summary>
        /// Own contractor (the store's owner) that takes the goods back.
        /// </summary>
        [TableField]
        public long ID_CONTRACTOR { get; set; }

        [TableField]
        public long ID_BUYER { get; set; }

        [TableField]
        public long ID_PRICING_PRICING_MODEL { get; set; }

        /// <summary>
        /// The cheque or outgoing invoice the goods were sold by; Guid.Empty without one.
        /// </summary>
        [TableField]
        public Guid ID_DOCUMENT_BASE_GLOBAL { get; set; }

        [TableField]
        public Guid ID_CONTRACTS_GLOBAL { get; set; }

        [TableField]
        public DateTime INCOMING_BILL_DATE { get; set; }

        [TableField]
        public string COMMENT { get; set; }

        /// <summary>
        /// The return goes by the buyer's letter of trust: its quantities are fixed by the letter.
        /// </summary>
        [TableField("HAS_TRUST_LETTER")]
        public bool HasTrustLetter { get; set; }

        public ValidatableList<ACT_RETURN_FROM_BUYER_ITEM> Items
        {
            get { return items; }
        }

        /// <summary>
        /// The act prices its lines in the return-from-buyer cycle (ActReturnFromBuyerItemCalculator
        /// takes the act as its environment).
        /// </summary>
        ralraRex.Pricing.Compilation.PricingSourceType ralraRex.Pricing.Compilation.IPricingEnvironment.PricingSource
        {
            get { return ralraRex.Pricing.Compilation.PricingSourceType.ReturnFromBuyer; }
        }

        long IBusinessObject.RowId
        {
            get { return ID_ACT_RETURN_FROM_BUYER; }
        }

        Guid IBusinessObject.RowGuid
        {
            get { return ID_ACT_RETURN_FROM_BUYER_GLOBAL; }
        }

        string IBusinessObject.RowText
        {
            get { return MNEMOCODE; }
        }

        /// <summary>
        /// The contract document of the item's supplier and contract: lines with the same pair share
        /// one, loaded once. A line whose supplier or contract changed moves to the matching one, which
        /// then needs validation again.
        /// </summary>
        public ActReturn2BuyerContractsDoc GetContractsDoc(ACT_RETURN_FROM_BUYER_ITEM item)
        {
            var doc = contractsDocs.Find(d => d.IdContractsGlobal == item.ID_CONTRACTS_GLOBAL && d.IdSupplier == item.ID_SUPPLIER);
            if (doc == null)
            {
                doc = new ActReturn2BuyerContractsDoc();
                doc.DocDate = DOC_DATE;
                doc.IdSupplier = item.ID_SUPPLIER;
                doc.IdContractsGlobal = item.ID_CONTRACTS_GLOBAL;
                doc.IdStore = ID_STORE;
                doc.LoadContract();
                contractsDocs.Add(doc);
            }

            if (!doc.Items.Contains(item))
            {
                RemoveFromContractsDocs(item);
                doc.Items.Add(item);
                doc.ValidationNeeded = true;
                doc.Errors.Clear();
            }

            return doc;
        }

        private void RemoveFromContractsDocs(ACT_RETURN_FROM_BUYER_ITEM item)
        {
            foreach (var d in contractsDocs)
            {
                if (d.Items.Remove(item))
                {
                    d.ValidationNeeded = true;
                }
            }
            contractsDocs.RemoveAll(d => d.Items.Count == 0);
        }

        private void OnItemsChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.Reset:
                    contractsDocs.Clear();
                    break;
                case ListChangedType.ItemDeleted:
                    // Raised before the line leaves the list.
                    RemoveFromContractsDocs(items[e.NewIndex]);
                    break;
            }
        }

        private void OnValidateItem(object sender, ValidationArgs e)
        {
            if (ValidateItem != null)
                ValidateItem(this, e);
        }

        /// <summary>
        /// Writes the header into root (the lines are written by the caller, one ITEM node each).
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_ACT_RETURN_FROM_BUYER_GLOBAL", ID_ACT_RETURN_FROM_BUYER_GLOBAL);
            Utils.AddNode(root, "MNEMOCODE", MNEMOCODE);
            Utils.AddNode(root, "DOC_DATE", DOC_DATE);
            Utils.AddNode(root, "ID_STORE", ID_STORE);
            Utils.AddNode(root, "ID_CONTRACTOR", ID_CONTRACTOR);
            Utils.AddNode(root, "ID_BUYER", ID_BUYER);
            Utils.AddNode(root, "ID_PRICING_PRICING_MODEL", ID_PRICING_PRICING_MODEL);
            Utils.AddNode(root, "COMMENT", COMMENT);
            if (ID_DOCUMENT_BASE_GLOBAL != Guid.Empty)
                Utils.AddNode(root, "ID_DOCUMENT_BASE_GLOBAL", ID_DOCUMENT_BASE_GLOBAL);
            if (ID_CONTRACTS_GLOBAL != Guid.Empty)
                Utils.AddNode(root, "ID_CONTRACTS_GLOBAL", ID_CONTRACTS_GLOBAL);
            if (INCOMING_BILL_DATE != DateTime.MinValue)
                Utils.AddNode(root, "INCOMING_BILL_DATE", Utils.GetSqlDate(INCOMING_BILL_DATE));
        }

        #region IContractsDoc

        long IContractsDoc.IdSupplier
        {
            get { return 0; }
        }

        long IContractsDoc.IdPayer
        {
            get { return ID_BUYER; }
        }

        long IContractsDoc.IdConsignee
        {
            get { return ID_CONTRACTOR; }
        }

        long IContractsDoc.IdStore
        {
            get { return ID_STORE; }
        }

        ContractsDocumentType IContractsDoc.DocumentType
        {
            get { return ContractsDocumentType.ReturnFromBuyer; }
        }

        DateTime IContractsDoc.DocDate
        {
            get { return DOC_DATE; }
        }

        List<IContractsGoodsDocItem> IContractsDoc.Items
        {
            get { return items.ConvertAll<IContractsGoodsDocItem>(i => i); }
        }

        #endregion
    }
}
