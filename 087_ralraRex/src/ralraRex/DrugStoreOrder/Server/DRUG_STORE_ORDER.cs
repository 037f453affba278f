/*
 * Models a drug store order header and its line items for the data layer. Each property carries
 * the column name it maps to, and most also carry an XML element name; the id, state, number and
 * sum carry only a column name. The items list sends its validation requests to the order, which
 * passes them on to whatever handler was assigned to ValidateItem. The row members expose the id
 * and number as the generic row identity.
 */
using System;

using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;

using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.DrugStoreOrder.Server
{
    public class DRUG_STORE_ORDER : IBusinessObject
    {
        private Guid id_DRUG_STORE_ORDER;
        [DataProperty("ID_DRUG_STORE_ORDER")]
        public Guid IdDrugStoreOrder
        {
            get { return this.id_DRUG_STORE_ORDER; }
            set { id_DRUG_STORE_ORDER = value; }
        }

        private String doc_state;
        [DataProperty("DOC_STATE")]
        public String DocState
        {
            get { return this.doc_state; }
            set { doc_state = value; }
        }

        private long id_contractor;
        [DataProperty("ID_CONTRACTOR")]
        [XmlProperty("ID_CONTRACTOR")]
        public long IdContractor
        {
            get { return this.id_contractor; }
            set { id_contractor = value; }
        }

        private string doc_num;
        [DataProperty("DOC_NUM")]
        public String DocNum
        {
            get { return this.doc_num; }
            set { doc_num = value; }
        }

        private DateTime doc_date;
        [DataProperty("DOC_DATE")]
        [XmlProperty("DOC_DATE")]
        public DateTime DocDate
        {
            get { return this.doc_date; }
            set { doc_date = value; }
        }

        private decimal doc_sum;
        [DataProperty("DOC_SUM")]
        public decimal DocSum
        {
            get { return this.doc_sum; }
            set { doc_sum = value; }
        }

        private string user_name;
        [XmlProperty("USER_NAME")]
        [DataProperty("USER_NAME")]
        public string UserName
        {
            get { return this.user_name; }
            set { user_name = value; }
        }

        private string user_phone;
        [DataProperty("USER_PHONE")]
        [XmlProperty("USER_PHONE")]
        public string UserPhone
        {
            get { return user_phone; }
            set { user_phone = value; }
        }

        private string user_email;
        [XmlProperty("USER_EMAIL")]
        [DataProperty("USER_EMAIL")]
        public string UserEmail
        {
            get { return this.user_email; }
            set { user_email = value; }
        }

        private string user_address;
        [DataProperty("USER_ADDRESS")]
        [XmlProperty("USER_ADDRESS")]
        public string UserAddress
        {
            get { return this.user_address; }
            set { user_address = value; }
        }

        private string comment;
        [XmlProperty("COMMENT")]
        [DataProperty("COMMENT")]
        public string Comment
        {
            get { return this.comment; }
            set { comment = value; }
        }

        private readonly ValidatableList<DRUG_STORE_ORDER_ITEM> _items;
        /// <summary>
        /// Items has no setter; the list is created once in the constructor and filled in place, as
        /// the loader does with AddRange.
        /// </summary>
        [XmlProperty("ITEM")]
        public ValidatableList<DRUG_STORE_ORDER_ITEM> Items
        {
            get { return _items; }
        }

        public DRUG_STORE_ORDER()
        {
            // The list is given OnValidateItem, so validation raised by its items reaches this
            // order.
            this._items = new ValidatableList<DRUG_STORE_ORDER_ITEM>(this.OnValidateItem);
        }

        /// <summary>
        /// перехватчик попытки проверки на ошибки
        /// </summary>
        public ValidationHandler ValidateItem;
        /// <summary>
        /// обработчик события проверки на ошибки 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnValidateItem(object sender, ValidationArgs e)
        {
            // With no handler assigned, the request is dropped without notice; when a handler is
            // assigned, the order replaces the incoming sender, so handlers see the order and not
            // the list.
            if (ValidateItem != null)
                ValidateItem(this, e);
        }

        public Guid RowGuid
        {
            get { return this.IdDrugStoreOrder; }
        }

        public long RowId
        {
            // Orders are identified by RowGuid, so RowId is always 0.
            get { return 0; }
        }

        public string RowText
        {
            // RowText shows the document number, which stays null until DocNum is set.
            get { return this.DocNum; }
        }
    }
}
