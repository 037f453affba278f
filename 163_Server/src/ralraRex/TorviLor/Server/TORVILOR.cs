/*
 * Represents an order document made of header fields plus a list of TORVILOR_ITEM lines. The
 * constructor builds the item list with OnValidateItem as its callback, and that method passes
 * each validation result on to the handler set in ValidateItem, with the order as sender.
 * TorviLorBl loads the header and the lines from separate result sets and saves the XmlProperty
 * members as XML.
 */
using System;
using System.Xml.Serialization;

using ralraRex.MetaData.Server;
using ralraRex.CommonEx.Base.Validation;

using ralraRex.MetaData.Client;
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.TorviLor.Server
{
    public class TORVILOR : IBusinessObject
    {

        /// <summary>
        /// Backs IdDrugStoreOrder, which RowGuid also returns.
        /// </summary>
        private System.Guid id_TALTALIA_STORE;
        
        private string doc_state;
        
        private System.Int64 id_contractor;
        
        private string doc_num;
        
        private System.DateTime doc_date;

        private string user_name;
        
        private string user_phone;
        
        private string user_address;

		private string _user_email;

        private string comment;

        /// <summary>
        /// Assigned only in the constructor; Items has no setter, so loaded lines are added to this
        /// instance.
        /// </summary>
        readonly ValidatableList<TORVILOR_ITEM> _items;

        /// <summary>
        /// Public handler slot; while it is null, OnValidateItem drops validation results.
        /// </summary>
        public ValidationHandler ValidateItem;

        private long _taltaliaId;

        [DataProperty("ID_TORVILOR")]
        public System.Guid IdDrugStoreOrder
        {
            get { return id_TALTALIA_STORE; }
            set { id_TALTALIA_STORE = value; }
        }
        
        /// <summary>
        /// DocState, DocNum and TaltaliaId have only DataProperty: they are loaded, but they carry
        /// no XmlProperty for the save XML.
        /// </summary>
        [DataProperty("DOC_STATE")]
        public string DocState
        {
            get { return doc_state; }
            set { doc_state = value; }
        }
        
        [DataProperty("ID_CONTRACTOR")]
        [XmlProperty("ID_CONTRACTOR")]
        public System.Int64 IdContractor
        {
            get { return id_contractor; }
            set { id_contractor = value; }
        }
        
        [DataProperty("DOC_NUM")]
        public string DocNum
        {
            get { return doc_num; }
            set { doc_num = value; }
        }
        
        [DataProperty("DOC_DATE")]
        [XmlProperty("DOC_DATE")]
        public System.DateTime DocDate
        {
            get { return doc_date; }
            set { doc_date = value; }
        }


        [DataProperty("USER_NAME")]
        [XmlProperty("USER_NAME")]
        public string UserName
        {
            get { return user_name; }
            set { user_name = value; }
        }

        [DataProperty("USER_PHONE")]
        [XmlProperty("USER_PHONE")]
        public string UserPhone
        {
            get { return user_phone; }
            set { user_phone = value; }
        }

         
        [DataProperty("USER_ADDRESS")]
        [XmlProperty("USER_ADDRESS")]
        public string UserAddress
        {
            get { return user_address; }
            set { user_address = value; }
        }

 
        [DataProperty("USER_EMAIL")]
        [XmlProperty("USER_EMAIL")]
        public string UserEmail
        {
            get { return _user_email; }
            set { _user_email = value; }
        }

        [DataProperty("COMMENT")]
        [XmlProperty("COMMENT")]
        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        [DataProperty("TALTALIA_ID")]
        public long TaltaliaId
        {
            get{ return _taltaliaId; }
            set{ _taltaliaId = value; }
        }


        /// <summary>
        /// Get colleciton.
        /// </summary>
        [XmlProperty("ITEM")]
        public ValidatableList<TORVILOR_ITEM> Items
        {
            get { return this._items; }
        }

        public TORVILOR()
        {
            // Hands OnValidateItem to the list as its validation callback; the list exists before
            // any line can be added.
            this._items = new ValidatableList<TORVILOR_ITEM>(OnValidateItem);
        }
        
        #region Member of IBusinessObject

        /// <summary> 
        /// Gets the GUID.
        /// </summary>
        /// <value>The GUID.</value>
        public Guid RowGuid { get { return this.IdDrugStoreOrder; } }

        /// <summary>
        /// Gets the Id.
        /// </summary>
        /// <value>The Id.</value>
        public long RowId { get { return default(long); } }

        /// <summary>
        /// Gets the row text.
        /// </summary>
        /// <value>The row text.</value>
        public string RowText { get { return DocNum; } }

        /// <summary>
        /// Occurs when [validate item].
        /// </summary>
        private void OnValidateItem(object sender, ValidationArgs e)
        {
            // Forwards with this as sender, so a handler sees the order rather than the list that
            // raised the check; the null check lets the order work with no handler set.
            if (ValidateItem != null)
                ValidateItem(this, e);
        }

        #endregion
    }
}
