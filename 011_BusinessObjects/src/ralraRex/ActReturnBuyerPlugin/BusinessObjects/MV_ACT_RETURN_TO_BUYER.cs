/*
 * Models a return-to-buyer act: header fields mapped to table columns, a validatable list of line
 * items, and a grouping of those items into per-contract documents used for contract checks. Every
 * change to the item list goes through OnItemsChanged into RefreshDocContracts. That method keeps
 * contractsDoc and itemsDocsDict in step by regrouping the affected item under its pair of
 * contract global id and supplier, and it creates and loads a new group when none matches. Header
 * values such as DATE and ID_STORE_TO are copied into a group only when the group is created, so
 * they must be set before items are added. The header also implements IContractsDoc itself, and
 * ToXml writes the header and its items as XML nodes.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;

using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;
using ralraRex.Interfaces;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Contracts.Client;
using ralraRex.Contracts.BusinessObjects;

namespace ralraRex.ActReturnBuyerPlugin.BusinessObjects
{
    /// <summary>
    /// Header of the act. Fields marked TableField map to columns, TableKeyField marks the key, and
    /// DisplayName gives each property's column caption.
    /// </summary>
    [Serializable]
    public class MV_ACT_RETURN_TO_BUYER : IContractsDoc
    {
        private long id_act_return_to_buyer = 0;
        private long id_contractor_to = 0;
        private long id_store_to = 0;
        private long id_contractor_from = 0;
        private DateTime date;
        private string mnemocode = string.Empty;
        private string comment = string.Empty;
        /// <summary>
        /// The state is kept as its mnemocode string. DOC_STATE and DOCUMENT_STATE both read and
        /// write this field. Every constructor runs Clear, which replaces this null with the OPEN
        /// mnemocode.
        /// </summary>
        private string document_state = null;
        /// <summary>
        /// Initial values here are overwritten by Clear, which the constructor always calls. For
        /// example, this field and date_modified become today's date at midnight.
        /// </summary>
        private DateTime date_modified_state = DateTime.MinValue;
        private DateTime date_modified;
        private long id_user_data = 0;
        private long id_user_data_created = 0;
        private long id_table_data_document_base = 0;
        private long id_document_base = 0;
        private long id_folder = 0;
        private long id_currency = 0;
        private decimal total = 0;
        private decimal total_with_vat = 0;
        private decimal total_supplier = 0;
        private decimal total_with_vat_supplier = 0;
        private Guid id_act_return_to_buyer_global = Guid.Empty;
        private string contractor_to_name = string.Empty;
        private string contractor_from_name = string.Empty;
        private string store_name = string.Empty;
        private string document_state_description = string.Empty;
        private string edited_user_name = string.Empty;
        private string created_user_name = string.Empty;
        private string document_description = string.Empty;
        private Guid id_contracts_global;
        private long id_consignor = 0;
        /// <summary>
        /// Starts as null, but Clear sets it to an empty string. ToXml skips the node when the
        /// value is null, empty or only whitespace.
        /// </summary>
        private string incoming_number = null;
        private DateTime incoming_date;

        /// <summary>
        /// Primary key of the act. Clear resets it to 0.
        /// </summary>
        [DisplayName("ID_ACT_RETURN_TO_BUYER")]
        [TableKeyField]
        public long ID_ACT_RETURN_TO_BUYER
        {
            get { return id_act_return_to_buyer; }
            set { id_act_return_to_buyer = value; }
        }

        [TableField]
        [DisplayName("ID_CONTRACTOR_TO")]
        public long ID_CONTRACTOR_TO
        {
            get { return id_contractor_to; }
            set { id_contractor_to = value; }
        }

        [DisplayName("ID_STORE_TO")]
        [TableField]
        public long ID_STORE_TO
        {
            get { return id_store_to; }
            set { id_store_to = value; }
        }

        [DisplayName("ID_CONTRACTOR_FROM")]
        [TableField]
        public long ID_CONTRACTOR_FROM
        {
            get { return id_contractor_from; }
            set { id_contractor_from = value; }
        }

        [DisplayName("DATE")]
        [TableField]
        public DateTime DATE
        {
            get { return date; }
            set { date = value; }
        }

        [TableField]
        [DisplayName("MNEMOCODE")]
        public string MNEMOCODE
        {
            get { return mnemocode; }
            set { mnemocode = value; }
        }

        [DisplayName("COMMENT")]
        [TableField]
        public string COMMENT
        {
            get { return comment; }
            set { comment = value; }
        }

        /// <summary>
        /// Typed view of the same string stored in document_state. It has no TableField, so only
        /// DOCUMENT_STATE maps to a column.
        /// </summary>
        [DisplayName("DOCUMENT_STATE")]
        public EDocumentState DOC_STATE
        {
            // Each read parses the stored mnemocode through a new DocumentState, and each write
            // stores that wrapper's mnemocode. A value set here can therefore be read back as a
            // string through DOCUMENT_STATE.
            get { return new DocumentState(document_state).State; }
            set { document_state = new DocumentState(value).Mnemocode; }
        }

        [DisplayName("DOCUMENT_STATE")]
        [TableField]
        public string DOCUMENT_STATE
        {
            get { return document_state; }
            set { document_state = value; }
        }

        [DisplayName("DATE_MODIFIED_STATE")]
        [TableField]
        public DateTime DATE_MODIFIED_STATE
        {
            get { return date_modified_state; }
            set { date_modified_state = value; }
        }

        [DisplayName("DATE_MODIFIED")]
        [TableField]
        public DateTime DATE_MODIFIED
        {
            get { return date_modified; }
            set { date_modified = value; }
        }

        [DisplayName("ID_USER_DATA")]
        [TableField]
        public long ID_USER_DATA
        {
            get { return id_user_data; }
            set { id_user_data = value; }
        }

        [TableField]
        [DisplayName("ID_USER_DATA_CREATED")]
        public long ID_USER_DATA_CREATED
        {
            get { return id_user_data_created; }
            set { id_user_data_created = value; }
        }

        [DisplayName("ID_TABLE_DATA_DOCUMENT_BASE")]
        [TableField]
        public long ID_TABLE_DATA_DOCUMENT_BASE
        {
            get { return id_table_data_document_base; }
            set { id_table_data_document_base = value; }
        }

        [TableField]
        [DisplayName("ID_DOCUMENT_BASE")]
        public long ID_DOCUMENT_BASE
        {
            get { return id_document_base; }
            set { id_document_base = value; }
        }

        [TableField]
        [DisplayName("ID_FOLDER")]
        public long ID_FOLDER
        {
            get { return id_folder; }
            set { id_folder = value; }
        }

        [TableField]
        [DisplayName("ID_CURRENCY")]
        public long ID_CURRENCY
        {
            get { return id_currency; }
            set { id_currency = value; }
        }

        [TableField]
        [DisplayName("TOTAL")]
        public decimal TOTAL
        {
            get { return total; }
            set { total = value; }
        }

        [TableField]
        [DisplayName("TOTAL_WITH_VAT")]
        public decimal TOTAL_WITH_VAT
        {
            get { return total_with_vat; }
            set { total_with_vat = value; }
        }

        [TableField]
        [DisplayName("TOTAL_SUPPLIER")]
        public decimal TOTAL_SUPPLIER
        {
            get { return total_supplier; }
            set { total_supplier = value; }
        }

        [TableField]
        [DisplayName("TOTAL_WITH_VAT_SUPPLIER")]
        public decimal TOTAL_WITH_VAT_SUPPLIER
        {
            get { return total_with_vat_supplier; }
            set { total_with_vat_supplier = value; }
        }

        /// <summary>
        /// Alias with no TableField that shares total_supplier with TOTAL_SUPPLIER. Writing either
        /// property changes both.
        /// </summary>
        public decimal TOTAL_WITHOUT_VAT_SUPPLIER
        {
            get { return total_supplier; }
            set { total_supplier = value; }
        }

        /// <summary>
        /// Alias with no TableField that shares total with TOTAL. Assigning 10 here makes TOTAL
        /// read 10 as well.
        /// </summary>
        public decimal TOTAL_WITHOUT_VAT
        {
            get { return total; }
            set { total = value; }
        }

        [TableField]
        [DisplayName("ID_ACT_RETURN_TO_BUYER_GLOBAL")]
        public Guid ID_ACT_RETURN_TO_BUYER_GLOBAL
        {
            get { return id_act_return_to_buyer_global; }
            set { id_act_return_to_buyer_global = value; }
        }


        [DisplayName("CONTRACTOR_TO_NAME")]
        [TableField]
        public string CONTRACTOR_TO_NAME
        {
            get { return contractor_to_name; }
            set { contractor_to_name = value; }
        }

        [DisplayName("CONTRACTOR_FROM_NAME")]
        [TableField]
        public string CONTRACTOR_FROM_NAME
        {
            get { return contractor_from_name; }
            set { contractor_from_name = value; }
        }

        [DisplayName("STORE_NAME")]
        [TableField]
        public string STORE_NAME
        {
            get { return store_name; }
            set { store_name = value; }
        }

        [DisplayName("DOCUMENT_STATE_DESCRIPTION")]
        [TableField]
        public string DOCUMENT_STATE_DESCRIPTION
        {
            get { return document_state_description; }
            set { document_state_description = value; }
        }

        [DisplayName("EDITED_USER_NAME")]
        [TableField]
        public string EDITED_USER_NAME
        {
            get { return edited_user_name; }
            set { edited_user_name = value; }
        }

        [TableField]
        [DisplayName("CREATED_USER_NAME")]
        public string CREATED_USER_NAME
        {
            get { return created_user_name; }
            set { created_user_name = value; }
        }

        [TableField]
        [DisplayName("DOCUMENT_DESCRIPTION")]
        public string DOCUMENT_DESCRIPTION
        {
            get { return document_description; }
            set { document_description = value; }
        }

        [DisplayName("ID_CONTRACTS_GLOBAL")]
        [TableField]
        public Guid ID_CONTRACTS_GLOBAL
        {
            get { return id_contracts_global; }
            set { id_contracts_global = value; }
        }

        [TableField]
        [DisplayName("ID_CONSIGNOR")]
        public long ID_CONSIGNOR
        {
            get { return id_consignor; }
            set { id_consignor = value; }
        }

        [DisplayName("INCOMING_NUMBER")]
        [TableField]
        public string INCOMING_NUMBER
        {
            get { return incoming_number; }
            set { incoming_number = value; }
        }

        [TableField]
        [DisplayName("INCOMING_DATE")]
        public DateTime INCOMING_DATE
        {
            get { return incoming_date; }
            set { incoming_date = value; }
        }

        /// <summary>
        /// Callback for item validation that callers may attach. It is marked NonSerialized, so it
        /// is null after deserialization, and OnValidateItem checks for that before invoking it.
        /// </summary>
        [NonSerialized]
        public ValidationHandler ValidateItem;
        /// <summary>
        /// Created in every constructor with OnValidateItem as its validation handler, and
        /// subscribed to OnItemsChanged. Clear calls Items.Clear(), so this list must exist before
        /// Clear runs.
        /// </summary>
        protected ValidatableList<MV_ACT_RETURN_TO_BUYER_ITEM> items;
        public ValidatableList<MV_ACT_RETURN_TO_BUYER_ITEM> Items { get { return items; } }
        #region IContractsDoc
        /// <summary>
        /// Groups of items, one group per distinct pair of contract global id and supplier.
        /// RefreshDocContracts removes a group as soon as it has no items left.
        /// </summary>
        private List<ActReturn2BuyerContractsDoc> contractsDoc = new List<ActReturn2BuyerContractsDoc>();
        /// <summary>
        /// Maps each item to the group that currently holds it. RefreshDocContracts removes the
        /// entry before it adds a new one, so Add never meets the same item twice.
        /// </summary>
        private Dictionary<MV_ACT_RETURN_TO_BUYER_ITEM, ActReturn2BuyerContractsDoc> itemsDocsDict = new Dictionary<MV_ACT_RETURN_TO_BUYER_ITEM, ActReturn2BuyerContractsDoc>();
        /// <summary>
        /// Returns the contract group of an item. The dictionary indexer throws
        /// KeyNotFoundException if the item was never grouped, for example when it was not added
        /// through Items.
        /// </summary>
        public ActReturn2BuyerContractsDoc GetContractsDoc(MV_ACT_RETURN_TO_BUYER_ITEM item)
        {
            return itemsDocsDict[item];
        }
        #endregion

        /// <summary>
        /// The list is created and subscribed first, then Clear resets every field. Only after that
        /// is ID_CURRENCY set, so a new act starts with currency 1, while a later Clear sets it to
        /// 0.
        /// </summary>
        public MV_ACT_RETURN_TO_BUYER()
        {
            items = new ValidatableList<MV_ACT_RETURN_TO_BUYER_ITEM>(new ValidationHandler(this.OnValidateItem));
            items.ListChanged += OnItemsChanged;

            Clear();
            ID_CURRENCY = 1;
        }

        /// <summary>
        /// Copy constructor. It copies every header field before adding any item, so groups created
        /// while the items are added take the copied DATE and ID_STORE_TO.
        /// </summary>
        public MV_ACT_RETURN_TO_BUYER(MV_ACT_RETURN_TO_BUYER arb)
            : this()
        {
            id_act_return_to_buyer = arb.id_act_return_to_buyer;
            id_act_return_to_buyer_global = arb.id_act_return_to_buyer_global;

            id_contractor_to = arb.id_contractor_to;
            contractor_to_name = arb.contractor_to_name;

            id_contractor_from = arb.id_contractor_from;
            contractor_from_name = arb.contractor_from_name;

            id_store_to = arb.id_store_to;
            store_name = arb.store_name;

            date = arb.date;
            mnemocode = arb.mnemocode;
            comment = arb.comment;

            document_state = arb.document_state;
            document_state_description = arb.document_state_description;

            date_modified_state = arb.date_modified_state;
            date_modified = arb.date_modified;

            id_user_data = arb.id_user_data;
            edited_user_name = arb.edited_user_name;

            id_user_data_created = arb.id_user_data_created;
            created_user_name = arb.created_user_name;

            id_table_data_document_base = arb.id_table_data_document_base;
            id_document_base = arb.id_document_base;
            document_description = arb.document_description;

            id_folder = arb.id_folder;
            id_currency = arb.id_currency;
            total = arb.total;
            total_with_vat = arb.total_with_vat;
            total_supplier = arb.total_supplier;
            total_with_vat_supplier = arb.total_with_vat_supplier;

            id_consignor = arb.id_consignor;
            id_contracts_global = arb.id_contracts_global;
            incoming_number = arb.incoming_number;
            incoming_date = arb.incoming_date;

            // Replaces the list created by this() with a fresh list, handler and subscription. It
            // then fills the list with clones of the source items, so the copy never shares item
            // objects with the source.
            items = new ValidatableList<MV_ACT_RETURN_TO_BUYER_ITEM>(new ValidationHandler(this.OnValidateItem));
            items.ListChanged += OnItemsChanged;
            foreach (MV_ACT_RETURN_TO_BUYER_ITEM item in arb.Items)
            {
                items.Add((MV_ACT_RETURN_TO_BUYER_ITEM)item.Clone());
            }
        }

        /// <summary>
        /// Translates list notifications into regrouping. A Reset empties contractsDoc only. Adds
        /// and deletes pass their own kind. ItemChanged and PropertyDescriptorChanged are both
        /// treated as a change, so the item is regrouped by its current contract and supplier.
        /// </summary>
        private void OnItemsChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.Reset:
                    contractsDoc.Clear();
                    break;

                case ListChangedType.ItemAdded:
                    RefreshDocContracts(this, items[e.NewIndex], ListChangedType.ItemAdded);
                    break;

                case ListChangedType.ItemDeleted:
                    RefreshDocContracts(this, items[e.NewIndex], ListChangedType.ItemDeleted);
                    break;

                case ListChangedType.ItemChanged:
                case ListChangedType.PropertyDescriptorChanged:
                    RefreshDocContracts(this, items[e.NewIndex], ListChangedType.ItemChanged);
                    break;
            }
        }

        /// <summary>
        /// Moves one item into the right group. The item is first removed from the map and from
        /// every group, and groups left empty are dropped. A deletion stops there. An add or change
        /// then re-files the item. For example, items A and B with the same contract and supplier
        /// share one group. If B's supplier changes, B leaves that group and goes into a new one,
        /// and the old group survives because it still holds A.
        /// </summary>
        private void RefreshDocContracts(MV_ACT_RETURN_TO_BUYER obj, MV_ACT_RETURN_TO_BUYER_ITEM item, ListChangedType e)
        {
            ActReturn2BuyerContractsDoc doc;
            // A null item leaves both the groups and the map untouched.
            if (item == null)
                return;
            itemsDocsDict.Remove(item);
            foreach (ActReturn2BuyerContractsDoc d in contractsDoc)
            {
                d.Items.Remove(item);
            }
            // Drops every group left with no items, so contractsDoc never keeps empty groups.
            contractsDoc.RemoveAll(delegate(ActReturn2BuyerContractsDoc emptyDoc) { return emptyDoc.Items.Count == 0; });
            switch (e)
            {
                case ListChangedType.ItemAdded:
                case ListChangedType.ItemChanged:
                    // Matches on both the contract global id and the supplier. Two items with the
                    // same contract but different suppliers therefore land in separate groups.
                    doc = contractsDoc.Find(delegate(ActReturn2BuyerContractsDoc i) { return i.IdContractsGlobal == item.ID_CONTRACTS_GLOBAL && i.IdSupplier == item.ID_SUPPLIER; });
                    if (doc == null)
                    {
                        // A new group takes the header's DATE and ID_STORE_TO as they are at this
                        // moment. Later header edits do not reach groups that already exist.
                        doc = new ActReturn2BuyerContractsDoc();
                        doc.DocDate = obj.DATE;
                        doc.IdSupplier = item.ID_SUPPLIER;
                        doc.IdContractsGlobal = item.ID_CONTRACTS_GLOBAL;
                        doc.IdStore = obj.ID_STORE_TO;
                        contractsDoc.Add(doc);
                        // Loads the contract with goods only once per group, when the group is
                        // created. Items added to an existing group reuse the contract already
                        // loaded.
                        doc.LoadContract(); // догружаем контракт
                    }
                    doc.Items.Add(item);
                    itemsDocsDict.Add(item, doc);
                    // Any change in membership marks the group as needing validation and discards
                    // its earlier errors.
                    doc.ValidationNeeded = true;
                    doc.Errors.Clear();
                    break;
            }
        }

        /// <summary>
        /// Forwards item validation from the list to ValidateItem. When nothing is attached,
        /// validation requests are ignored.
        /// </summary>
        private void OnValidateItem(object sender, ValidationArgs e)
        {
            if (ValidateItem != null)
            {
                ValidateItem.Invoke(sender, e);
            }
        }

        public void Clear()
        {
            Clear(this);
        }

        /// <summary>
        /// Resets every field of the given act to its empty value. The state becomes OPEN, with its
        /// mnemocode and description, and the document date becomes DateTime.MinValue. The modified
        /// dates and the incoming date become today's date at midnight. Currency is set to 0 here,
        /// unlike the constructor's default of 1.
        /// </summary>
        public static void Clear(MV_ACT_RETURN_TO_BUYER pItem)
        {
            DocumentState doc_state = new DocumentState(EDocumentState.OPEN);

            pItem.id_act_return_to_buyer = 0;
            pItem.id_act_return_to_buyer_global = Guid.Empty;

            pItem.id_contractor_to = 0;
            pItem.contractor_to_name = string.Empty;

            pItem.id_contractor_from = 0;
            pItem.contractor_from_name = string.Empty;

            pItem.id_store_to = 0;
            pItem.store_name = string.Empty;

            pItem.date = DateTime.MinValue;
            pItem.mnemocode = string.Empty;
            pItem.comment = string.Empty;

            pItem.document_state = doc_state.Mnemocode;
            pItem.document_state_description = doc_state.Description;

            pItem.date_modified_state = DateTime.Now.Date;
            pItem.date_modified = DateTime.Now.Date;

            pItem.id_user_data = 0;
            pItem.edited_user_name = string.Empty;

            pItem.id_user_data_created = 0;
            pItem.created_user_name = string.Empty;

            pItem.id_table_data_document_base = 0;
            pItem.id_document_base = 0;
            pItem.document_description = string.Empty;

            pItem.id_folder = 0;
            pItem.id_currency = 0;
            pItem.total = 0;
            pItem.total_with_vat = 0;
            pItem.total_supplier = 0;
            pItem.total_with_vat_supplier = 0;
            pItem.id_contracts_global = Guid.Empty;
            pItem.id_consignor = 0;
            // Empties the item list through Items, so the list's ListChanged notification runs for
            // the same object.
            pItem.Items.Clear();

            pItem.incoming_date = DateTime.Now.Date;
            pItem.incoming_number = string.Empty;
        }
        /// <summary>
        /// Writes each header value as a child node of root through Utils.AddNode, then adds one
        /// ROW_DETAIL node per item. The item fills that node itself.
        /// </summary>
        public void ToXml(XmlDocument doc, XmlNode root)
        {
            Utils.AddNode(root, "ID_ACT_RETURN_TO_BUYER", this.ID_ACT_RETURN_TO_BUYER);
            Utils.AddNode(root, "ID_CONTRACTOR_TO", this.ID_CONTRACTOR_TO);
            Utils.AddNode(root, "ID_STORE_TO", this.ID_STORE_TO);
            Utils.AddNode(root, "ID_CONTRACTOR_FROM", this.ID_CONTRACTOR_FROM);
            Utils.AddNode(root, "DATE", this.DATE);
            Utils.AddNode(root, "COMMENT", this.COMMENT);
            Utils.AddNode(root, "DOCUMENT_STATE", this.document_state);
            Utils.AddNode(root, "DATE_MODIFIED_STATE", this.DATE_MODIFIED_STATE);
            Utils.AddNode(root, "DATE_MODIFIED", this.DATE_MODIFIED);
            Utils.AddNode(root, "ID_USER_DATA", this.ID_USER_DATA);
            Utils.AddNode(root, "ID_USER_DATA_CREATED", this.ID_USER_DATA_CREATED);
            Utils.AddNode(root, "ID_TABLE_DATA_DOCUMENT_BASE", this.ID_TABLE_DATA_DOCUMENT_BASE);
            Utils.AddNode(root, "ID_DOCUMENT_BASE", this.ID_DOCUMENT_BASE);
            Utils.AddNode(root, "ID_FOLDER", this.ID_FOLDER);
            Utils.AddNode(root, "ID_CURRENCY", this.ID_CURRENCY);
            Utils.AddNode(root, "TOTAL", this.TOTAL);
            Utils.AddNode(root, "TOTAL_WITH_VAT", this.TOTAL_WITH_VAT);
            Utils.AddNode(root, "TOTAL_SUPPLIER", this.TOTAL_SUPPLIER);
            Utils.AddNode(root, "TOTAL_WITH_VAT_SUPPLIER", this.TOTAL_WITH_VAT_SUPPLIER);
            Utils.AddNode(root, "ID_ACT_RETURN_TO_BUYER_GLOBAL", this.ID_ACT_RETURN_TO_BUYER_GLOBAL);
            Utils.AddNode(root, "CONTRACTOR_TO_NAME", this.CONTRACTOR_TO_NAME);
            Utils.AddNode(root, "CONTRACTOR_FROM_NAME", this.CONTRACTOR_FROM_NAME);
            Utils.AddNode(root, "STORE_NAME", this.STORE_NAME);
            Utils.AddNode(root, "DOCUMENT_STATE_DESCRIPTION", this.DOCUMENT_STATE_DESCRIPTION);
            Utils.AddNode(root, "EDITED_USER_NAME", this.EDITED_USER_NAME);
            Utils.AddNode(root, "CREATED_USER_NAME", this.CREATED_USER_NAME);
            Utils.AddNode(root, "DOCUMENT_DESCRIPTION", this.DOCUMENT_DESCRIPTION);
            Utils.AddNode(root, "ID_CONTRACTS_GLOBAL", this.ID_CONTRACTS_GLOBAL);

            // Optional values are written only when they carry data: a number that is non-blank
            // after trimming, a date later than MinValue, and a consignor id above 0.
            if (INCOMING_NUMBER != null && !string.IsNullOrEmpty(INCOMING_NUMBER.Trim()))
            {
                Utils.AddNode(root, "INCOMING_NUMBER", INCOMING_NUMBER);
            }
            if (INCOMING_DATE > DateTime.MinValue)
            {
                // The incoming date goes through Utils.GetSqlDate, unlike the other dates, which
                // are passed to AddNode directly.
                Utils.AddNode(root, "INCOMING_DATE", Utils.GetSqlDate(INCOMING_DATE));
            }
            if (ID_CONSIGNOR > 0)
            {
                Utils.AddNode(root, "ID_CONSIGNOR", this.ID_CONSIGNOR);
            }

            XmlNode items_node;
            foreach (MV_ACT_RETURN_TO_BUYER_ITEM item in this.Items)
            {
                // Utils.AddNode returns the new node, which becomes the parent for this item's own
                // fields.
                items_node = Utils.AddNode(root, "ROW_DETAIL", null);
                item.ToXml(doc, items_node);
            }
        }

        /// <summary>
        /// The default constructor runs first, including Clear and the currency default. The
        /// initializer then overwrites all header fields before any item is cloned in. Each added
        /// clone raises ItemAdded, so it is grouped and any new group loads its contract using the
        /// copied DATE and store.
        /// </summary>
        public virtual object Clone()
        {
            MV_ACT_RETURN_TO_BUYER arb = new MV_ACT_RETURN_TO_BUYER
            {
                id_act_return_to_buyer = this.id_act_return_to_buyer,
                id_contractor_to = this.id_contractor_to,
                contractor_to_name = this.contractor_to_name,
                id_contractor_from = this.id_contractor_from,
                contractor_from_name = this.contractor_from_name,
                id_store_to = this.id_store_to,
                store_name = this.store_name,
                date = this.date,
                mnemocode = this.mnemocode,
                comment = this.comment,
                document_state = this.document_state,
                document_state_description = this.document_state_description,
                date_modified_state = this.date_modified_state,
                date_modified = this.date_modified,
                id_user_data = this.id_user_data,
                edited_user_name = this.edited_user_name,
                id_user_data_created = this.id_user_data_created,
                created_user_name = this.created_user_name,
                id_table_data_document_base = this.id_table_data_document_base,
                id_document_base = this.id_document_base,
                document_description = this.document_description,
                id_folder = this.id_folder,
                id_currency = this.id_currency,
                total = this.total,
                total_with_vat = this.total_with_vat,
                total_supplier = this.total_supplier,
                total_with_vat_supplier = this.total_with_vat_supplier,
                id_act_return_to_buyer_global = this.id_act_return_to_buyer_global,
                id_consignor = this.id_consignor,
                incoming_number = this.incoming_number,
                incoming_date = this.incoming_date,
                id_contracts_global = this.id_contracts_global,
            };
            foreach (MV_ACT_RETURN_TO_BUYER_ITEM item in this.items)
            {
                arb.items.Add((MV_ACT_RETURN_TO_BUYER_ITEM)item.Clone());
            }
            return arb;
        }
        #region IContractsDoc Members

        /// <summary>
        /// Seen through IContractsDoc, the act reports no supplier. Suppliers are tracked per item
        /// and per group instead.
        /// </summary>
        long IContractsDoc.IdSupplier
        {
            get { return 0; }
        }

        /// <summary>
        /// The contractor the goods come from is reported as the payer.
        /// </summary>
        long IContractsDoc.IdPayer
        {
            get { return ID_CONTRACTOR_FROM; }
        }

        long IContractsDoc.IdConsignee
        {
            get { return ID_CONSIGNOR; }
        }

        long IContractsDoc.IdStore
        {
            get { return ID_STORE_TO; }
        }

        /// <summary>
        /// The header reports PriceIn, while each group reports PriceOut.
        /// </summary>
        ContractsDocumentType IContractsDoc.DocumentType
        {
            get { return ContractsDocumentType.PriceIn; }
        }

        DateTime IContractsDoc.DocDate
        {
            get { return DATE; }
        }

        List<IContractsGoodsDocItem> IContractsDoc.Items
        {
            // Exposes the items through the interface by converting each one to
            // IContractsGoodsDocItem on every read.
            get { return Items.ConvertAll<IContractsGoodsDocItem>(delegate(MV_ACT_RETURN_TO_BUYER_ITEM i) { return i; }); }
        }

        #endregion
    }


    /// <summary>
    /// One contract group of the act: the items that share a contract global id and a supplier,
    /// with the contract loaded for that id and the state of their validation.
    /// </summary>
    public class ActReturn2BuyerContractsDoc : IContractsDoc
    {
        private long idSupplier;
        private long idStore;
        private DateTime docDate;
        private Guid idContractsGlobal;
        private CONTRACTS_WITH_GOODS contract = null;
        /// <summary>
        /// Each group creates its own CONTRACTS_BL in its constructor and keeps it for
        /// LoadContract.
        /// </summary>
        private ralraRex.Contracts.Server.CONTRACTS_BL bl = null;

        public long IdSupplier
        {
            get { return idSupplier; }
            set { idSupplier = value; }
        }

        /// <summary>
        /// A group reports no payer and no consignee. Both always return 0.
        /// </summary>
        public long IdPayer
        {
            get { return 0; }
        }

        public long IdConsignee
        {
            get { return 0; }
        }

        public long IdStore
        {
            get { return idStore; }
            set { idStore = value; }
        }

        public ContractsDocumentType DocumentType
        {
            get { return ContractsDocumentType.PriceOut; }
        }

        public DateTime DocDate
        {
            get { return docDate; }
            set { docDate = value; }
        }

        public Guid IdContractsGlobal
        {
            get { return idContractsGlobal; }
            set { idContractsGlobal = value; }
        }

        private List<IContractsGoodsDocItem> items = new List<IContractsGoodsDocItem>();
        public List<IContractsGoodsDocItem> Items
        {
            get { return items; }
        }

        /// <summary>
        /// Stays null until LoadContract has run, and afterwards holds whatever LoadWithGoods
        /// returned.
        /// </summary>
        public CONTRACTS_WITH_GOODS Contract
        {
            get { return contract; }
        }

        public ActReturn2BuyerContractsDoc()
        {
            bl = new ralraRex.Contracts.Server.CONTRACTS_BL();
        }

        /// <summary>
        /// Fetches the contract by idContractsGlobal, so IdContractsGlobal must be set before this
        /// call. RefreshDocContracts sets it just before calling.
        /// </summary>
        public void LoadContract()
        {
            contract = bl.LoadWithGoods(idContractsGlobal);
        }

        /// <summary>
        /// True for a new group. RefreshDocContracts sets it again whenever the group's items
        /// change.
        /// </summary>
        private bool validationNeeded = true;

        /// <summary>
        /// валидация: признак того, что валидация не была произведена
        /// </summary>
        public bool ValidationNeeded
        {
            get { return validationNeeded; }
            set { validationNeeded = value; }
        }


        /// <summary>
        /// RefreshDocContracts clears this list whenever the group's membership changes, so it only
        /// holds errors found since the last change.
        /// </summary>
        private List<ralraRex.CommonEx.Base.Validation.IValidationError> errors = new List<ralraRex.CommonEx.Base.Validation.IValidationError>();

        /// <summary>
        /// валидация: ошибки
        /// </summary>
        public List<ralraRex.CommonEx.Base.Validation.IValidationError> Errors
        {
            get { return errors; }
        }
    }

}
