/*
 * Represents one order line: goods id and name, price and quantity, tied to its order through
 * IdDrugStoreOrder. Error reporting for IDataErrorInfo is handed to an ItemValidator built over
 * this line in the constructor. ValidationHandler only stores a callback set from outside.
 */
using System;
using System.ComponentModel;

using ralraRex.MetaData.Server;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.TorviLor.Server
{
    public class TORVILOR_ITEM : IValidatableItem, IDataErrorInfo, ITableEditorItem
    {
        #region Поля
        
		/// <summary>
		/// Backs IdDrugStoreOrder, which maps to the same ID_TORVILOR column that the order's own
		/// id uses.
		/// </summary>
		private System.Guid id_TALTALIA_STORE;
	
		private System.Guid id_TALTALIA_STORE_item;
	
		private System.Int64 id_goods;
	
		private string goods;
	
		private System.Decimal price;
	
		private System.Decimal quantity;


		private ValidationHandler _validationHandler;
        private readonly ItemValidator _validator;

        #endregion

        #region Свойства

        [DataProperty("ID_TORVILOR")]
		public System.Guid IdDrugStoreOrder 
		{
			get { return id_TALTALIA_STORE; }
			set { id_TALTALIA_STORE = value; }
		}

		/// <summary>
		/// Carries no DataProperty or XmlProperty, so these mappings neither load nor save it.
		/// </summary>
		public System.Guid IdDrugStoreOrderItem 
		{
			get { return id_TALTALIA_STORE_item; }
			set { id_TALTALIA_STORE_item = value; }
		}

        [DataProperty("ID_GOODS")]
        [XmlProperty("ID_GOODS")]
		public System.Int64 IdGoods 
		{
			get { return id_goods; }
			set { id_goods = value; }
		}

        /// <summary>
        /// Mapped only from data, with no XmlProperty, so the name is available to ItemText but is
        /// not saved with the line.
        /// </summary>
        [DataProperty("GOODS")]
		public string Goods 
		{
			get { return goods; }
			set { goods = value; }
		}

        [DataProperty("PRICE")]
        [XmlProperty("PRICE")]
		public System.Decimal Price 
		{
			get { return price; }
			set { price = value; }
		}

		[DataProperty("QUANTITY")]
        [XmlProperty("QUANTITY")]
		public System.Decimal Quantity 
		{
			get { return quantity; }
			set { quantity = value; }
		}

        #endregion

        #region Member of IValidatableItem

        /// <summary>
        /// Обработчик событий проверки
        /// </summary>
        public ValidationHandler ValidationHandler
        {
            get { return _validationHandler; }
            set { _validationHandler = value; }
        }

        /// <summary>
        /// Gets the item text.
        /// </summary>
        /// <value>The item text.</value>
        public string ItemText
        {
            get { return goods; }
        }

        /// <summary>
        /// Gets the validator.
        /// </summary>
        /// <value>The validator.</value>
        public ItemValidator Validator { get { return this._validator; } }
        #endregion


        #region Member of IDataErrorInfo

        /// <summary>
        /// Returns the validator's message for the named column, as IDataErrorInfo binding asks
        /// property by property.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                return _validator[columnName];
            }
        }

        public string Error
        {
            get
            {
                return this._validator.Error;
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="TORVILOR_ITEM"/> class.
        /// </summary>
		public TORVILOR_ITEM()
		{
            // The validator is created once, kept readonly and given this line, so the indexer and
            // Error always report on this line.
            this._validator = new ItemValidator(this);
		}


    }
}
