/*
 * Holds the data models for price lists: a list header with its items, unload rows and supplier
 * prices. PRICE_LIST also caches supplier prices for the pricing engine. RefreshSupplierPrices
 * fills three dictionaries: per contractor per goods, and the lowest and highest price per goods.
 * GetMinSupplierPrice, GetMaxSupplierPrice and TryGetSupplierPrice only find data after that call.
 * PRICE_LIST_ITEM keeps its sale date, markup, VAT and sale price in a nested
 * PRICE_LIST_ITEM_PRICE and derives its totals from the stored prices and QTY. The unload classes
 * fill themselves from the current SqlDataReader row.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.Compilation;

namespace ralraRex.PriceList.PriceList.BusinessObjects
{
	public class PRICE_LIST : IBusinessObject, IPricingEnvironment
	{
		#region Properties

		/// <summary>
		/// Has no setter: callers add and remove items on the one list created with the object.
		/// </summary>
		public List<PRICE_LIST_ITEM> Items
		{
			get { return items; }
		}

		public Guid ID_PRICE_LIST { get; set; }

		public Guid ID_PRICE_LIST_TYPE { get; set; }

		public long ID_STORE { get; set; }

		public DateTime DATE_DELETED { get; set; }

		public long ID_PRICING_PRICING_MODEL { get; set; }

		public long ID_CONTRACTOR { get; set; }

		public string PRICE_LIST_TYPE { get; set; }

		public string STORE { get; set; }

		#endregion

		#region Fields

		private readonly List<PRICE_LIST_ITEM> items = new List<PRICE_LIST_ITEM>();

		public long TIMESTAMP { get; set; }

		public long IdContractor {
			get { return ID_CONTRACTOR; }
		}

		public long IdStore {
			get { return ID_STORE; }
		}

		/// <summary>
		/// Becomes true once RefreshSupplierPrices has recorded at least one contractor.
		/// </summary>
		public bool ContainsSupplierPrices {
			get { return _supplierPrices.Count > 0; }
		}

		public IEnumerable<Tuple<long, string>> Suppliers {
			// Built anew on each enumeration as (contractor id, contractor name) pairs, in
			// dictionary order.
			get { return _supplierPrices.Select(supplierPrice => new Tuple<long, string>(supplierPrice.Key, supplierPrice.Value.Item1)); }
		}

		public string FORMULA { get; set; }

		public Guid RowGuid
		{
			get { return ID_PRICE_LIST; }
		}

		public long RowId
		{
			// Always 0, so this row is identified only through RowGuid.
			get { return 0; }
		}

		public string RowText
		{
			// string.Format turns a null type or store name into an empty string rather than
			// failing.
			get { return string.Format("{0} для склада {1}", PRICE_LIST_TYPE, STORE); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Writes only the fields that are set: an empty Guid, a zero store or a blank formula is
		/// left out, while TIMESTAMP is always written, even when 0.
		/// </summary>
		public void ToXml(System.Xml.XmlNode root)
		{
			if(ID_PRICE_LIST != Guid.Empty)
				Utils.AddNode(root, "ID_PRICE_LIST", ID_PRICE_LIST);

			if(ID_PRICE_LIST_TYPE != Guid.Empty)
				Utils.AddNode(root, "ID_PRICE_LIST_TYPE", ID_PRICE_LIST_TYPE);

			if(ID_STORE != 0)
				Utils.AddNode(root, "ID_STORE", ID_STORE);

			if (!String.IsNullOrWhiteSpace(FORMULA))
				Utils.AddNode(root, "FORMULA", FORMULA);

			Utils.AddNode(root, "TIMESTAMP", TIMESTAMP);
		}

		/// <summary>
		/// Merges into the caches without clearing them, so repeated calls add to earlier data. Min
		/// and max only ever tighten: for goods 5 priced 10 by contractor A and then 8 by
		/// contractor B, the minimum is 8 and the maximum is 10. If A later resends 12, the maximum
		/// becomes 12 but the minimum stays 8.
		/// </summary>
		public void RefreshSupplierPrices(List<PriceListItemSupplierPrice> supplierPrices)
		{
			foreach (var sp in supplierPrices)
			{
				if (!_supplierPrices.ContainsKey(sp.ID_CONTRACTOR))
				{
					// The contractor name is fixed by the first entry seen for that id; later
					// names for the same id are ignored.
					_supplierPrices.Add(sp.ID_CONTRACTOR, new Tuple<string, Dictionary<long, double>>(sp.CONTRACTOR, new Dictionary<long, double>()));
				}
				// A repeated contractor and goods pair overwrites the earlier price; the decimal
				// is stored as a double.
				_supplierPrices[sp.ID_CONTRACTOR].Item2[sp.ID_GOODS] = (double)sp.PRICE;

				if(!_supplierGoodsMin.ContainsKey(sp.ID_GOODS) || _supplierGoodsMin[sp.ID_GOODS] > (double)sp.PRICE)
				{
					_supplierGoodsMin[sp.ID_GOODS] = (double) sp.PRICE;
				}
				if (!_supplierGoodsMax.ContainsKey(sp.ID_GOODS) || _supplierGoodsMax[sp.ID_GOODS] < (double)sp.PRICE)
				{
					_supplierGoodsMax[sp.ID_GOODS] = (double) sp.PRICE;
				}
			}
		}

		/// <summary>
		/// Returns null when no supplier price has been recorded for the goods.
		/// </summary>
		public double? GetMinSupplierPrice(long idGoods)
		{
			if (!_supplierGoodsMin.ContainsKey(idGoods))
				return new double?();
			return _supplierGoodsMin[idGoods];
		}

		public double? GetMaxSupplierPrice(long idGoods)
		{
			if (!_supplierGoodsMax.ContainsKey(idGoods))
				return new double?();
			return _supplierGoodsMax[idGoods];
		}

		/// <summary>
		/// Sets price to 0 whenever it returns false, so callers must check the result and not the
		/// value.
		/// </summary>
		public bool TryGetSupplierPrice(long idSupplier, long idGoods, out Double price)
		{
			price = 0;
			if (!_supplierPrices.ContainsKey(idSupplier))
				return false;
			if (!_supplierPrices[idSupplier].Item2.ContainsKey(idGoods))
				return false;
			price = _supplierPrices[idSupplier].Item2[idGoods];
			return true;
		}

		public PricingSourceType PricingSource
		{
			get { return PricingSourceType.PriceList; }
		}

		#endregion

		/// <summary>
		/// Highest price seen per goods id across all contractors.
		/// </summary>
		private readonly Dictionary<long, double> _supplierGoodsMax = new Dictionary<long, double>();

		/// <summary>
		/// Lowest price seen per goods id across all contractors.
		/// </summary>
		private readonly Dictionary<long, double> _supplierGoodsMin = new Dictionary<long, double>();

		/// <summary>
		/// Keyed by contractor id; each value pairs the contractor name with a goods id to price
		/// map.
		/// </summary>
		private readonly Dictionary<long, Tuple<string, Dictionary<long, double>>> _supplierPrices =
			new Dictionary<long, Tuple<string, Dictionary<long, double>>>();
	}

	public class PRICE_LIST_UNLOAD
	{
		#region Public properties

		public string NAME_UNLOAD { get; set; }

		public string ACCESS_POINT { get; set; }

		public DateTime DATE_CREATE { get; set; }

		public Guid ID_PRICE_LIST { get; set; }

		public Int32 COUNT_ITEMS { get; set; }

		/// <summary>
		/// The setter can replace the list, including with null.
		/// </summary>
		public List<PRICE_LIST_ITEM_UNLOAD> ITEMS
		{
			get { return items; }
			set { items = value; }
		}

		/// <summary>
		/// Reads only the current row, so the caller must call Read() first. ITEMS is not filled
		/// here, and a missing column makes the reader indexer throw.
		/// </summary>
		public void FromDataReader(SqlDataReader reader)
		{
			ID_PRICE_LIST = Utils.GetGuid(reader["ID_PRICE_LIST"]);
			DATE_CREATE = Utils.GetDate(reader["DATE_CREATE"]);
			ACCESS_POINT = Utils.GetString(reader["ACCESS_POINT"]);
			NAME_UNLOAD = Utils.GetString(reader["NAME_UNLOAD"]);
			COUNT_ITEMS = Utils.GetInt(reader["COUNT_ITEMS"]);
		}

		#endregion

		#region Fields

		private List<PRICE_LIST_ITEM_UNLOAD> items =
			new List<PRICE_LIST_ITEM_UNLOAD>();

		#endregion
	}

	public class PRICE_LIST_ITEM : ITableEditorItem, ICloneable, IPricingItem, IBalanceOffBalance
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		public PRICE_LIST_ITEM()
		{
			// Sets OFF_BALANCE explicitly so a new item always starts on balance.
			OFF_BALANCE = false;
		}

		#region Properties

		public Boolean SELECTED { get; set; }

		/// <summary>
		/// PRICE_DATE, ADPRICE_SAL, VAT_SAL and PRICE_SAL all read and write this object, so
		/// assigning CurrentPrice changes all four at once.
		/// </summary>
		private PRICE_LIST_ITEM_PRICE currentPrice = new PRICE_LIST_ITEM_PRICE();
		public PRICE_LIST_ITEM_PRICE CurrentPrice
		{
			get { return currentPrice; }
			set { currentPrice = value; }
		}

		[DataReaderProperty]
		public Guid ID_PRICE_LIST_ITEM { get; set; }

		[DataReaderProperty]
		public Guid ID_PRICE_LIST { get; set; }

		[DataReaderProperty]
		public Guid ID_LOT_GLOBAL { get; set; }

		[DataReaderProperty]
		public DateTime DATE_DELETED { get; set; }

		public long ID_STORE { get; set; }

		public long ID_GOODS { get; set; }

		public string GOODS { get; set; }

		public string PRODUCER { get; set; }

		public string COUNTRY { get; set; }

		public long ID_SUPPLIER { get; set; }

		public string SUPPLIER { get; set; }

		public decimal QTY { get; set; }

		public DateTime BEST_BEFORE { get; set; }

		public Boolean IMPORTANT { get; set; }

		public DateTime PRICE_DATE
		{
			get { return currentPrice.PRICE_DATE; }
			set { currentPrice.PRICE_DATE = value; }
		}

		public decimal PRICE_PROD { get; set; }

		public decimal ADPRICE_SUP { get; set; }

		public decimal PRICE_SUP0 { get; set; }

		public decimal VAT_SUP { get; set; }

		public decimal PVAT_SUP { get; set; }

		public decimal PRICE_SUP { get; set; }

		[DataReaderProperty]
		public decimal ADPRICE_SAL
		{
			get { return currentPrice.ADPRICE_SAL; }
			set { currentPrice.ADPRICE_SAL = value; }
		}

		[DataReaderProperty]
		public decimal VAT_SAL
		{
			get { return currentPrice.VAT_SAL; }
			set { currentPrice.VAT_SAL = value; }
		}

		public decimal PRICE_SAL0 { get; set; }

		[DataReaderProperty]
		public decimal PVAT_SAL
		{
			// Derived from PRICE_SAL and PRICE_SAL0, not from currentPrice.PVAT_SAL. For example,
			// 120 minus 100 gives 20. It has no setter.
			get { return PRICE_SAL - PRICE_SAL0; }
		}

		[DataReaderProperty]
		public decimal PRICE_SAL
		{
			get { return currentPrice.PRICE_SAL; }
			set { currentPrice.PRICE_SAL = value; }
		}

		public Guid ID_GOS_CONTRACT_GOODS { get; set; }

		public decimal PriceListItemLotSum
		{
			// Uses the lot's sale price, so its difference from PriceListItemSum is QTY times
			// PriceSalDifference.
			get { return LOT_PRICE_SAL * QTY; }
		}

		public decimal PriceListItemSum
		{
			get { return PRICE_SAL * QTY; }
		}		
		#endregion

		#region Implementation of ICloneable

		/// <summary>
		/// Клонирование объекта
		/// </summary>
		public object Clone()
		{
			// Delegates to CopyTo, so any field added to the item must also be copied there to
			// survive cloning.
			PRICE_LIST_ITEM result = new PRICE_LIST_ITEM();
			CopyTo(result);
			return result;
		}

		#endregion

		#region Dynamic Tracking Moscow

		public decimal VAT { get; set; } // НДС

		/// <summary>
		/// Mirrors QTY; the empty setter discards assignments, and the other properties below with
		/// empty setters behave the same.
		/// </summary>
		public decimal QUANTITY
		{
			get { return QTY; }
			set { }
		}

		public decimal REGISTER_PRICE { get; set; } // Государственная регистрационная цена

		public decimal MAX_PRICE_SAL { get; set; } // Предельная цена

		public decimal PRODUCER_PRICE
		{
			get { return PRICE_PROD; }
			set { }
		} // Цена производителя

		public decimal SUPPLIER_ADPRICE
		{
			get { return ADPRICE_SUP; }
			set { ADPRICE_SUP = value; }
		} // Торговая наценка оптового звена

		public decimal SUPPLIER_PRICE
		{
			get { return PRICE_SUP0; }
			set { }
		} // Цена оптового звена без НДС за единицу товара

		public decimal SUPPLIER_VAT
		{
			get { return VAT_SUP; }
			set { }
		} // Суммма НДС

		public decimal SUPPLIER_VAT_PER_UNIT
		{
			get { return PVAT_SUP; }
			set { }
		} // Сумма НДС, приходящаяся на единицу товара

		public decimal SUPPLIER_PRICE_VAT
		{
			get { return PRICE_SUP; }
			set { }
		} // Цена оптового звена с НДС за единицу товара

		public decimal SUPPLIER_SUM
		{
			// With PRICE_SUP0 100 and QTY 3, this gives 300.
			get { return PRICE_SUP0 * QTY; }
			set { }
		} // Сумма за весь товар без НДС

		public decimal SUPPLIER_VAT_SUM
		{
			// With PRICE_SUP 110, PRICE_SUP0 100 and QTY 3, this gives (110 − 100) × 3 = 30.
			get { return (PRICE_SUP - PRICE_SUP0) * QTY; }
			set { }
		} // Сумма НДС по оптовой цене

		public decimal SUPPLIER_SUM_VAT
		{
			get { return PRICE_SUP * QTY; }
			set { }
		} // Сумма за весь товар с НДС

		public decimal RETAIL_ADPRICE_PER_UNIT { get; set; } // База для розничной наценки

		/// <summary>
		/// Unlike most supplier aliases, the retail aliases write through, so setting them changes
		/// the underlying sale fields.
		/// </summary>
		public decimal RETAIL_ADPRICE
		{
			get { return ADPRICE_SAL; }
			set { ADPRICE_SAL = value; }
		} // Розничная наценка

		public decimal RETAIL_PRICE
		{
			get { return PRICE_SAL0; }
			set { PRICE_SAL0 = value; }
		} // Цена розничного звена без НДС за единицу

		public decimal RETAIL_VAT
		{
			get { return VAT_SAL; }
			set { VAT_SAL = value; }
		} // Размер НДС в % от рознич. накрутки

		public decimal RETAIL_PRICE_VAT
		{
			get { return PRICE_SAL; }
			set { PRICE_SAL = value; }
		} // Цена розничного звена с НДС за единицу товара

		public decimal RETAIL_SUM
		{
			get { return PRICE_SAL0 * QTY; }
			set { }
		} // Сумма за весь товар без НДС

		public decimal RETAIL_VAT_SUM
		{
			// With PRICE_SAL 120, PRICE_SAL0 100 and QTY 2, this gives 40.
			get { return (PRICE_SAL - PRICE_SAL0) * QTY; }
			set { }
		} // Сумма НДС по рознич. цене

		public decimal RETAIL_SUM_VAT
		{
			get { return PRICE_SAL * QTY; }
			set { }
		} // Сумма за весь товар с НДС

		public decimal FACT_ADPRICE { get; set; } // Реальное наценка с учетом округления

		/// <summary>
		/// Holds the raw value, which may be 0 or negative; only the NUMERATOR getter clamps it.
		/// </summary>
		private int numerator;

		private int denominator;
		
		public int NUMERATOR
		{
			// Any value below 1, including the default 0, reads as 1.
			get { return (numerator >= 1) ? numerator : 1; }
			set { numerator = value; }
		}

		public int DENOMINATOR
		{
			// Clamped like NUMERATOR, so the value read back is never below 1.
			get { return (denominator >= 1) ? denominator : 1; }
			set { denominator = value; }
		}

		/// <summary>
		/// Copies scalars and the raw numerator and denominator, so values below 1 stay unclamped
		/// in the copy. currentPrice is cloned, so the copy's sale date, markup, VAT and price can
		/// change without touching the source.
		/// </summary>
		public void CopyTo(PRICE_LIST_ITEM obj)
		{
			obj.SELECTED = SELECTED;
			obj.ID_PRICE_LIST_ITEM = ID_PRICE_LIST_ITEM;
			obj.ID_PRICE_LIST = ID_PRICE_LIST;
			obj.ID_LOT_GLOBAL = ID_LOT_GLOBAL;
			obj.DATE_DELETED = DATE_DELETED;
			obj.ID_STORE = ID_STORE;
			obj.ID_GOODS = ID_GOODS;
			obj.GOODS = GOODS == null ? null : (string) GOODS.Clone();
			obj.PRODUCER = PRODUCER == null ? null : (string) PRODUCER.Clone();
			obj.COUNTRY = COUNTRY == null ? null : (string) COUNTRY.Clone();
			obj.ID_SUPPLIER = ID_SUPPLIER;
			obj.SUPPLIER = SUPPLIER == null ? null : (string) SUPPLIER.Clone();
			obj.QTY = QTY;
			obj.BEST_BEFORE = BEST_BEFORE;
			obj.IMPORTANT = IMPORTANT;
			obj.REGISTER_PRICE = REGISTER_PRICE;
			obj.MAX_PRICE_SAL = MAX_PRICE_SAL;
			obj.PRICE_PROD = PRICE_PROD;
			obj.ADPRICE_SUP = ADPRICE_SUP;
			obj.PRICE_SUP0 = PRICE_SUP0;
			obj.VAT_SUP = VAT_SUP;
			obj.PVAT_SUP = PVAT_SUP;
			obj.PRICE_SUP = PRICE_SUP;
			obj.PRICE_SAL0 = PRICE_SAL0;
			obj.VAT = VAT;
			obj.RETAIL_ADPRICE_PER_UNIT = RETAIL_ADPRICE_PER_UNIT;
			obj.FACT_ADPRICE = FACT_ADPRICE;
			obj.numerator = numerator;
			obj.denominator = denominator;
			obj.ID_GOS_CONTRACT_GOODS = ID_GOS_CONTRACT_GOODS;
			obj.OFF_BALANCE = OFF_BALANCE;
			obj.LOT_PRICE_SAL = LOT_PRICE_SAL;
			// Without Clone, both items would share one price object, and editing either item's
			// sale price would change the other.
			obj.currentPrice = (PRICE_LIST_ITEM_PRICE) currentPrice.Clone();
		}

		#endregion

		public bool OFF_BALANCE { get; set; }

		public decimal LOT_PRICE_SAL { get; set; }

		public decimal PriceSalDifference
		{
			// For example, a PRICE_SAL of 150 against a LOT_PRICE_SAL of 140 gives 10; a negative
			// value means the list price is below the lot price.
			get { return PRICE_SAL - LOT_PRICE_SAL; }
		}

		public string RetailPriceChangeReason { get; set; }
	}

	public class PRICE_LIST_ITEM_UNLOAD
	{
		#region Public properties
		public decimal REGISTER_PRICE { get; set; }

		public Boolean IMPORTANT { get; set; }

		public Guid ID_PRICE_LIST { get; set; }

		public Guid ID_PRICE_LIST_ITEM { get; set; }

		public DateTime BEST_BEFORE { get; set; }

		public decimal PRICE_SAL { get; set; }

		public decimal QTY { get; set; }

		public string UNIT { get; set; }

		public Guid ID_LOT_GLOBAL { get; set; }

		public string GOODS_NAME { get; set; }

		public string PRODUCER { get; set; }

		#endregion

		/// <summary>
		/// Reads only the current row after the caller's Read(); each column must exist in the
		/// result set or the reader indexer throws.
		/// </summary>
		public void FromDataReader(SqlDataReader reader)
		{
			ID_PRICE_LIST = Utils.GetGuid(reader["ID_PRICE_LIST"]);
			ID_PRICE_LIST_ITEM = Utils.GetGuid(reader["ID_PRICE_LIST_ITEM"]);
			ID_LOT_GLOBAL = Utils.GetGuid(reader["ID_LOT_GLOBAL"]);
			GOODS_NAME = Utils.GetString(reader["GOODS_NAME"]);
			PRODUCER = Utils.GetString(reader["PRODUCER"]);
			UNIT = Utils.GetString(reader["UNIT"]);
			QTY = Utils.GetDecimal(reader["QTY"]);
			PRICE_SAL = Utils.GetDecimal(reader["PRICE_SAL"]);
			BEST_BEFORE = Utils.GetDate(reader["BEST_BEFORE"]);
			REGISTER_PRICE = Utils.GetDecimal(reader["REGISTER_PRICE"]);
			IMPORTANT = Utils.GetBool(reader["IMPORTANT"]);
		}
	}

	/// <summary>
	/// One input row for PRICE_LIST.RefreshSupplierPrices: a contractor's price for one goods id.
	/// </summary>
	public class PriceListItemSupplierPrice
	{
		#region Public properties

		public string CONTRACTOR { get; set; }

		public Int64 ID_CONTRACTOR { get; set; }

		public Int64 ID_GOODS { get; set; }

		public decimal PRICE { get; set; } 

		#endregion
	}

	/// <summary>
	/// The DataProperty attributes give the data names that each property is matched to.
	/// </summary>
	public class SupplierPrices : ITableEditorItem
	{

		#region Public properties

		[DataProperty("contractor")]
		public string Contractor { get; set; }

		[DataProperty("price")]
		public decimal Price { get; set; }

		[DataProperty("srok")]
		public DateTime Srok { get; set; }

		[DataProperty("kol")]
		public int Kol { get; set; }

		#endregion
	}

	public class PRICE_LIST_ITEM_PRICE : ICloneable
	{
		public Guid ID_PRICE_LIST_ITEM { get; set; }

		public DateTime PRICE_DATE { get; set; }

		public decimal ADPRICE_SAL { get; set; }

		public decimal VAT_SAL { get; set; }

		public decimal PVAT_SAL { get; set; }

		public decimal PRICE_SAL { get; set; }

		#region Implementation of ICloneable

		public object Clone()
		{
			// Every field is a value type or Guid, so this member-wise copy yields a fully
			// independent object.
			return new PRICE_LIST_ITEM_PRICE
			       	{
			       		ID_PRICE_LIST_ITEM = ID_PRICE_LIST_ITEM,
			       		PRICE_DATE = PRICE_DATE,
			       		ADPRICE_SAL = ADPRICE_SAL,
			       		PRICE_SAL = PRICE_SAL,
			       		PVAT_SAL = PVAT_SAL,
			       		VAT_SAL = VAT_SAL
			       	};
		}

		#endregion
	}
}
