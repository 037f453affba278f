/*
 * Represents one row of a revaluation act: lot, goods, supplier and retail price fields marked
 * DataProperty, plus KIZ marking data and a list of KizItem. Most IPricingItem members map
 * directly to the public fields. The supplier price, its VAT-inclusive form and the per-unit VAT
 * are computed from ISG and its NUMERATOR/DENOMINATOR share, and several setters ignore writes.
 * One ItemValidator per instance serves both IValidatableItem and IDataErrorInfo. The generic
 * Clone rebuilds the validator and KIZ list on a copy, while object Clone copies onto a newly
 * constructed instance through CopyTo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.Compilation;

namespace ralraRex.ActRevaluation2.BusinessObjects
{
	public class ACT_REVALUATION2_ITEM : ITableEditorItem, ICloneable, IPricingItem, IValidatableItem, IDataErrorInfo, IActRevaluationItem, IReserveDocItem, IBalanceOffBalance, IKizEntity, ISimpleKizEntity, ralraRex.Kiz.Extensions.Bases.ICloneable<ACT_REVALUATION2_ITEM>
	{
		/// <summary>
		/// Owned by this row; the generic Clone gives the copy a new list that holds the same
		/// KizItem references.
		/// </summary>
		private List<KizItem> _kiz;
		/// <summary>
		/// Bound to the instance it was created with, so each copy needs its own, which both clone
		/// paths provide.
		/// </summary>
		private ItemValidator _itemValidator;

		public ACT_REVALUATION2_ITEM()
		{
			OFF_BALANCE = false;
			_itemValidator = new ItemValidator(this);
			_kiz = new List<KizItem>();
		}

		[DataProperty]
		public System.Guid ID_ACT_REVALUATION2_ITEM_GLOBAL { get; set; }
				[DataProperty]
		public System.Guid ID_ACT_REVALUATION2_GLOBAL { get; set; }
		[DataProperty]
		/// <summary>
		/// Порядковый номер серии
		/// </summary>
		public System.Int64 ID_LOT { get; set; }

				[DataProperty]
		public System.Guid ID_LOT_GLOBAL { get; set; }
				[DataProperty]
		public System.Decimal QUANTITY { get; set; }
				[EqualityIgnore]
		[DataProperty]
		public System.Decimal QUANTITY_REM { get; set; }
				[DataProperty]
		public System.Int64 ID_STORE { get; set; }
				[DataProperty]
		public System.Int64 ID_GOODS { get; set; }
				[DataProperty]
		public System.Decimal PRODUCER_PRICE { get; set; }
				[DataProperty]
		public System.Decimal SUPPLIER_ADPRICE { get; set; }
				[DataProperty]
		public System.Decimal SUPPLIER_VAT { get; set; }
				[DataProperty]
		public System.Decimal SUPPLIER_PRICE { get; set; }
				[DataProperty]
		public System.Decimal SUPPLIER_PRICE_VAT { get; set; }
				[DataProperty]
		public System.Decimal SUPPLIER_SUM { get; set; }
				[DataProperty]
		public System.Decimal SUPPLIER_VAT_SUM { get; set; }
				[DataProperty]
		public System.Decimal SUPPLIER_SUM_VAT { get; set; }
				[DataProperty]
		public System.Decimal RETAIL_ADPRICE_PER_UNIT { get; set; }
				[DataProperty]
		public System.Decimal RETAIL_ADPRICE { get; set; }
				[DataProperty]
		public System.Decimal RETAIL_VAT { get; set; }
				[DataProperty]
		public System.Decimal RETAIL_PRICE { get; set; }
				[DataProperty]
		public System.Decimal RETAIL_PRICE_VAT { get; set; }
				[DataProperty]
		public System.Decimal RETAIL_SUM { get; set; }
				[DataProperty]
		public System.Decimal RETAIL_VAT_SUM { get; set; }
				[DataProperty]
		public System.Decimal RETAIL_SUM_VAT { get; set; }
				[DataProperty]
		public System.Decimal FACT_ADPRICE { get; set; }

		[DataProperty]
		public System.Guid ID_KIZ_LOT_INPUT { get; set; }
				[DataProperty]
		public System.String GOODS { get; set; }
				[DataProperty]
		public System.String PRODUCER { get; set; }
				[DataProperty]
		public System.String SCALING { get; set; }
				[DataProperty]
		public System.String SERIES { get; set; }
				[DataProperty]
		public System.DateTime BEST_BEFORE { get; set; }
				
				[DataProperty]
		/// <summary>
		/// ссылка на поставщика
		/// </summary>
		public System.Int64 ID_SUPPLIER { get; set; }
				[DataProperty]
		/// <summary>
		/// наименовние поставщика
		/// </summary>
		public System.String SUPPLIER { get; set; }
				[DataProperty]
		public System.Boolean IMPORTANT { get; set; }


		/// <summary>
		/// Регистрационная цена
		/// </summary>
		[DataProperty]
		public System.Decimal REGISTER_PRICE { get; set; }

		/// <summary>
		/// Максимальная цена реализации
		/// </summary>
		[DataProperty]
		public System.Decimal MAX_PRICE_SAL { get; set; }

		[DataProperty]
		public System.Decimal OLD_PRICE { get; set; }
		[DataProperty]
		public System.Decimal OLD_ADPRICE { get; set; }

		[DataProperty]
		public System.Decimal OLD_PRODUCER_PRICE { get; set; }

		[DataProperty]
		public DateTime LOT_DOC_DATE { get; set; }
		[DataProperty]
		public DateTime LOT_INVOICE_DATE { get; set; }

		[DataProperty]
		public System.Decimal LOT_ISG { get; set; }
		
        [DataProperty]
		public decimal ISG { get; set; }

        [DataProperty]
        public decimal VAT { get; set; }

        [DataProperty]
        public int NUMERATOR { get; set; }

        [DataProperty]
        public int DENOMINATOR { get; set; }

        [DataProperty]
		public string RETAIL_PRICE_CHANGE_REASON { get; set; }

		decimal IPricingItem.VAT
		{
			get { return VAT; }
			set { VAT = value; }
		}

		decimal IPricingItem.QUANTITY
		{
			get { return QUANTITY; }
			set { QUANTITY = value; }
		}

		/// <summary>
		/// Writes through the interface are ignored, so pricing code can read the registration
		/// price but never change it.
		/// </summary>
		decimal IPricingItem.REGISTER_PRICE
		{
			get { return REGISTER_PRICE; }
			set { }
		}

		decimal IPricingItem.PRODUCER_PRICE
		{
			get { return PRODUCER_PRICE; }
			set { PRODUCER_PRICE = value; }
		}

		decimal IPricingItem.SUPPLIER_ADPRICE
		{
			get { return SUPPLIER_ADPRICE; }
			set { SUPPLIER_ADPRICE = value; }
		}

		decimal IPricingItem.SUPPLIER_PRICE
		{
			get
			{
                // Subtracts the ISG share from the stored supplier price and floors the result at
                // 0. Example: SUPPLIER_PRICE 100, ISG 30, NUMERATOR 1, DENOMINATOR 2 gives 100 -
                // 30*1/2 = 85; with ISG 300 the result would be negative, so 0 is returned. A
                // DENOMINATOR of 0 throws DivideByZeroException, as decimal division does.
                var result = SUPPLIER_PRICE - ISG * NUMERATOR / DENOMINATOR;
                return result > 0 ? result : 0;
			}
			// Writes are ignored; the value is always derived from the getter.
			set { }
		}

		decimal IPricingItem.SUPPLIER_VAT
		{
			get { return SUPPLIER_VAT; }
			set { }
		}

		decimal IPricingItem.SUPPLIER_VAT_PER_UNIT
		{
			get
			{
				// Both operands go through the interface, so ISG is taken into account. Continuing
				// the example with SUPPLIER_VAT 10: 93.5 - 85 = 8.5.
				return ((IPricingItem)this).SUPPLIER_PRICE_VAT - ((IPricingItem)this).SUPPLIER_PRICE;
			}
			set { }
		}

		decimal IPricingItem.SUPPLIER_PRICE_VAT
		{
			get
			{
				// SUPPLIER_VAT is treated as a percent applied to the ISG-adjusted price, e.g. 85
				// * (1 + 10/100) = 93.5. The stored SUPPLIER_PRICE_VAT field is not used here.
				return ((IPricingItem)this).SUPPLIER_PRICE * (1 + ((IPricingItem)this).SUPPLIER_VAT / 100);
			}
			set { }
		}

		decimal IPricingItem.SUPPLIER_SUM
		{
			get { return SUPPLIER_SUM; }
			set { SUPPLIER_SUM = value; }
		}

		decimal IPricingItem.SUPPLIER_VAT_SUM
		{
			get { return SUPPLIER_VAT_SUM; }
			set { SUPPLIER_VAT_SUM = value; }
		}

		decimal IPricingItem.SUPPLIER_SUM_VAT
		{
			get { return SUPPLIER_SUM_VAT; }
			set { SUPPLIER_SUM_VAT = value; }
		}

		decimal IPricingItem.RETAIL_ADPRICE_PER_UNIT
		{
			get { return RETAIL_ADPRICE_PER_UNIT; }
			set { RETAIL_ADPRICE_PER_UNIT = value; }
		}

		decimal IPricingItem.RETAIL_ADPRICE
		{
			get { return RETAIL_ADPRICE; }
			set { RETAIL_ADPRICE = value; }
		}

		decimal IPricingItem.RETAIL_PRICE
		{
			get { return RETAIL_PRICE; }
			set { RETAIL_PRICE = value; }
		}

		decimal IPricingItem.RETAIL_VAT
		{
			get { return RETAIL_VAT; }
			set { RETAIL_VAT = value; }
		}

		decimal IPricingItem.RETAIL_PRICE_VAT
		{
			get { return RETAIL_PRICE_VAT; }
			set { RETAIL_PRICE_VAT = value; }
		}

		decimal IPricingItem.RETAIL_SUM
		{
			get { return RETAIL_SUM; }
			set { RETAIL_SUM = value; }
		}

		decimal IPricingItem.RETAIL_VAT_SUM
		{
			get { return RETAIL_VAT_SUM; }
			set { RETAIL_VAT_SUM = value; }
		}

		decimal IPricingItem.RETAIL_SUM_VAT
		{
			get { return RETAIL_SUM_VAT; }
			set { RETAIL_SUM_VAT = value; }
		}

		decimal IPricingItem.FACT_ADPRICE
		{
			get { return FACT_ADPRICE; }
			set { FACT_ADPRICE = value; }
		}

		string IPricingItem.RetailPriceChangeReason
		{
			get { return RETAIL_PRICE_CHANGE_REASON; }
			set { RETAIL_PRICE_CHANGE_REASON = value; }
		}

		/// <summary>
		/// New VAT-inclusive retail price minus OLD_PRICE, e.g. 120 - 110 = 10; it is negative when
		/// the price drops.
		/// </summary>
		public decimal PRICE_DIFF => RETAIL_PRICE_VAT - OLD_PRICE;

		ValidationHandler IValidatableItem.ValidationHandler { get; set; }
		string IValidatableItem.ItemText => GOODS;
		ItemValidator IValidatableItem.Validator => _itemValidator;
		/// <summary>
		/// Both IDataErrorInfo members delegate to the same validator that IValidatableItem
		/// exposes.
		/// </summary>
		string IDataErrorInfo.this[string columnName] => _itemValidator[columnName];
		string IDataErrorInfo.Error => _itemValidator.Error;


		[DataProperty]
		public System.Boolean SUPPLIER_USE_VAT { get; set; }
				[DataProperty]
		public System.Decimal GOODS_VAT { get; set; }
				[DataProperty]
		public System.String GOODS_KIND { get; set; }
				[DataProperty]
		public System.String CODE { get; set; }
				[DataProperty]
		public System.Guid ID_GOS_CONTRACT_GOODS { get; set; }

		[DataProperty]
		/// <summary>
		/// Запись с вал.учтена, но не проведена или отрицательное кол-во приведет к отрицательной
		/// остаточной сумме (price*qty), при проведении строка будет с off_balance
		/// = 1
		/// </summary>
		public System.Boolean OFF_BALANCE { get; set; }

		/// <summary>
		/// Для отображения артикула при ошибках 
		/// </summary>
		[DataProperty]
		public System.String GOODS_CODE { get; set; }

		/// <summary>
		/// Весовой товар
		/// </summary>
		public bool IS_WEIGHT { get; set; }

		public string BOX_PACKING_NUMBER { get; set; }

		public string LOT_NAME { get; set; }

		/// <summary>
		/// ID экземпляра КИЗ
		/// </summary>
		[DataProperty]
		public Guid ID_KIZ_GLOBAL { get; set; }

		[DataProperty]
		public bool IS_KIZ_READY { get; set; }
		
		[DataProperty]
		public bool IS_KIZ_SSCC { get; set; }
		
		[DataProperty]
		public int KIZ_NUMERATOR { get; set; }

		[DataProperty]
		public int KIZ_DENOMINATOR { get; set; }

		/// <summary>
		/// True whenever the two parts differ, e.g. 1/10; equal values, including 0/0, give false.
		/// </summary>
		public bool IsKizDisassembled { get { return KIZ_NUMERATOR != KIZ_DENOMINATOR; } }
		
		[DataProperty]
		public bool IS_KIZ { get; set; }

		[DataProperty]
		public string KIZ { get; set; }
		
		[DataProperty]
		public string KIZ_SGTIN { get; set; }

		public decimal KIZ_REMAIN { get; set; }

		/// <summary>
		/// Alias of ID_ACT_REVALUATION2_ITEM_GLOBAL, so writes through the interface change the
		/// row's own id.
		/// </summary>
		Guid ISimpleKizEntity.ID_DOCUMENT_ITEM { get { return ID_ACT_REVALUATION2_ITEM_GLOBAL; } set { ID_ACT_REVALUATION2_ITEM_GLOBAL = value; } }

		/// <summary>
		/// Returns the backing list itself, so callers' changes affect this row and its XML output.
		/// </summary>
		public IList<KizItem> Kiz => _kiz;


		ACT_REVALUATION2_ITEM ralraRex.Kiz.Extensions.Bases.ICloneable<ACT_REVALUATION2_ITEM>.Clone()
		{
			// Validator and KIZ list are then replaced, so the copy checks itself and owns a
			// separate list holding the same KizItem objects.
			ACT_REVALUATION2_ITEM copy = Kz.Ext.MemberwiseCopy(this);
			copy._itemValidator = new ItemValidator(copy);
			copy._kiz = new List<KizItem>(_kiz);
			return copy;
		}

		/// <summary>
		/// Writes a fixed set of fields; supplier prices, OLD_PRICE and lot data are not included.
		/// ID_KIZ_GLOBAL is written only when it is not empty. The KIZ string and each KizItem both
		/// go into nodes named KIZ, so a reader must tell them apart by content.
		/// </summary>
		public void ToXml(XmlNode node)
		{
			Utils.AddNode(node, "ID_ACT_REVALUATION2_ITEM_GLOBAL", ID_ACT_REVALUATION2_ITEM_GLOBAL);
			Utils.AddNode(node, "ID_ACT_REVALUATION2_GLOBAL", ID_ACT_REVALUATION2_GLOBAL);
			Utils.AddNode(node, "ID_LOT_GLOBAL", ID_LOT_GLOBAL);
			Utils.AddNode(node, "QUANTITY", QUANTITY);
			Utils.AddNode(node, "PRODUCER_PRICE", PRODUCER_PRICE);
			Utils.AddNode(node, "SUPPLIER_ADPRICE", SUPPLIER_ADPRICE);
			Utils.AddNode(node, "RETAIL_ADPRICE", RETAIL_ADPRICE);
			Utils.AddNode(node, "RETAIL_VAT", RETAIL_VAT);
			Utils.AddNode(node, "RETAIL_PRICE", RETAIL_PRICE);
			Utils.AddNode(node, "RETAIL_PRICE_VAT", RETAIL_PRICE_VAT);
			Utils.AddNode(node, "RETAIL_SUM", RETAIL_SUM);
			Utils.AddNode(node, "RETAIL_VAT_SUM", RETAIL_VAT_SUM);
			Utils.AddNode(node, "RETAIL_SUM_VAT", RETAIL_SUM_VAT);
			Utils.AddNode(node, "ISG", ISG);
			Utils.AddNode(node, "RETAIL_PRICE_CHANGE_REASON", RETAIL_PRICE_CHANGE_REASON);
			
			Utils.AddNode(node, "KIZ", KIZ);
			Utils.AddNode(node, "IS_KIZ", IS_KIZ);
			if (ID_KIZ_GLOBAL != Guid.Empty) Utils.AddNode(node, "ID_KIZ_GLOBAL", ID_KIZ_GLOBAL);
			
			foreach(var kizItem in _kiz)
				kizItem.ToXml(Utils.AddNode(node, "KIZ"));
		}

		public void CopyTo(ACT_REVALUATION2_ITEM obj)
		{
			// What gets copied is decided entirely by ObjectCopier.
			ObjectCopier.CopyTo(this, obj);
		}

		public object Clone()
		{
			// Starts from a constructed instance, so it has its own validator and an empty KIZ
			// list before CopyTo runs.
			ACT_REVALUATION2_ITEM clone = new ACT_REVALUATION2_ITEM();
			CopyTo(clone);
			return clone;
		}

		long IActRevaluationItem.IdGoods => ID_GOODS;		
		/// <summary>
		/// Maps to the same OLD_PRICE and RETAIL_PRICE_VAT pair that PRICE_DIFF uses.
		/// </summary>
		decimal IActRevaluationItem.OriginalPriceSal => OLD_PRICE;
		decimal IActRevaluationItem.PriceSal => RETAIL_PRICE_VAT;
		DateTime IActRevaluationItem.BestBefore => BEST_BEFORE;
		int IActRevaluationItem.Denominator => DENOMINATOR;
		int IActRevaluationItem.Numerator => NUMERATOR;
		decimal IActRevaluationItem.AdpriceSal => RETAIL_ADPRICE;
		Guid IActRevaluationItem.IdLotGlobal => ID_LOT_GLOBAL;

		// IReserveDocItem
		decimal IReserveDocItem.ACCESSIBLE
		{
			// Reserve code that reads or updates availability works directly on QUANTITY_REM.
			get => QUANTITY_REM;
			set => QUANTITY_REM = value;
		}
		long IReserveDocItem.ID_LOT => ID_LOT;
		decimal IReserveDocItem.QUANTITY => QUANTITY;
		/// <summary>
		/// Through IReserveDocItem these two are always Guid.Empty and null, even when the row's
		/// own ID_KIZ_GLOBAL is set.
		/// </summary>
		Guid IReserveDocItem.IdReserveDoc => Guid.Empty;		
		Guid? IReserveDocItem.ID_KIZ_GLOBAL => null;
	}
}
