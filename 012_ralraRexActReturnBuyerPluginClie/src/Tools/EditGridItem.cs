/*
 * Wraps one return-to-buyer item business object as a bindable grid row. Most properties read and
 * write the wrapped object directly, while names, unit and tax rates live only in private fields
 * on the row. Static FillByGood and FillByLot build a row from database goods or lot records
 * through lazily fetched shared business-logic instances, and the constructor that takes a stored
 * item reuses them to restore the display fields. Net prices and totals are computed on each read
 * from the price with tax, the tax rate and the quantity, so setters raise change notifications
 * for the totals they affect. Validation, error info and contract-goods binding are forwarded to
 * the wrapped object, and the implicit conversion hands that same object back out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;


using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Contracts.Client;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Server.Core.ScalingRatio;
using ralraRex.Client.Core;

namespace ralraRex.ActReturnBuyerPlugin.Client.Tools {
	public class EditGridItem : INotifyPropertyChanged, IDataErrorInfo, ICloneable,
		MetaData.Core.MetaGe.ITableEditorItem, IValidatableItem, IContractsGoodsDocItem {
		/// <summary>
		/// Shared by all rows; each field stays null until its property below first fetches it from
		/// the provider, and later reads reuse that instance.
		/// </summary>
		private static GOODS_BL goods_BL;
		private static ralraRex.Server.Core.LOT_BL lot_BL;
		private static SCALING_RATIO_BL scalingRatio_BL;
		private static TAX_TYPE_BL taxType_BL;
		private static STORE_BL store_BL;
		private static ActReturnBuyerPlugin.Server.MV_ACT_RETURN_TO_BUYER_ITEM_BL mvAct_BL;
		private static GOODS_BL Goods_BL {
			get {
				return goods_BL ?? (goods_BL = (GOODS_BL) Common.BLProvider.Instance.GetBL(typeof (GOODS_BL)));
			}
		}
		private static ralraRex.Server.Core.LOT_BL Lot_BL {
			get {
				return lot_BL ?? (lot_BL = (ralraRex.Server.Core.LOT_BL) Common.BLProvider.Instance.GetBL(typeof (ralraRex.Server.Core.LOT_BL)));
			}
		}
		private static SCALING_RATIO_BL ScalingRatio_BL {
			get {
				return scalingRatio_BL ?? (scalingRatio_BL = (SCALING_RATIO_BL) Common.BLProvider.Instance.GetBL(typeof (SCALING_RATIO_BL)));
			}
		}
		private static TAX_TYPE_BL TaxType_BL {
			get {
				return taxType_BL ?? (taxType_BL = (TAX_TYPE_BL) Common.BLProvider.Instance.GetBL(typeof (TAX_TYPE_BL)));
			}
		}
		private static STORE_BL Store_BL {
			get {
				return store_BL ?? (store_BL = (STORE_BL) Common.BLProvider.Instance.GetBL(typeof (STORE_BL)));
			}
		}
		/// <summary>
		/// Unlike the others, this instance is constructed directly rather than obtained from the
		/// provider.
		/// </summary>
		private static ActReturnBuyerPlugin.Server.MV_ACT_RETURN_TO_BUYER_ITEM_BL MvAct_BL {
			get {
				return mvAct_BL ?? (mvAct_BL = new ActReturnBuyerPlugin.Server.MV_ACT_RETURN_TO_BUYER_ITEM_BL());
			}
		}
		/// <summary>
		/// Runs a fresh tax-type query on each call; nothing is cached per row.
		/// </summary>
		public IList GetTaxList() {
			return TaxList;
		}
		private IList TaxList {
			get {
				return TaxType_BL.GetList(null);
			}
		}
		/// <summary>
		/// Lists scaling ratios for the row's current IdGood, so the result changes when the good
		/// changes.
		/// </summary>
		public IList GetUnitList() {
			return UnitList;
		}
		private IList UnitList {
			get {
				return ScalingRatio_BL.GetList(IdGood);
			}
		}

		/// <summary>
		/// Builds a row with no lot for a good. The unit id comes from the good's default unit,
		/// while the scaling ratio is the base one picked from the good's ratio list, so the two
		/// can refer to different units. The supplier comes from client configuration, and Quantity
		/// starts at 0.
		/// </summary>
		public static EditGridItem FillByGood(long idGoods) {
			GOODS goods = (GOODS) Goods_BL.Load(idGoods);
			IList scalingRatios = ScalingRatio_BL.GetList(idGoods);
			EditGridItem egi = new EditGridItem();
			egi.IdGood = goods.ID_GOODS;
			egi.GoodName = goods.NAME;
			egi.ManufacturerName = goods.PRODUCER_NAME;
			egi.IdSupplier = OptionsEx.ClientConfig.GetLong("CONTRACTOR_SUPPLIER_LBO");
			SCALING_RATIO scalingRatio = SCALING_RATIO_UTILS.GetBaseScalingRatio(scalingRatios);
			egi.IdUnit = goods.ID_UNIT_DEFAULT;
			egi.IdScalingRatio = scalingRatio.ID_SCALING_RATIO;
			egi.UnitName = scalingRatio.ToString();
			egi.IdSupplierTaxType = goods.ID_TAX_TYPE;
			TAX_TYPE supplierTaxRate = (TAX_TYPE) TaxType_BL.Load(goods.ID_TAX_TYPE);
			// If the tax type cannot be loaded, SupplierTaxRate stays 0, which makes
			// SupplierPricePerUnit equal to the price with tax.
			if (supplierTaxRate != null) {
				egi.SupplierTaxRate = supplierTaxRate.TAX_RATE;
			}
			egi.Quantity = 0;
			egi.IsLotDefined = true;
			return egi;
		}

		/// <summary>
		/// Returns null when no lot matches the global id; the constructor below relies on this to
		/// detect a missing lot.
		/// </summary>
		public static EditGridItem FillByLot(Guid idLotGlobal, long idScalingRatio) {
			ralraRex.Server.Core.LOT lot = Lot_BL.Load(idLotGlobal);
			if (lot != null) {
				return FillByLotBase(lot, idScalingRatio);
			}
			return null;
		}
		/// <summary>
		/// Same as the Guid overload, but looks the lot up by its numeric id.
		/// </summary>
		public static EditGridItem FillByLot(long idLot, long idScalingRatio) {
			ralraRex.Server.Core.LOT lot = Lot_BL.Load(idLot);
			if (lot != null) {
				return FillByLotBase(lot, idScalingRatio);
			}
			return null;
		}

		/// <summary>
		/// Copies goods names, lot identity, store, supplier and prices from the lot. The chosen
		/// scaling ratio only affects IdUnit and UnitName. Both branches set the same prices and
		/// retail rate, so a ratio that fails to load leaves IdUnit at 0 and UnitName empty.
		/// </summary>
		private static EditGridItem FillByLotBase(ralraRex.Server.Core.LOT lot, long idScalingRatio) {
			EditGridItem egi = new EditGridItem();
			GOODS good = (GOODS) Goods_BL.Load(lot.ID_GOODS);
			egi.IdGood = good.ID_GOODS;
			egi.GoodName = good.NAME;
			egi.ManufacturerName = good.PRODUCER_NAME;
			egi.IdScalingRatio = idScalingRatio;
			SCALING_RATIO scalingRatio = (SCALING_RATIO) ScalingRatio_BL.Load(idScalingRatio);
			if (scalingRatio != null) {
				egi.IdUnit = scalingRatio.ID_UNIT;
				egi.UnitName = scalingRatio.ToString();
				egi.SupplierPricePerUnitWithTax = lot.PRICE_SUP;
				egi.PricePerUnitWithTax = lot.PRICE_SAL;
				egi.RetailTaxRate = (decimal) lot.VAT_SAL;
			} else {
				egi.SupplierPricePerUnitWithTax = lot.PRICE_SUP;
				egi.PricePerUnitWithTax = lot.PRICE_SAL;
				egi.RetailTaxRate = (decimal) lot.VAT_SAL;
			}
			egi.IdLot = lot.ID_LOT;
			egi.IdLotGlobal = lot.ID_LOT_GLOBAL;
			egi.IdSeries = lot.ID_SERIES;
			egi.LotNumber = lot.LOT_NAME;
			egi.IdStore = lot.ID_STORE;
			egi.StoreName = ((STORE) Store_BL.Load(lot.ID_STORE)).NAME;
			egi.IdSupplier = lot.ID_SUPPLIER;
			// Both VAT fields of the lot are cast to decimal percentage rates; these are the rates
			// used in the net-price formulas below.
			egi.SupplierTaxRate = (decimal) lot.VAT_SUP;
			egi.ContractsName = MvAct_BL.GetContractsNameFromLotId(lot.ID_LOT_GLOBAL);
			egi.PriceProd = lot.PRICE_PROD;
			return egi;
		}



		/// <summary>
		/// The limit is stored on the wrapped item; this class does not compare it with Quantity.
		/// </summary>
		public decimal MaxReturnQuantity {
			get {
				return state.MAX_RETURN_QTY;
			}
		}


		/// <summary>
		/// Returns the wrapped object itself, not a copy, so edits made through the result show up
		/// in this row and the other way round.
		/// </summary>
		public static implicit operator ActReturnBuyerPlugin.BusinessObjects.MV_ACT_RETURN_TO_BUYER_ITEM(EditGridItem egi) {
			return egi.state;
		}

		/// <summary>
		/// Backing object for every property that reads or writes state; the other private fields
		/// exist only on the row and are not part of what the conversion above returns.
		/// </summary>
		private ActReturnBuyerPlugin.BusinessObjects.MV_ACT_RETURN_TO_BUYER_ITEM state;

		public EditGridItem()
			: base() {
			state = new ActReturnBuyerPlugin.BusinessObjects.MV_ACT_RETURN_TO_BUYER_ITEM();
		}

		/// <summary>
		/// Restores display fields by reloading from the good when ID_LOT is 0, and from the lot
		/// otherwise. The row built there has its own new state, so only its private display fields
		/// are copied back, and the prices, quantity and ids stored in arbi are kept. If the lot is
		/// not found, the names stay empty.
		/// </summary>
		public EditGridItem(ActReturnBuyerPlugin.BusinessObjects.MV_ACT_RETURN_TO_BUYER_ITEM arbi)
			: this() {
			// The object created by this() is replaced by the passed item.
			state = arbi;
			EditGridItem fromDB = (arbi.ID_LOT == 0
			                       	? FillByGood(arbi.ID_GOODS)
			                       	: FillByLot(arbi.ID_LOT, arbi.ID_SCALING_RATIO));
			if (fromDB == null) {
				isLotDefined = true;
				return;
			}
			lotNumber = fromDB.lotNumber;
			storeName = fromDB.storeName;
			goodName = fromDB.goodName;
			manufacturerName = fromDB.manufacturerName;
			idUnit = fromDB.idUnit;
			unitName = fromDB.unitName;
			supplierTaxRate = fromDB.supplierTaxRate;
			retailTaxRate = fromDB.retailTaxRate;
			isLotDefined = true;
		}

		#region Properties

		public long IdActReturnToBuyerItem {
			get {
				return state.ID_ACT_RETURN_TO_BUYER_ITEM;
			}
			set {
				state.ID_ACT_RETURN_TO_BUYER_ITEM = value;
				OnPropertyChanged("IdActReturnBuyerItem");
			}
		}
		public long IdActReturnToBuyer {
			get {
				return state.ID_ACT_RETURN_TO_BUYER;
			}
			set {
				state.ID_ACT_RETURN_TO_BUYER = value;
				OnPropertyChanged("IdActReturnBuyer");
			}
		}

		public decimal PriceProd {
			get {
				return state.PRICE_PROD;
			}
			set {
				state.PRICE_PROD = value;
				OnPropertyChanged("PriceProd");
			}
		}

		/// <summary>
		/// Supplier markup in percent over the producer price, returned as 0 when PriceProd is 0 to
		/// avoid dividing by zero. For example, SupplierPricePerUnit 120 and PriceProd 100 give
		/// 120*100/100-100 = 20.
		/// </summary>
		public decimal SupplierAdprice {
			get {
				return PriceProd == 0 ? 0 : SupplierPricePerUnit * 100 / PriceProd - 100;
			}
		}

		public decimal RetailPriceDiscounted {
			get {
				return state.RETAIL_PRICE_DISCOUNTED;
			}
		}

		public decimal RetailSumDiscounted {
			get {
				return state.RETAIL_SUM_DISCOUNTED;
			}
		}

		/// <summary>
		/// Changing the quantity also notifies every total computed from it.
		/// </summary>
		[Contracts.Client.ContractsDocItem(Contracts.Client.ContractsDocItemField.GoodQuantity)]
		public int Quantity {
			get {
				return state.QUANTITY;
			}
			set {
				state.QUANTITY = value;
				OnPropertyChanged("Quantity");
				OnPropertyChanged("SupplierSum");
				OnPropertyChanged("SumWithoutTaxes");
				OnPropertyChanged("Taxes");
				OnPropertyChanged("Sum");
			}
		}

		public string SUPPLIER_NAME {
			get {
				return state.SUPPLIER_NAME;
			}
		}

		/// <summary>
		/// A row has a lot exactly when ID_LOT is non-zero.
		/// </summary>
		public bool HasLot {
			get {
				return state.ID_LOT != 0;
			}
		}

		private bool isLotDefined;
		public bool IsLotDefined {
			get {
				return isLotDefined;
			}
			set {
				// While the row has a lot, the assigned value is ignored and the flag becomes
				// true.
				isLotDefined = (HasLot ? true : value);
				OnPropertyChanged("IsLotDefined");
			}
		}
		public long IdLot {
			get {
				return state.ID_LOT;
			}
			set {
				state.ID_LOT = value;
				OnPropertyChanged("IdLot");
			}
		}
		public Guid IdLotGlobal {
			get {
				return state.ID_LOT_GLOBAL;
			}
			set {
				state.ID_LOT_GLOBAL = value;
				OnPropertyChanged("IdLotGlobal");
			}
		}

		private string lotNumber = string.Empty;
		public string LotNumber {
			get {
				return lotNumber;
			}
			set {
				lotNumber = value;
				OnPropertyChanged("LotNumber");
			}
		}

		public long IdStore {
			get {
				return state.ID_STORE;
			}
			set {
				state.ID_STORE = value;
				OnPropertyChanged("IdStore");
			}
		}

		private string storeName = string.Empty;
		public string StoreName {
			get {
				return storeName;
			}
			set {
				storeName = value;
				OnPropertyChanged("StoreName");
			}
		}

		public long IdGood {
			get {
				return state.ID_GOODS;
			}
			set {
				state.ID_GOODS = value;
				OnPropertyChanged("IdGood");
			}
		}

		private string goodName = string.Empty;
		[Contracts.Client.ContractsDocItem(Contracts.Client.ContractsDocItemField.GoodName)]
		public string GoodName {
			get {
				return goodName;
			}
			set {
				goodName = value;
				OnPropertyChanged("GoodName");
			}
		}

		private string manufacturerName = string.Empty;
		public string ManufacturerName {
			get {
				return manufacturerName;
			}
			set {
				manufacturerName = value;
				OnPropertyChanged("ManufacturerName");
			}
		}

		public long IdScalingRatio {
			get {
				return state.ID_SCALING_RATIO;
			}
			set {
				state.ID_SCALING_RATIO = value;
				OnPropertyChanged("IdScalingRatio");
			}
		}

		private long idUnit;

		public long IdUnit {
			get {
				return idUnit;
			}
			set {
				idUnit = value;
				OnPropertyChanged("IdUnit");
			}
		}

		private string unitName = string.Empty;
		public string UnitName {
			get {
				return unitName;
			}
			set {
				unitName = value;
				OnPropertyChanged("UnitName");
			}
		}

		#region Supplier
		public long IdSupplierTaxType {
			get {
				return state.ID_SUPPLIER_TAX_TYPE;
			}
			set {
				state.ID_SUPPLIER_TAX_TYPE = value;
				OnPropertyChanged("IdSupplierTaxType");
			}
		}

		/// <summary>
		/// Percentage rate used as (100 + rate) in SupplierPricePerUnit, so 10 means ten percent.
		/// </summary>
		private decimal supplierTaxRate;

		public decimal SupplierTaxRate {
			get {
				return supplierTaxRate;
			}
			set {
				supplierTaxRate = value;
				OnPropertyChanged("SupplierTaxRate");
				OnPropertyChanged("SupplierPricePerUnit");
			}
		}

		/// <summary>
		/// Net price derived from the stored price with tax and rounded to two places. With tax 110
		/// and rate 10, this gives 110*100/110 = 100.00. decimal.Round sends exact midpoints to the
		/// even cent.
		/// </summary>
		public decimal SupplierPricePerUnit {
			get {
				return decimal.Round(SupplierPricePerUnitWithTax * 100 / (100 + SupplierTaxRate), 2);
			}
		}
		public decimal SupplierPricePerUnitWithTax {
			get {
				return state.SUPPLIER_PRICE_PER_UNIT;
			}
			set {
				state.SUPPLIER_PRICE_PER_UNIT = value;
				OnPropertyChanged("SupplierPricePerUnitWithVat");
				OnPropertyChanged("SupplierSum");
				OnPropertyChanged("SupplierPricePerUnit");
				OnPropertyChanged("SupplierSumWithoutTaxes");
			}
		}
		#endregion

		#region Retail
		private decimal retailTaxRate;

		public decimal RetailTaxRate {
			get {
				return retailTaxRate;
			}
			set {
				retailTaxRate = value;
				OnPropertyChanged("RetailTaxRate");
				OnPropertyChanged("PricePerUnit");
			}
		}
		/// <summary>
		/// Retail counterpart of SupplierPricePerUnit. For example, 10.01 with rate 20 gives
		/// 8.341666…, which rounds to 8.34.
		/// </summary>
		public decimal PricePerUnit {
			get {
				return decimal.Round(PricePerUnitWithTax * 100 / (100 + RetailTaxRate), 2);
			}
		}

		[Contracts.Client.ContractsDocItem(Contracts.Client.ContractsDocItemField.GoodPrice)]
		public decimal PricePerUnitWithTax {
			get {
				return state.PRICE_PER_UNIT;
			}
			set {
				state.PRICE_PER_UNIT = value;
				OnPropertyChanged("PricePerUnitWithTax");
				OnPropertyChanged("PricePerUnit");
				OnPropertyChanged("SumWithoutTaxes");
				OnPropertyChanged("Taxes");
				OnPropertyChanged("Sum");
			}
		}
		#endregion

		public long IdSupplier {
			get {
				return state.ID_SUPPLIER;
			}
			set {
				state.ID_SUPPLIER = value;
				OnPropertyChanged("IdSupplier");
			}
		}

		public Guid IdContract {
			get {
				return state.ID_CONTRACTS_GLOBAL;
			}
			set {
				state.ID_CONTRACTS_GLOBAL = value;
				OnPropertyChanged("IdContract");
			}
		}

		/// <summary>
		/// Only positive series ids count as present.
		/// </summary>
		public bool HasSeries {
			get {
				return state.ID_SERIES > 0;
			}
		}

		public long IdSeries {
			get {
				return state.ID_SERIES;
			}
			set {
				state.ID_SERIES = value;
				OnPropertyChanged("IdSeries");
			}
		}

		public long IdSeriesOld {
			get {
				return state.ID_SERIES_OLD;
			}
			set {
				state.ID_SERIES_OLD = state.ID_SERIES;
			}
		}

		public string SeriesNumber {
			get {
				return state.SERIES_NUMBER;
			}
			set {
				state.SERIES_NUMBER = value;
				OnPropertyChanged("SeriesNumber");
			}
		}

		public DateTime BestBeforeDateTime {
			get {
				return state.BEST_BEFORE;
			}
		}

		/// <summary>
		/// DateTime.MinValue in the stored field stands for no date; the getter turns it into null,
		/// and the setter turns null back into it.
		/// </summary>
		public DateTime? BestBefore {
			get {
				return (state.BEST_BEFORE == DateTime.MinValue ? null : (DateTime?) state.BEST_BEFORE);
			}
			set {
				state.BEST_BEFORE = value == null ? DateTime.MinValue : value.Value;
				OnPropertyChanged("BestBefore");
			}
		}
		public long IdBaseDocumentItem {
			get {
				return state.ID_BASE_DOCUMENT_ITEM;
			}
			set {
				state.ID_BASE_DOCUMENT_ITEM = value;
				OnPropertyChanged("IdBaseDocumentItem");
			}
		}

		/// <summary>
		/// Multiplies the already rounded unit net price, so this total can differ from rounding
		/// the whole sum once.
		/// </summary>
		public decimal SupplierSumWithoutTaxes {
			get {
				return SupplierPricePerUnit * Quantity;
			}
		}
		/// <summary>
		/// Derived the same way as Taxes below, but from the supplier prices.
		/// </summary>
		public decimal SupplierTaxes {
			get {
				return SupplierSum - SupplierSumWithoutTaxes;
			}
		}
		public decimal SupplierSum {
			get {
				return SupplierPricePerUnitWithTax * Quantity;
			}
		}
		public decimal SumWithoutTaxes {
			get {
				return PricePerUnit * Quantity;
			}
		}
		/// <summary>
		/// Tax is the gross total minus a net total built from the rounded unit price. With a price
		/// with tax of 10.01, rate 20 and quantity 3: Sum is 30.03, SumWithoutTaxes is 8.34*3 =
		/// 25.02, and Taxes is 5.01.
		/// </summary>
		public decimal Taxes {
			get {
				return Sum - SumWithoutTaxes;
			}
		}
		public decimal Sum {
			get {
				return PricePerUnitWithTax * Quantity;
			}
		}
		#region Contracts
		/// <summary>
		/// ContractsName, GoodsCode and IsPersonalOrder write straight to state without raising a
		/// change notification.
		/// </summary>
		public string ContractsName {
			get {
				return state.CONTRACTS_NAME;
			}
			set {
				state.CONTRACTS_NAME = value;
			}
		}
		#endregion
		public string GoodsCode {
			get {
				return state.GOODS_CODE;
			}
			set {
				state.GOODS_CODE = value;
			}
		}

		public bool IsPersonalOrder {
			get {
				return state.IS_PERSONAL_ORDER;
			}
			set {
				state.IS_PERSONAL_ORDER = value;
			}
		}
		#endregion

		#region Property changes support

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The handler is copied to a local first, so a subscriber removed between the null check
		/// and the call cannot lead to a null invocation.
		/// </summary>
		protected void OnPropertyChanged(PropertyChangedEventArgs ea) {
			PropertyChangedEventHandler pcHandler = PropertyChanged;
			if (pcHandler != null) {
				pcHandler(this, ea);
			}
		}

		protected void OnPropertyChanged(string propName) {
			OnPropertyChanged(new PropertyChangedEventArgs(propName));
		}

		#endregion

		#region ICloneable

		/// <summary>
		/// Copies the wrapped object through its own Clone, plus all nine private display fields.
		/// The copy starts with no PropertyChanged subscribers.
		/// </summary>
		object ICloneable.Clone() {
			EditGridItem egi = new EditGridItem {
			                                    	state = (ActReturnBuyerPlugin.BusinessObjects.MV_ACT_RETURN_TO_BUYER_ITEM) state.Clone(),
			                                    	lotNumber = lotNumber,
			                                    	goodName = goodName,
			                                    	manufacturerName = manufacturerName,
			                                    	idUnit = idUnit,
			                                    	supplierTaxRate = supplierTaxRate,
			                                    	retailTaxRate = retailTaxRate,
			                                    	isLotDefined = isLotDefined,
			                                    	storeName = storeName,
			                                    	unitName = unitName
			                                    };

			return egi;
		}

		/// <summary>
		/// Typed wrapper over the explicit ICloneable implementation.
		/// </summary>
		public EditGridItem Clone() {
			return (EditGridItem) ((ICloneable) this).Clone();
		}
		#endregion

		/// <summary>
		/// Two rows that both have a non-zero IdBaseDocumentItem are equal when those ids match,
		/// even if they are different objects. If either id is 0, equality falls back to reference
		/// identity.
		/// </summary>
		public override bool Equals(object obj) {
			EditGridItem egi = obj as EditGridItem;
			if(egi != null && this.IdBaseDocumentItem != 0 && egi.IdBaseDocumentItem != 0) {
				return this.IdBaseDocumentItem.Equals(egi.IdBaseDocumentItem);
			}
			return base.Equals(obj);
		}

		/// <summary>
		/// Error info, validation and the contract-goods members below all forward to the wrapped
		/// item by casting it to the matching interface, so the rules themselves live there.
		/// </summary>
		string IDataErrorInfo.Error {
			get {
				return ((IDataErrorInfo) state).Error;
			}
		}

		string IDataErrorInfo.this[string columnName] {
			get {
				return ((IDataErrorInfo) state)[columnName];
			}
		}

		ValidationHandler IValidatableItem.ValidationHandler {
			get {
				return ((IValidatableItem) state).ValidationHandler;
			}
			set {
				((IValidatableItem) state).ValidationHandler = value;
			}
		}

		string IValidatableItem.ItemText {
			get {
				return ((IValidatableItem) state).ItemText;
			}
		}

		ItemValidator IValidatableItem.Validator {
			get {
				return ((IValidatableItem) state).Validator;
			}
		}

		/// <summary>
		/// Binding writes into the wrapped item only; this row's private names and tax rates are
		/// not changed by it, and no change notification is raised.
		/// </summary>
		void IContractsGoodsDocItem.Bind(CONTRACTS_GOODS goods) {
			((IContractsGoodsDocItem) state).Bind(goods);
		}

		Guid IContractsGoodsDocItem.ID_CONTRACTS_GOODS_GLOBAL {
			get {
				return ((IContractsGoodsDocItem) state).ID_CONTRACTS_GOODS_GLOBAL;
			}
		}

		decimal IContractsGoodsDocItem.QUANTITY {
			get {
				return ((IContractsGoodsDocItem) state).QUANTITY;
			}
		}

		int IContractsGoodsDocItem.NUMERATOR {
			get {
				return ((IContractsGoodsDocItem) state).NUMERATOR;
			}
		}

		int IContractsGoodsDocItem.DENOMINATOR {
			get {
				return ((IContractsGoodsDocItem) state).DENOMINATOR;
			}
		}

		long IContractsGoodsDocItem.ID_GOODS {
			get {
				return ((IContractsGoodsDocItem) state).ID_GOODS;
			}
		}

		string IContractsGoodsDocItem.GOODS_NAME {
			get {
				return ((IContractsGoodsDocItem) state).GOODS_NAME;
			}
		}

		decimal IContractsGoodsDocItem.PRICE {
			get {
				return ((IContractsGoodsDocItem) state).PRICE;
			}
		}
	}
}
