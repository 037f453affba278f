/*
 * Models one order line: goods id and name, price and quantity, linked to its order by the order's
 * Guid. It takes part in the validation scheme through IValidatableItem and reports errors through
 * IDataErrorInfo. Both the per-column messages and the whole-item message come from an
 * ItemValidator created for this instance.
 */
using System;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core.MetaGe;

using System.ComponentModel;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.DrugStoreOrder.Server
{
    public class DRUG_STORE_ORDER_ITEM : IValidatableItem, IDataErrorInfo, ITableEditorItem
    {
        private Guid id_DRUG_STORE_ORDER;
        [DataProperty("ID_DRUG_STORE_ORDER")]
        public Guid IdDrugStoreOrder
        {
            get { return this.id_DRUG_STORE_ORDER; }
            set { id_DRUG_STORE_ORDER = value; }
        }

        private Guid id_DRUG_STORE_ORDER_item;
        /// <summary>
        /// Unlike the other identifiers, this one carries no data or XML name attribute.
        /// </summary>
        public Guid IdDrugStoreOrderItem
        {
            get { return this.id_DRUG_STORE_ORDER_item; }
            set { id_DRUG_STORE_ORDER_item = value; }
        }

        private long id_goods;
        [DataProperty("ID_GOODS")]
        [XmlProperty("ID_GOODS")]
        public long IdGoods
        {
            get { return this.id_goods; }
            set { id_goods = value; }
        }

        private String goods;
        /// <summary>
        /// The goods name is read from data only, since it has no XML name; ItemText reuses it as
        /// the line's display text.
        /// </summary>
        [DataProperty("GOODS")]
        public String Goods
        {
            get { return this.goods; }
            set { goods = value; }
        }

        private decimal price;
        [XmlProperty("PRICE")]
        [DataProperty("PRICE")]
        public decimal Price
        {
            get { return this.price; }
            set { price = value; }
        }

        private decimal quantity;
        [DataProperty("QUANTITY")]
        [XmlProperty("QUANTITY")]
        public decimal Quantity
        {
            get { return this.quantity; }
            set { quantity = value; }
        }

        #region IValidatableItem Members
        private ValidationHandler _validationHandler;
        /// <summary>
        /// The handler is stored for the validation framework; nothing in this class calls it.
        /// </summary>
        public ValidationHandler ValidationHandler
        {
            get { return _validationHandler; }
            set { _validationHandler = value; }
        }

        public string ItemText
        {
            get { return goods; }
        }

        private readonly ItemValidator _validator;
        public ItemValidator Validator
        {
            get { return _validator; }
        }

        public string this[string columnName]
        {
            // Data-binding callers ask by column name, and the answer comes from the validator,
            // which is never null because the constructor creates it.
            get { return _validator[columnName]; }
        }

        public string Error
        {
            get { return _validator.Error; }
        }

        public DRUG_STORE_ORDER_ITEM()
        {
            this._validator = new ItemValidator(this);
        }

        #endregion
    }
}
