/*
 * Describes one lot of goods in a store: its quantities, its unit, purchase and supplier prices
 * with and without VAT, series and expiry, plus a running write-off amount. The DataRow
 * constructor chains to the parameterless one, which zeroes the write-off total, then reads
 * columns by name through the MetaData.Core Utils helpers. WriteOff is the only member with logic;
 * all others are plain field wrappers. NoEnoughtQuantityException in STOCK_RECORD.cs carries an
 * instance of this type.
 */
using System;
using System.Data;
using System.Text;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.BusinessObjects.Store
{
	public class STOCK_RECORD_DETAIL : DomainObject
	{

		private long   _ID_STORE;
		private long   _ID_LOT;
		private	Guid _ID_LOT_GLOBAL = Guid.Empty;
		private string _ID_LOT_STRING;
		private long   _ID_SCALING_RATIO;

		private long _ID_UNIT;
		private string _UNIT_NAME;

		private decimal _REMAINS;
		private decimal _RESERVE;
		private decimal _ACCESSIBLE;
		/// <summary>
		/// Running total built by WriteOff; the row constructor never reads it from the data.
		/// </summary>
		private decimal _QUANTITY_TO_WRITEOFF;

		private decimal _LOT_PRICE;
		private decimal _LOT_PRICE_VAT;
		private decimal _LOT_PRICE_SUPPLIER;
		private decimal _LOT_PRICE_SUPPLIER_VAT;
		private decimal _PRICE_PRODUCER;
		private String seriesNumber;

		/// <summary>
		/// SERIES_NUMBER and BEST_BEFORE are the only properties in this class tagged TableField.
		/// </summary>
		[TableField]
		public string SERIES_NUMBER
		{
			get { return seriesNumber; }
			set { seriesNumber = value; }
		}

		private string invoice_source;

		public string INVOICE_SOURCE
		{
			get { return invoice_source; }
			set { invoice_source = value; }
		}

		/// <summary>
		/// Stays at DateTime.MinValue until set; the row constructor overwrites it with whatever
		/// Utils.GetDate returns for BEST_BEFORE.
		/// </summary>
		private DateTime best_before = DateTime.MinValue;

		[TableField]
		public DateTime BEST_BEFORE
		{
			get { return best_before; }
			set { best_before = value; }
		}

		public STOCK_RECORD_DETAIL() : base()
		{
			_QUANTITY_TO_WRITEOFF = 0;
		}
		
		/// <summary>
		/// Uses the Utils alias from MetaData.Core rather than DalcUtils. The last three columns go
		/// through the property setters, which store the values unchanged.
		/// </summary>
		public STOCK_RECORD_DETAIL(DataRow row) : this()
		{
			_ID_LOT_STRING			= Utils.GetString	(row, "ID_LOT_STRING");
			_ID_STORE				= Utils.GetLong		(row, "ID_STORE");
			_ID_LOT					= Utils.GetLong		(row, "ID_LOT");
			_ID_LOT_GLOBAL			= Utils.GetGuid		(row, "ID_LOT_GLOBAL");
			_ID_SCALING_RATIO		= Utils.GetLong		(row, "ID_SCALING_RATIO");

			_ID_UNIT				= Utils.GetLong		(row, "ID_UNIT");
			_UNIT_NAME				= Utils.GetString	(row, "UNIT_NAME");

			_REMAINS				= Utils.GetDecimal	(row, "REMAINS");
			_RESERVE				= Utils.GetDecimal	(row, "RESERVE");
			_ACCESSIBLE				= Utils.GetDecimal	(row, "ACCESSIBLE");

			_PRICE_PRODUCER			= Utils.GetDecimal	(row, "PRICE_PRODUCER");

			_LOT_PRICE				= Utils.GetDecimal	(row, "LOT_PRICE");
			_LOT_PRICE_VAT			= Utils.GetDecimal	(row, "LOT_PRICE_VAT");
			_LOT_PRICE_SUPPLIER		= Utils.GetDecimal	(row, "LOT_PRICE_SUPPLIER");
			_LOT_PRICE_SUPPLIER_VAT = Utils.GetDecimal	(row, "LOT_PRICE_SUPPLIER_VAT");

			SERIES_NUMBER			= Utils.GetString	(row, "SERIES_NUMBER");
			BEST_BEFORE				= Utils.GetDate		(row, "BEST_BEFORE");
			INVOICE_SOURCE			= Utils.GetString	(row, "INVOICE_SOURCE");
		}

		public Guid ID_LOT_GLOBAL
		{
			get { return _ID_LOT_GLOBAL; }
			set { _ID_LOT_GLOBAL=value; }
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
		
		public long ID_LOT
		{
			get { return _ID_LOT;}
			set { _ID_LOT = value; }
		}

		public long ID_STORE
		{
			get { return _ID_STORE;}
			set { _ID_STORE = value; }
		}

		public string ID_LOT_STRING
		{
			get { return _ID_LOT_STRING;}
			set { _ID_LOT_STRING = value; }
		}

		public long ID_SCALING_RATIO
		{
			get { return _ID_SCALING_RATIO;}
			set { _ID_SCALING_RATIO = value; }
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

		public decimal ACCESSIBLE
		{
			get { return _ACCESSIBLE;}
			set { _ACCESSIBLE = value; }
		}

		public decimal LOT_PRICE
		{
			get { return _LOT_PRICE;}
			set { _LOT_PRICE = value; }
		}

		public decimal LOT_PRICE_VAT
		{
			get { return _LOT_PRICE_VAT;}
			set { _LOT_PRICE_VAT = value; }
		}

		public decimal LOT_PRICE_SUPPLIER
		{
			get { return _LOT_PRICE_SUPPLIER; }
			set { _LOT_PRICE_SUPPLIER = value; }
		}

		public decimal LOT_PRICE_SUPPLIER_VAT
		{
			get { return _LOT_PRICE_SUPPLIER_VAT; }
			set { _LOT_PRICE_SUPPLIER_VAT = value; }
		}

		public decimal PRICE_PRODUCER
		{
			get { return _PRICE_PRODUCER; }
			set { _PRICE_PRODUCER = value; }
		}

		public decimal QUANTITY_TO_WRITEOFF
		{
			get { return _QUANTITY_TO_WRITEOFF;}
			set { _QUANTITY_TO_WRITEOFF = value; }
		}

		
		/// <summary>
		/// Adds the smaller of the request and ACCESSIBLE to QUANTITY_TO_WRITEOFF: with ACCESSIBLE
		/// 5, WriteOff(8) adds 5 and WriteOff(3) adds 3. ACCESSIBLE itself is not lowered, so each
		/// call compares against the same value and the total across several calls is not capped by
		/// it.
		/// </summary>
		public void WriteOff(decimal quantityToWriteOff)
		{
			decimal writeOfferQuantity = _ACCESSIBLE >= quantityToWriteOff? quantityToWriteOff: _ACCESSIBLE;
			_QUANTITY_TO_WRITEOFF += writeOfferQuantity;
		}

		#region DomainObject Members

		/// <summary>
		/// Returns the same constant for every instance, whatever the lot fields hold.
		/// </summary>
		public override string PrimaryKey
		{
			get { return ""; }
		}


		#endregion
	}
}
