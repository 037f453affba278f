/*
 * Models one request line: goods, store, supplier, lot and quantity fields, plus summary
 * counterparts used when the line belongs to a summary request. QTY chooses between the line's own
 * quantity and QTY_SUMMARY by comparing the two request ids, and ToXml serializes a chosen subset
 * through that getter. Clone and CopyTo duplicate a line with or without its identity, and Equals
 * compares only ID_REQUEST_ITEM. Validation state comes from an ItemValidator built in the
 * constructor and exposed through IValidatableItem and IDataErrorInfo.
 */
using System;
using System.ComponentModel;
using System.Xml;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Request.BusinessObjects
{
	public class REQUEST_ITEM: ITableEditorItem, IValidatableItem, IDataErrorInfo
	{
		private string doc_num;
		private DateTime doc_date;

		public string DOC_NUM
		{
			get { return doc_num; }
			set { doc_num = value; }
		}

		public DateTime DOC_DATE
		{
			get { return doc_date; }
			set { doc_date = value; }
		}

		/// <summary>
		/// Every new instance, including each Clone result, starts with a fresh guid, so separately
		/// created lines never compare equal until this is overwritten.
		/// </summary>
		private Guid id_request_item = Guid.NewGuid();

		//
		//	Идентификатор заявки
		//
		private Guid id_request;
		public Guid ID_REQUEST
		{
			get { return id_request; }
			set { id_request = value; }
		}

		/// <summary>
		/// Свернутая заявка
		/// </summary>
		private Guid id_request_summary;
		public Guid ID_REQUEST_SUMMARY
		{
			get { return id_request_summary; }
			set { id_request_summary = value; }
		}

		/// <summary>
		/// Идентификатор позиции в заявке
		/// </summary>
		public Guid ID_REQUEST_ITEM
		{
			get { return id_request_item; }
			set { id_request_item = value; }
		}

		/// <summary>
		/// Идентификатор товара
		/// </summary>
		private Guid id_goods;
		public Guid ID_GOODS
		{
			get { return id_goods; }
			set { id_goods = value; }
		}

		/// <summary>
		/// Наименование товара
		/// </summary>
		private string goods_name;
		public string GOODS_NAME
		{
			get { return goods_name; }
			set { goods_name = value; }
		}

		/// <summary>
		/// Идентификатор склада
		/// </summary>
		private long id_store;
		public long ID_STORE
		{
			get { return id_store; }
			set { id_store = value; }
		}

		/// <summary>
		/// Идентификатор контрагента
		/// </summary>
		private long id_contractor;
		public long ID_CONTRACTOR
		{
			get { return id_contractor; }
			set { id_contractor = value; }
		}

		/// <summary>
		/// Наименование склада
		/// </summary>
		private string store_name;
		public string STORE_NAME
		{
			get { return store_name; }
			set { store_name = value; }
		}

		/// <summary>
		/// Идентификатор классификатора товара
		/// </summary>
		private Guid id_goods_classifier;
		public Guid ID_GOODS_CLASSIFIER
		{
			get { return id_goods_classifier; }
			set { id_goods_classifier = value; }
		}

		/// <summary>
		/// Наименование классификатора товара
		/// </summary>
		private string goods_classifier_name;
		public string GOODS_CLASSIFIER_NAME
		{
			get { return goods_classifier_name; }
			set { goods_classifier_name = value; }
		}

		/// <summary>
		/// Идентификатор производителя
		/// </summary>
		private Guid id_producer_global;
		public Guid ID_PRODUCER_GLOBAL
		{
			get { return id_producer_global; }
			set { id_producer_global = value; }
		}

		/// <summary>
		/// Наименование производителя
		/// </summary>
		private string producer_name;
		public string PRODUCER_NAME
		{
			get { return producer_name; }
			set { producer_name = value; }
		}

		/// <summary>
		/// Идентификатор поставщика
		/// </summary>
		private Guid id_supplier;
		public Guid ID_SUPPLIER
		{
			get { return id_supplier; }
			set { id_supplier = value; }
		}

		/// <summary>
		/// Наименование поставщика
		/// </summary>
		private string supplier_name;
		public string SUPPLIER_NAME
		{
			get { return supplier_name; }
			set { supplier_name = value; }
		}

		/// <summary>
		/// Цена поставщика
		/// </summary>
		private decimal price_sup;
		public decimal PRICE_SUP
		{
			get { return price_sup; }
			set { price_sup = value; }
		}

		/// <summary>
		/// Идентификатор партии
		/// </summary>
		Guid id_lot_global;
		public Guid ID_LOT_GLOBAL
		{
			get { return id_lot_global; }
			set { id_lot_global = value; }
		}

		/// <summary>
		/// Количество
		/// </summary>
		private decimal qty;
		public decimal QTY
		{
			get
			{
				// Example: ID_REQUEST and ID_REQUEST_SUMMARY both G, qty 5, qty_summary 12 gives
				// 12; with different ids, or both empty, it gives 5. The setter always writes qty,
				// so on a summary line assigning QTY leaves the value read back unchanged.
				if (ID_REQUEST == ID_REQUEST_SUMMARY && ID_REQUEST_SUMMARY != Guid.Empty)
					return QTY_SUMMARY;
				else 
					return qty;
			}
			set { qty = value; }
		}

		/// <summary>
		/// Свернутое количество
		/// </summary>
		private decimal qty_summary;
		public decimal QTY_SUMMARY
		{
			get { return qty_summary; }
			set { qty_summary = value; }
		}

		/// <summary>
		/// Потребность
		/// </summary>
		private decimal needs;
		public decimal NEEDS
		{
			get { return needs; }
			set { needs = value; }
		}

		/// <summary>
		/// В пути
		/// </summary>
		private decimal on_the_way;
		public decimal ON_THE_WAY
		{
			get { return on_the_way; }
			set { on_the_way = value; }
		}

		/// <summary>
		/// Summary counterpart of ON_THE_WAY; unlike QTY, the plain property never switches to it,
		/// and the same holds for STORE_REMAIN_QTY_SUMMARY.
		/// </summary>
		private decimal on_the_way_summary;
		public decimal ON_THE_WAY_SUMMARY
		{
			get { return on_the_way_summary; }
			set { on_the_way_summary = value; }
		}

		/// <summary>
		/// Остаток на складе
		/// </summary>
		private decimal store_remain_qty;
		public decimal STORE_REMAIN_QTY
		{
			get { return store_remain_qty; }
			set { store_remain_qty = value; }
		}

		private decimal store_remain_qty_summary;
		public decimal STORE_REMAIN_QTY_SUMMARY
		{
			get { return store_remain_qty_summary; }
			set { store_remain_qty_summary = value; }
		}
		
		/// <summary>
		/// Код товара
		/// </summary>
		private string goods_code;
		public string GOODS_CODE
		{
			get { return goods_code; }
			set { goods_code = value; }
		}	
	
		public bool BY_REST
		{
			// True whenever a lot is set; derived, never stored.
			get { return id_lot_global != Guid.Empty; }
		}

		/// <summary>
		/// Copied by CopyTo but not exported by ToXml.
		/// </summary>
		public Boolean IS_MARKET_CONTRACT_GOODS
		{ get; set; }

		public void ToXml(XmlNode node)
		{
			// Guids are written only when set; no names, store or contractor fields are written at
			// all.
			if (ID_REQUEST != Guid.Empty)
			{
				Utils.AddNode(node, "ID_REQUEST", ID_REQUEST);
			}

			if (ID_REQUEST_ITEM != Guid.Empty)
			{
				Utils.AddNode(node, "ID_REQUEST_ITEM", ID_REQUEST_ITEM);
			}

			if (ID_GOODS != Guid.Empty)
			{
				Utils.AddNode(node, "ID_GOODS", ID_GOODS);
			}

			// Always written, and read through the getter, so a summary line exports its
			// QTY_SUMMARY value here as well.
			Utils.AddNode(node, "QTY", QTY);

			// Zero and negative needs are omitted.
			if (NEEDS > 0)
			{
				Utils.AddNode(node, "NEEDS", NEEDS);
			} 
			
			if (ID_SUPPLIER != Guid.Empty)
			{
				Utils.AddNode(node, "ID_SUPPLIER", ID_SUPPLIER);
			}

		    // PRICE_SUP depends on the supplier, not on its own value: with a supplier a zero
		    // price is written, without one any price is dropped.
		    if (ID_SUPPLIER != Guid.Empty)
			{
				Utils.AddNode(node, "PRICE_SUP", PRICE_SUP);
			}

			if (ID_LOT_GLOBAL != Guid.Empty)
			{
				Utils.AddNode(node, "ID_LOT_GLOBAL", ID_LOT_GLOBAL);
			}

			if (ID_REQUEST_SUMMARY != Guid.Empty)
			{
				Utils.AddNode(node, "ID_REQUEST_SUMMARY", ID_REQUEST_SUMMARY);
			}

			// QTY_SUMMARY is tied to the summary id the same way.
			if (ID_REQUEST_SUMMARY != Guid.Empty)
			{
				Utils.AddNode(node, "QTY_SUMMARY", QTY_SUMMARY);
			}
		}


		/// <summary>
		/// With isNew true the copy keeps the fresh guid from its own constructor and is a distinct
		/// line under Equals; with false it takes this line's id and equals the source.
		/// </summary>
		public object Clone(bool isNew)
		{
			var item = new REQUEST_ITEM();
			CopyTo(item);

			if (!isNew)
				item.id_request_item = this.id_request_item;

			return item;
		}
		
		
		/// <summary>
		/// Copies values onto an existing line. id_request_item, goods_code, ID_GOODS_LONG,
		/// NOT_DISTRIBUTED_QTY, Selected and the validation handler keep the target's own values,
		/// so a copy added to a REQUEST is only goods-indexed if ID_GOODS_LONG is set afterwards.
		/// </summary>
		public void CopyTo(REQUEST_ITEM item)
		{
			item.id_request = this.id_request;
			item.id_request_summary = this.id_request_summary;
			item.id_goods = this.id_goods;
			item.goods_name = (this.goods_name == null) ? null : (string)this.goods_name.Clone();
			item.id_store = this.id_store;
 			item.id_contractor = this.id_contractor;
			item.store_name = (this.store_name == null) ? null : (string)this.store_name.Clone();
			item.id_goods_classifier = this.id_goods_classifier;
			item.goods_classifier_name = (this.goods_classifier_name == null) ? null : (string)this.goods_classifier_name.Clone();
			item.id_producer_global = this.id_producer_global;
			item.producer_name = (this.producer_name == null) ? null : (string)this.producer_name.Clone();
			item.id_supplier = this.id_supplier;
			item.supplier_name = (this.supplier_name == null) ? null : (string)this.supplier_name.Clone();
			item.price_sup = this.price_sup;
			item.id_lot_global = this.id_lot_global;
			item.doc_num = (this.doc_num == null) ? null : (string)this.doc_num.Clone();
			item.doc_date = this.doc_date;
			item.qty = this.qty;
			item.qty_summary = this.qty_summary;
			item.needs = this.needs;
			item.on_the_way = this.on_the_way;
			item.on_the_way_summary = this.on_the_way_summary;
			item.store_remain_qty = this.store_remain_qty;
			item.store_remain_qty_summary = this.store_remain_qty_summary;
			item.IS_MARKET_CONTRACT_GOODS = this.IS_MARKET_CONTRACT_GOODS;
		}

        /// <summary>
        /// Identity is ID_REQUEST_ITEM only; REQUEST's classifier index removes lines through
        /// List.Remove, which uses this comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            var requestItem = obj as REQUEST_ITEM;
            if (requestItem != null)
            {
                return requestItem.ID_REQUEST_ITEM == ID_REQUEST_ITEM;
            }
            return base.Equals(obj);
        }

		private bool selected;
		public bool Selected
		{
			get { return selected; }
			set { selected = value; }
		}

	    /// <summary>
	    /// Numeric goods id that REQUEST uses as its goods index key; it is separate from the guid
	    /// ID_GOODS.
	    /// </summary>
	    private long id_goods_long;
	    public long ID_GOODS_LONG
	    {
	        get { return id_goods_long; }
	        set { id_goods_long = value; }
	    }

		private decimal not_distributed_qty;
		public decimal NOT_DISTRIBUTED_QTY
		{
			get { return not_distributed_qty; }
			set { not_distributed_qty = value; }
		}
		

	    #region IValidatableItem Members

	    /// <summary>
	    /// Stored for the validation framework and reached only through the explicit interface
	    /// property.
	    /// </summary>
	    private ValidationHandler _validationHandler;

	    ValidationHandler IValidatableItem.ValidationHandler
	    {
	        get { return _validationHandler; }
	        set { _validationHandler = value; }
	    }

        string IValidatableItem.ItemText
	    {
	        // The line's text for validation is its goods name, which may be null.
	        get { return goods_name; }
	    }

	    readonly ItemValidator _validator;

	    /// <summary>
	    /// Runs after the field initializers, so the validator receives a line that already has its
	    /// guid.
	    /// </summary>
	    public REQUEST_ITEM()
	    {
	        _validator = new ItemValidator(this);
	    }

	    ItemValidator IValidatableItem.Validator
	    {
	        get { return _validator; }
	    }

	    /// <summary>
	    /// Both IDataErrorInfo members hand the question to the validator, per column or for the
	    /// whole line.
	    /// </summary>
	    string IDataErrorInfo.this[string columnName]
	    {
	        get { return _validator[columnName]; }
	    }

	    string IDataErrorInfo.Error
	    {
	        get { return _validator.Error; }
	    }

	    #endregion
	}
}
