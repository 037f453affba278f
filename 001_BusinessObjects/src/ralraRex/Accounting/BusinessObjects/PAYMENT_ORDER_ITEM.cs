/*
 * Holds one payment order line as a bindable record. Its tagged properties mark the table columns,
 * with one of them as the key. ToXml writes those column values under a given node. Every
 * validation query goes to an ItemValidator that the constructor builds over the instance. Three
 * amount and supplier properties sit beside the columns without tags.
 */
using System;
using System.ComponentModel;
using System.Xml;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Accounting.BusinessObjects
{
 
    [Serializable]
    public class PAYMENT_ORDER_ITEM : ITableEditorItem, IDataErrorInfo, IValidatableItem
    {
        private long id_payment_order_item;
        private long id_document;
        private decimal pvat_sum;
        private decimal sum_vat;
        private long id_table_data;
        private Guid id_payment_order_global;
        private string mnemocode;
        private DateTime document_date;
        private decimal document_sum_vat;
        private decimal sum_payed;
        private long id_supplier;


        /// <summary>
        /// This property and the next two carry no table attribute, and ToXml does not write them,
        /// so their values live only on this object.
        /// </summary>
        public decimal DOCUMENT_SUM_VAT
        {
            get { return document_sum_vat;}
            set { document_sum_vat = value;}
        }
        public decimal SUM_PAYED
        {
            get { return sum_payed; }
            set { sum_payed = value; }
        }

        public long ID_SUPPLIER
        {
            get { return id_supplier; }
            set { id_supplier = value; }
        }
        /// <summary>
        /// Appends one element per tagged column to root, named exactly after the property. A
        /// reader must use these names. DOCUMENT_SUM_VAT, SUM_PAYED and ID_SUPPLIER are not
        /// included.
        /// </summary>
        public void ToXml(XmlDocument doc, XmlNode root)
        {
            Utils.AddNode(root, "ID_PAYMENT_ORDER_ITEM", ID_PAYMENT_ORDER_ITEM);
            Utils.AddNode(root, "ID_DOCUMENT", ID_DOCUMENT);
            Utils.AddNode(root, "PVAT_SUM", PVAT_SUM);
            Utils.AddNode(root, "SUM_VAT", SUM_VAT);
            Utils.AddNode(root, "ID_TABLE_DATA", ID_TABLE_DATA);
            Utils.AddNode(root, "ID_PAYMENT_ORDER_GLOBAL", ID_PAYMENT_ORDER_GLOBAL);
            Utils.AddNode(root, "MNEMOCODE", MNEMOCODE);
            Utils.AddNode(root, "DOCUMENT_DATE", DOCUMENT_DATE);
        }

        /// <summary>
        /// The key column of the record; the remaining columns are marked with TableField instead.
        /// </summary>
        [TableKeyField]
        public long ID_PAYMENT_ORDER_ITEM
        {
            get { return id_payment_order_item; }
            set { id_payment_order_item = value; }
        }

        [TableField]
        public long ID_DOCUMENT
        {
            get { return id_document; }
            set { id_document = value; }
        }

        [TableField]
        public decimal PVAT_SUM
        {
            get { return pvat_sum; }
            set { pvat_sum = value; }
        }

        [TableField]
        public decimal SUM_VAT
        {
            get { return sum_vat; }
            set { sum_vat = value; }
        }

        [TableField]
        public long ID_TABLE_DATA
        {
            get { return id_table_data; }
            set { id_table_data = value; }
        }

        [TableField]
        public Guid ID_PAYMENT_ORDER_GLOBAL
        {
            get { return id_payment_order_global; }
            set { id_payment_order_global = value; }
        }

        [TableField]
        public string MNEMOCODE
        {
            get { return mnemocode; }
            set { mnemocode = value; }
        }

        [TableField]
        public DateTime DOCUMENT_DATE
        {
            get { return document_date; }
            set { document_date = value; }
        }

        #region IValidatableItem Members

        /// <summary>
        /// Stored and returned through IValidatableItem.ValidationHandler; nothing in this class
        /// calls it.
        /// </summary>
        private ValidationHandler handler;


        /// <summary>
        /// Readonly and assigned in the constructor, so every instance has a validator before any
        /// error query arrives.
        /// </summary>
        private readonly ItemValidator objectValidator;

        public PAYMENT_ORDER_ITEM()
        {
            // The validator receives this item so it can check its properties; the IDataErrorInfo
            // members below depend on it.
            objectValidator = new ItemValidator(this);
        }



        ValidationHandler IValidatableItem.ValidationHandler
        {
            get { return handler; }
            set { handler = value; }
        }

        /// <summary>
        /// Per-column error text for data binding comes straight from the validator's indexer.
        /// </summary>
        string IDataErrorInfo.this[string columnName]
        {
            get { return objectValidator[columnName]; }
        }

        string IValidatableItem.ItemText
        {
            // Returns the backing field directly, so a null MNEMOCODE gives null text.
            get { return mnemocode; }
        }

        public ItemValidator Validator
        {
            get { return objectValidator; }
        }

        string IDataErrorInfo.Error
        {
            get { return objectValidator.Error; }
        }

        #endregion
    }
}
