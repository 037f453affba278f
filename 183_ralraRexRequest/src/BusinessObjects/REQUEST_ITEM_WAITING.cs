/*
 * Flat display row for a request line, carrying document, goods, store, supplier and quantity
 * values plus a Selected flag for ITableEditorItem.
 */
using System;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Request.BusinessObjects
{
	public class REQUEST_ITEM_WAITING : ITableEditorItem
	{
		private bool selected;
		private Guid id_request_item;
		private DateTime doc_date;
		private string store;
		private string doc_num;
		private string goods_name;
		private string supplier_name;
		private decimal qty;
		
		private long id_goods;
		private long id_contractor;
		private long id_store;
		private long id_supplier;

		public Guid ID_REQUEST_ITEM
		{
			get { return id_request_item; }
			set { id_request_item = value; }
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

		public string GOODS_NAME
		{
			get { return goods_name; }
			set { goods_name = value; }
		}

		public string SUPPLIER_NAME
		{
			get { return supplier_name; }
			set { supplier_name = value; }
		}

		/// <summary>
		/// Plain stored quantity, with none of the summary switching that REQUEST_ITEM.QTY does.
		/// </summary>
		public decimal QTY
		{
			get { return qty; }
			set { qty = value; }
		}

		public string STORE
		{
			get { return store; }
			set { store = value; }
		}
	
		/// <summary>
		/// Check state of the row; the class itself never reads it.
		/// </summary>
		public bool Selected
		{
			get { return selected; }
			set { selected = value; }
		}
	}
}
