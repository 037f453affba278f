/*
 * Holds one stock line for a goods item in a store, and an exception that reports a shortage
 * together with the lot detail it concerns. STOCK_RECORD is filled either from a live IDataRecord
 * or from a DataRow, and both read columns by name through DalcUtils. After that, every property
 * is a plain field wrapper with no checks or links between values. The exception carries its data
 * in GoodsName and RecordDetail rather than in a message.
 */
using System;
using System.Data;
using ralraRex.Common;
using ralraRex.Interfaces;

namespace ralraRex.BusinessObjects.Store
{

	[Serializable]
	public class NoEnoughtQuantityException : Exception
	{
		private string _goodsName;
		/// <summary>
		/// Public field rather than property; null when the parameterless constructor is used.
		/// </summary>
		public STOCK_RECORD_DETAIL RecordDetail;

		public string GoodsName { get{ return _goodsName; } }

		public NoEnoughtQuantityException() {}

		/// <summary>
		/// No message is passed to the Exception base, so Message holds the default text and
		/// handlers need GoodsName and RecordDetail.
		/// </summary>
		public NoEnoughtQuantityException(string goodsName, STOCK_RECORD_DETAIL recordDetail)
		{
			_goodsName = goodsName;
			RecordDetail = recordDetail;
		}
	}

	public class STOCK_RECORD : DomainObject
	{
		private long _ID_STOCK_RECORD;
		private long _ID_GOODS;
		private long _ID_PRODUCER;
		private string _PRODUCER_NAME;
		private long _FEDERAL_CODE;
		private string _STORE_NAME;
		private string _COD_CODE;
		private string _CONTRACTOR_NAME;
		private long _ID_FOLDER;
		private string _GOODS_NAME;
		private long _ID_STORE;
		private decimal _REMAINS;
		private decimal _RESERVE;
		private decimal _ACCESSIBLE;
		private string _MNEMOCODE;
		private long _ID_UNIT;
		private string _UNIT_NAME;
		private long id_contractor;

		public STOCK_RECORD() {}
		
		/// <summary>
		/// Reads fifteen columns from the current reader row. Neither constructor reads
		/// ID_STOCK_RECORD, ID_FOLDER or MNEMOCODE, so those stay 0 or null until they are set.
		/// </summary>
		public STOCK_RECORD(IDataRecord rec)
		{
			
			_ID_GOODS		= DalcUtils.GetLong		( rec, "ID_GOODS");
			_FEDERAL_CODE	= DalcUtils.GetLong		( rec, "FEDERAL_CODE");
			_GOODS_NAME		= DalcUtils.GetString	( rec, "GOODS_NAME");
			_ID_STORE		= DalcUtils.GetLong		( rec, "ID_STORE");
			_STORE_NAME		= DalcUtils.GetString	( rec, "STORE_NAME");
			_REMAINS		= DalcUtils.GetDecimal	( rec, "REMAINS");
			_RESERVE		= DalcUtils.GetDecimal	( rec, "RESERVE");
			_ACCESSIBLE		= DalcUtils.GetDecimal	( rec, "ACCESSIBLE");
			_ID_UNIT		= DalcUtils.GetLong		( rec, "ID_UNIT");
			_UNIT_NAME		= DalcUtils.GetString	( rec, "UNIT_NAME");
			_ID_PRODUCER	= DalcUtils.GetLong		( rec, "ID_PRODUCER");
			_PRODUCER_NAME	= DalcUtils.GetString	( rec, "PRODUCER_NAME");
			_COD_CODE  = ralraRex.Common.DalcUtils.GetString(rec, "COD_CODE");
			_CONTRACTOR_NAME = ralraRex.Common.DalcUtils.GetString(rec, "CONTRACTOR_NAME");
			id_contractor = ralraRex.Common.DalcUtils.GetLong(rec, "ID_CONTRACTOR");
		}

		/// <summary>
		/// Reads the same columns as the IDataRecord constructor except STORE_NAME, so an object
		/// built from a DataRow keeps STORE_NAME null unless it is set afterwards.
		/// </summary>
		public STOCK_RECORD(DataRow row)
		{
			
			_ID_GOODS		= DalcUtils.GetLong		( row, "ID_GOODS");
			_FEDERAL_CODE	= DalcUtils.GetLong		( row, "FEDERAL_CODE");
			_GOODS_NAME		= DalcUtils.GetString	( row, "GOODS_NAME");
			_ID_STORE		= DalcUtils.GetLong		( row, "ID_STORE");
			_REMAINS		= DalcUtils.GetDecimal	( row, "REMAINS");
			_RESERVE		= DalcUtils.GetDecimal	( row, "RESERVE");
			_ACCESSIBLE		= DalcUtils.GetDecimal	( row, "ACCESSIBLE");
			_ID_UNIT		= DalcUtils.GetLong		( row, "ID_UNIT");
			_UNIT_NAME		= DalcUtils.GetString	( row, "UNIT_NAME");
            _ID_PRODUCER	= DalcUtils.GetLong		( row, "ID_PRODUCER");
			_PRODUCER_NAME	= DalcUtils.GetString	( row, "PRODUCER_NAME");
			_COD_CODE  = ralraRex.Common.DalcUtils.GetString(row, "COD_CODE");
			_CONTRACTOR_NAME = ralraRex.Common.DalcUtils.GetString(row, "CONTRACTOR_NAME");
			id_contractor = ralraRex.Common.DalcUtils.GetLong(row, "ID_CONTRACTOR");
		}

		public long ID_PRODUCER
		{
			get { return _ID_PRODUCER; }
			set { _ID_PRODUCER = value; }
		}
		public string PRODUCER_NAME
		{
			get { return _PRODUCER_NAME; }
			set { _PRODUCER_NAME = value; }
		}
		public long ID_UNIT
		{
			get { return _ID_UNIT; }
			set { _ID_UNIT = value; }
		}
		public string UNIT_NAME
		{
			get { return _UNIT_NAME; }
			set { _UNIT_NAME = value; }
		}

		public long ID_STOCK_RECORD
		{
			get { return _ID_STOCK_RECORD;}
			set { _ID_STOCK_RECORD = value; }
		}

		public long ID_GOODS
		{
			get { return _ID_GOODS;}
			set { _ID_GOODS = value; }
		}

		public long FEDERAL_CODE
		{
			get { return _FEDERAL_CODE;}
			set { _FEDERAL_CODE = value; }
		}

		public string GOODS_NAME
		{
			get { return _GOODS_NAME;}
			set { _GOODS_NAME = value; }
		}

		public long ID_STORE
		{
			get { return _ID_STORE;}
			set { _ID_STORE = value; }
		}

		public string STORE_NAME
		{
			get { return _STORE_NAME;}
			set { _STORE_NAME = value; }
		}

		public long ID_FOLDER
		{
			get { return _ID_FOLDER;}
			set { _ID_FOLDER = value; }
		}

		public decimal REMAINS
		{
			get { return _REMAINS;}
			set { _REMAINS = value; }
		}

		public decimal RESERVE
		{
			get { return _RESERVE;}
			set { _RESERVE = value; }
		}

		/// <summary>
		/// REMAINS, RESERVE and ACCESSIBLE are each stored as read; setting one does not recompute
		/// the others.
		/// </summary>
		public decimal ACCESSIBLE
		{
			get { return _ACCESSIBLE;}
			set { _ACCESSIBLE = value; }
		}

		public string MNEMOCODE
		{
			get { return _MNEMOCODE;}
			set { _MNEMOCODE = value; }
		}
		public string COD_CODE
		{
			get { return _COD_CODE; }
			set { _COD_CODE = value; }
		}
		/// <summary>
		/// Returns the same fixed literal for every record, whatever ID_STORE or STORE_NAME hold,
		/// and the setter discards the value it is given.
		/// </summary>
		public string ID_STORE_STRING
        {
            get { return "Склад №1"; }
            set { }
		}
		public string CONTRACTOR_NAME
		{
			get { return _CONTRACTOR_NAME; }
			set { _CONTRACTOR_NAME = value; }
		}
		/// <summary>
		/// Backed by id_contractor, which both constructors fill from the ID_CONTRACTOR column.
		/// </summary>
		public long ID_CONTRACTOR
		{
			get { return id_contractor; }
			set { id_contractor = value; }
		}
	}
}
