/*
 * Holds an inter-firm movement document as header fields with get/set properties, a validatable
 * list of line items and a separate list of contract items, and writes the header and line items
 * to XML. ToXml appends one child node per header field to the given root. It emits the three
 * base-document nodes only when ID_BASE_DOC is set, then appends one ITEM node per line item,
 * which the item fills itself. Validation events raised by the item list are re-raised through
 * ValidateItem with the document as sender. The same object also serves as an IReserveDoc,
 * exposing its ids, a display text and its items cast to IReserveDocItem.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using System.Xml;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.DocumentReserve;

namespace ralraRex.InterfirmMoving.Server
{
    /// <summary>
    /// One instance serves both as a business object and as a reservable document, so the reserve
    /// members read the same fields that ToXml writes.
    /// </summary>
    public class INTERFIRM_MOVING : IBusinessObject, IReserveDoc
    {
        /// <summary>
        /// Numeric id, returned by RowId; the Guid below is the global id returned by RowGuid and
        /// IReserveDoc.IdDocGlobal.
        /// </summary>
        long id_interfirm_moving;
        Guid id_interfirm_moving_global;
        string mnemocode;
        long id_store_from_main;
        long id_store_from_transit;
        long id_store_to_main;
        long id_store_to_transit;
        DateTime date;
        string document_state;
        string comment;
        long id_user;
        /// <summary>
        /// Kept as text; IdUser2 converts it to and from a nullable Guid.
        /// </summary>
        string id_user2;
        decimal sum_supplier;
        decimal svat_supplier;
        decimal sum_retail;
        decimal svat_retail;
        bool goods_sent;
        string base_doc_text;
        /// <summary>
        /// When this is Guid.Empty, ToXml skips BASE_DOC_TEXT, ID_BASE_DOC and BASE_DOC_TYPE.
        /// </summary>
        Guid id_base_doc;
        int base_doc_type;
        long auth_num;
        DateTime auth_date;
        string auth_valid_period;
        Guid id_movement_request_global;
        long id_contractor_to;
        /// <summary>
        /// Created once in the constructor with OnValidateItem as its callback; Items has no
        /// setter, so that wiring stays in place for the life of the object.
        /// </summary>
        ValidatableList<INTERFIRM_MOVING_ITEM> items;
        /// <summary>
        /// Starts as an empty list; ToXml does not write these entries.
        /// </summary>
        public List<INTERFIRM_MOVING_CONTRACT_ITEM> ContractItems { get; private set; }
        /// <summary>
        /// Public delegate field that callers attach to; it may be null, which OnValidateItem
        /// checks before invoking it.
        /// </summary>
        public ValidationHandler ValidateItem;

        public ValidatableList<INTERFIRM_MOVING_ITEM> Items { get { return items; } }

        /// <summary>
        /// Passes the list's validation arguments on unchanged but replaces the sender with this
        /// document; with no handler attached the event is dropped.
        /// </summary>
        private void OnValidateItem(object sender, ValidationArgs e)
        {
            if (ValidateItem != null)
                ValidateItem(this, e);
        }

        public INTERFIRM_MOVING()
        {
            items = new ValidatableList<INTERFIRM_MOVING_ITEM>(OnValidateItem);
            ContractItems = new List<INTERFIRM_MOVING_CONTRACT_ITEM>(); 
        }

        /// <summary>
        /// Header nodes are written first in a fixed order, then the optional base-document group,
        /// the authorization and request fields, and finally all ITEM nodes.
        /// </summary>
        public void ToXml(System.Xml.XmlNode root)
        {
            Utils.AddNode(root, "ID_INTERFIRM_MOVING", ID_INTERFIRM_MOVING);
            Utils.AddNode(root, "ID_INTERFIRM_MOVING_GLOBAL", ID_INTERFIRM_MOVING_GLOBAL);
            Utils.AddNode(root, "MNEMOCODE", MNEMOCODE);
            Utils.AddNode(root, "ID_STORE_FROM_MAIN", ID_STORE_FROM_MAIN);
            Utils.AddNode(root, "ID_STORE_FROM_TRANSIT", ID_STORE_FROM_TRANSIT);
            Utils.AddNode(root, "ID_CONTRACTOR_TO", ID_CONTRACTOR_TO);
            Utils.AddNode(root, "ID_STORE_TO_MAIN", ID_STORE_TO_MAIN);
            Utils.AddNode(root, "ID_STORE_TO_TRANSIT", ID_STORE_TO_TRANSIT);
            Utils.AddNode(root, "DATE", DATE);
            Utils.AddNode(root, "DOCUMENT_STATE", DOCUMENT_STATE);
            Utils.AddNode(root, "COMMENT", COMMENT);
            Utils.AddNode(root, "ID_USER", ID_USER);
            Utils.AddNode(root, "ID_USER2", ID_USER2);
            Utils.AddNode(root, "SUM_SUPPLIER", SUM_SUPPLIER);
            Utils.AddNode(root, "SVAT_SUPPLIER", SVAT_SUPPLIER);
            Utils.AddNode(root, "SUM_RETAIL", SUM_RETAIL);
            Utils.AddNode(root, "SVAT_RETAIL", SVAT_RETAIL);
            Utils.AddNode(root, "GOODS_SENT", GOODS_SENT);


            // An empty base-document id means there is no base document, so its text and type are
            // left out instead of being written as default values.
            if (ID_BASE_DOC != Guid.Empty)
            {
                Utils.AddNode(root, "BASE_DOC_TEXT", BASE_DOC_TEXT);
                Utils.AddNode(root, "ID_BASE_DOC", ID_BASE_DOC);
                // The int type is widened to long before it is passed to AddNode.
                Utils.AddNode(root, "BASE_DOC_TYPE", (long)BASE_DOC_TYPE);
            }
            // Authorization fields are always written; an unset AUTH_DATE holds default(DateTime),
            // which is DateTime.MinValue.
            Utils.AddNode(root, "AUTH_NUM", AUTH_NUM);
            Utils.AddNode(root, "AUTH_DATE", AUTH_DATE);
            Utils.AddNode(root, "AUTH_VALID_PERIOD", AUTH_VALID_PERIOD);

            Utils.AddNode(root, "ID_MOVEMENT_REQUEST_GLOBAL", ID_MOVEMENT_REQUEST_GLOBAL);

            // Each item gets its own ITEM child of the same root, after all header nodes, and
            // writes its own fields into it.
            foreach (INTERFIRM_MOVING_ITEM item in Items)
            {
                XmlNode nodeItem = Utils.AddNode(root, "ITEM");
                item.ToXml(nodeItem);
            }
        }

        public long ID_INTERFIRM_MOVING
        {
            get
            {
                return id_interfirm_moving;
            }
            set
            {
                id_interfirm_moving = value;
            }
        }

        public Guid ID_INTERFIRM_MOVING_GLOBAL
        {
            get
            {
                return id_interfirm_moving_global;
            }
            set
            {
                id_interfirm_moving_global = value;
            }
        }

        public string MNEMOCODE
        {
            get
            {
                return mnemocode;
            }
            set
            {
                mnemocode = value;
            }
        }

        public long ID_STORE_FROM_MAIN
        {
            get
            {
                return id_store_from_main;
            }
            set
            {
                id_store_from_main = value;
            }
        }

        public long ID_STORE_FROM_TRANSIT
        {
            get
            {
                return id_store_from_transit;
            }
            set
            {
                id_store_from_transit = value;
            }
        }

        public long ID_CONTRACTOR_TO
        {
            get
            {
                return id_contractor_to;
            }
            set
            {
                id_contractor_to = value;
            }
        }

        public long ID_STORE_TO_MAIN
        {
            get
            {
                return id_store_to_main;
            }
            set
            {
                id_store_to_main = value;
            }
        }

        public long ID_STORE_TO_TRANSIT
        {
            get
            {
                return id_store_to_transit;
            }
            set
            {
                id_store_to_transit = value;
            }
        }

        public DateTime DATE
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
            }
        }

        public string DOCUMENT_STATE
        {
            get
            {
                return document_state;
            }
            set
            {
                document_state = value;
            }
        }

        public string COMMENT
        {
            get
            {
                return comment;
            }
            set
            {
                comment = value;
            }
        }

        public long ID_USER
        {
            get
            {
                return id_user;
            }
            set
            {
                id_user = value;
            }
        }

        public string ID_USER2
        {
            get { return id_user2; }
            set { id_user2 = value; }
        }

        /// <summary>
        /// Get returns null for a null or empty ID_USER2 and otherwise parses it, so text that is
        /// not a Guid makes Guid.Parse throw FormatException. Set stores null for both null and
        /// Guid.Empty, so assigning Guid.Empty reads back as null, not as an empty Guid.
        /// </summary>
        public Guid? IdUser2
        {
            get { return !String.IsNullOrEmpty(ID_USER2) ? Guid.Parse(ID_USER2) : (Guid?)null; }
            // Guid.ToString yields the hyphenated 36-character form, which Guid.Parse accepts, so
            // a non-empty value survives the round trip.
            set { ID_USER2 = !value.HasValue || value.Equals(Guid.Empty) ? null : value.ToString(); }
        }

        public decimal SUM_SUPPLIER
        {
            get
            {
                return sum_supplier;
            }
            set
            {
                sum_supplier = value;
            }
        }

        public decimal SVAT_SUPPLIER
        {
            get
            {
                return svat_supplier;
            }
            set
            {
                svat_supplier = value;
            }
        }

        public decimal SUM_RETAIL
        {
            get
            {
                return sum_retail;
            }
            set
            {
                sum_retail = value;
            }
        }

        public decimal SVAT_RETAIL
        {
            get
            {
                return svat_retail;
            }
            set
            {
                svat_retail = value;
            }
        }

        public bool GOODS_SENT
        {
            get
            {
                return goods_sent;
            }
            set
            {
                goods_sent = value;
            }
        }

        public string BASE_DOC_TEXT
        {
            get
            {
                return base_doc_text;
            }
            set
            {
                base_doc_text = value;
            }
        }

        public Guid ID_BASE_DOC
        {
            get
            {
                return id_base_doc;
            }
            set
            {
                id_base_doc = value;
            }
        }

        public int BASE_DOC_TYPE
        {
            get
            {
                return base_doc_type;
            }
            set
            {
                base_doc_type = value;
            }
        }

        public long AUTH_NUM
        {
            get
            {
                return auth_num;
            }
            set
            {
                auth_num = value;
            }
        }

        public DateTime AUTH_DATE
        {
            get
            {
                return auth_date;
            }
            set
            {
                auth_date = value;
            }
        }

        public string AUTH_VALID_PERIOD
        {
            get
            {
                return auth_valid_period;
            }
            set
            {
                auth_valid_period = value;
            }
        }

        public Guid ID_MOVEMENT_REQUEST_GLOBAL
        {
            get
            {
                return id_movement_request_global;
            }
            set
            {
                id_movement_request_global = value;
            }
        }

        #region IReserveDoc Members

        /// <summary>
        /// Explicit implementation, reachable only through an IReserveDoc reference; it returns the
        /// same value as RowGuid.
        /// </summary>
        Guid IReserveDoc.IdDocGlobal
        {
            get { return this.ID_INTERFIRM_MOVING_GLOBAL; }
        }

        public Guid RowGuid
        {
            get { return this.ID_INTERFIRM_MOVING_GLOBAL; }
        }

        public long RowId
        {
            get { return this.ID_INTERFIRM_MOVING; }
        }

        /// <summary>
        /// Builds the mnemocode, the word "от" and the date as day.month.four-digit year; a null
        /// MNEMOCODE is formatted as an empty string, leaving the text starting with a space.
        /// </summary>
        public string RowText
        {
            get { return string.Format("{0} от {1:dd.MM.yyyy}", this.MNEMOCODE, this.DATE); }
        }

        /// <summary>
        /// Builds a new list on each read by casting every item; adding to or removing from the
        /// returned list does not change Items, and an item that does not implement IReserveDocItem
        /// makes the cast throw InvalidCastException.
        /// </summary>
        List<IReserveDocItem> IReserveDoc.Items
        {
            get { return Items.ConvertAll(x => (IReserveDocItem)x); }
        } 

        #endregion IReserveDoc Members
    }
}
