/*
 * Represents one row of a remains-import document: a goods item with its supplier and retail
 * prices, series, registration certificate, contracts, storage place and marking codes (KIZ). The
 * row is first filled from a catalog GOODS record by ChangeGoods, then edited, priced and
 * validated through the shared interfaces, which mostly map straight onto its own properties.
 * Validation goes to an ItemValidator created in the constructor. The supply contract is loaded on
 * demand and cached. ToXml writes the full row with its KIZ children, while ToShortXml writes only
 * the row id and the KIZ ids.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Series.New.BusinessObject;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.Pricing.Compilation;

namespace ralraRex.ImportRemains.Server
{
	/// <summary>
	/// The cached state contract is marked NonSerialized, so a deserialized copy loads it again on
	/// first access to GosContract.
	/// </summary>
	[Serializable]
	public class IMPORT_REMAINS_ITEM : ITableEditorItem, IPricingItem, IContractsGoodsDocItem, IValidatableItem, IDataErrorInfo, INotifyPropertyChanged, ISeriesItem, IRegCertItem, IBalanceOffBalance, IStorePlaceItem, IGosContractDocItem, IKizItemValidation, ISimpleKizEntity
	{
		/// <summary>
		/// Chaining to the parameterless constructor makes the validator and the KIZ list exist
		/// before ChangeGoods runs; a null goods makes ChangeGoods throw on its first dereference.
		/// </summary>
		public IMPORT_REMAINS_ITEM(GOODS goods)
			: this()
		{
			ChangeGoods(goods);
		}

		/// <summary>
		/// -1 means no snapshot has been taken, so KizSum sums the live list; after KizSumRenew the
		/// stored value is returned until the next renew, even if Kiz changes in between.
		/// </summary>
		private decimal _kizSum = -1;

		/// <summary>
		/// Every construction path ends here, so each row gets its own validator bound to itself
		/// and an empty marking-code list.
		/// </summary>
		public IMPORT_REMAINS_ITEM()
		{
			OFF_BALANCE = false;
			_itemValidator = new ItemValidator(this);
			_kiz = new System.Collections.Generic.List<KizItem>();
		}

		public string CODE_STU { get; set; }

		private int _numerator;

		/// <summary>
		/// An unset (zero) value reads as 1, so the pack ratio defaults to 1/1; for example a
		/// stored 0 reads as 1 and a stored 3 reads as 3.
		/// </summary>
		public int NUMERATOR
		{
			get { return _numerator != default(int) ? _numerator : 1; }
			set { _numerator = value; }
		}

		private int _denominator;

		/// <summary>
		/// A zero denominator reads as 1, which keeps the division in the contract Bind from
		/// dividing by zero.
		/// </summary>
		public int DENOMINATOR
		{
			get { return _denominator != default(int) ? _denominator : 1; }
			set { _denominator = value; }
		}

		public Guid ID_CONTRACTS_GOODS_GLOBAL { get; set; }

		public Guid ID_GOSCONTRACT_FOR_SUPPLY { get; set; }

		public string GOSCONTRACT_FOR_SUPPLY_NAME { get; set; }

		public DateTime GOSCONTRACT_FOR_SUPPLY_DATE { get; set; }

		public Guid ID_GOSCONTRACT_FOR_SERVICE { get; set; }

		public string GOSCONTRACT_FOR_SERVICE_NAME { get; set; }

		public DateTime GOSCONTRACT_FOR_SERVICE_DATE { get; set; }

		public Guid ID_LOT_GLOBAL { get; set; }

		public string BARCODE { get; set; }

		public bool IMPORTANT { get; set; }

		public Guid ID_IMPORT_REMAINS_ITEM_GLOBAL { get; set; }

		public Guid ID_IMPORT_REMAINS_GLOBAL { get; set; }

		public Guid ID_GOS_CONTRACT_GOODS { get; private set; }

		public long ID_GOODS { get; set; }

		public long ID_PRODUCER { get; set; }

		public long ID_SCALING_RATIO { get; set; }

		[GosContractDocItemProperty(GosContractDocItemPropertyKind.Quantity)]
		[ContractsDocItemAttribute(ContractsDocItemField.Quantity)]
		public decimal QUANTITY { get; set; }

		public Guid ID_SERIES_GLOBAL { get; set; }

		private long _idSupplier;

		/// <summary>
		/// Unlike most properties, the supplier and contract ids raise PropertyChanged, so bound
		/// editors can react when they change.
		/// </summary>
		public long ID_SUPPLIER
		{
			get { return _idSupplier; }
			set
			{
				_idSupplier = value;
				NotifyPropertyChanged("ID_SUPPLIER");
			}
		}

		private Guid _idContractsGlobal;

		public Guid ID_CONTRACTS_GLOBAL
		{
			get { return _idContractsGlobal; }
			set
			{
				_idContractsGlobal = value;
				NotifyPropertyChanged("ID_CONTRACTS_GLOBAL");
			}
		}

		public decimal SUPPLIER_ADPRICE { get; set; }

		public decimal PRODUCER_PRICE { get; set; }

		public decimal SUPPLIER_PRICE { get; set; }

		[ContractsDocItemAttribute(ContractsDocItemField.NDSPrice)]
		public decimal SUPPLIER_PRICE_VAT { get; set; }

		public decimal SUPPLIER_VAT_SUM { get; set; }

		public decimal SUPPLIER_SUM { get; set; }

		public decimal SUPPLIER_SUM_VAT { get; set; }

		public decimal RETAIL_ADPRICE_PER_UNIT { get; set; }

		public decimal RETAIL_VAT { get; set; }

		public decimal RETAIL_ADPRICE { get; set; }

		public decimal RETAIL_PRICE { get; set; }

		[GosContractDocItemProperty(GosContractDocItemPropertyKind.Price)]
		public decimal RETAIL_PRICE_VAT { get; set; }

		public decimal RETAIL_VAT_SUM { get; set; }

		public decimal RETAIL_SUM { get; set; }

		public decimal RETAIL_SUM_VAT { get; set; }

		public decimal FACT_ADPRICE { get; set; }

		public string INCOMING_BILL_NUMBER { get; set; }

		public DateTime INCOMING_BILL_DATE { get; set; }
		public string INCOMING_NUMBER { get; set; }

		public DateTime INCOMING_DATE { get; set; }

		public decimal SUPPLIER_VAT { get; set; }

		public decimal VAT { get; set; }

		[ContractsDocItemAttribute(ContractsDocItemField.GoodsName)]
		[GosContractDocItemProperty(GosContractDocItemPropertyKind.Name)]
		public string GOODS_NAME { get; set; }

		public long ID_STORE { get; set; }

		public Guid ID_STORE_PLACE { get; set; }

		public string STORE_PLACE_NAME { get; set; }

		public string GTD_NUMBER { get; set; }

		public Guid ID_REG_CERT_GLOBAL { get; set; }

		public string PRODUCER_NAME { get; set; }

		public string SUPPLIER_NAME { get; set; }

		public string CONTRACT { get; set; }

		public string SCALING_RATIO_NAME { get; set; }

		public string REG_CERT_NAME { get; set; }

		public string SERIES_NUMBER { get; set; }

		public DateTime BEST_BEFORE { get; set; }

		[NonSerialized]
		private GOS_CONTRACT _gosContract;

		/// <summary>
		/// Returns null while no supply contract is set; otherwise it loads through
		/// GosContractController and reuses the cached object until the supply id changes, which
		/// forces a new load.
		/// </summary>
		public GOS_CONTRACT GosContract
		{
			get
			{
				if (this.ID_GOSCONTRACT_FOR_SUPPLY == Guid.Empty)
				{
					return null;
				}

				if (_gosContract == null || _gosContract.ID_GOS_CONTRACT != this.ID_GOSCONTRACT_FOR_SUPPLY)
				{
					_gosContract = new GosContractController().Load(this.ID_GOSCONTRACT_FOR_SUPPLY);
				}

				return _gosContract;
			}
		}

		#region IGosContractDocItem implementation

		#region IContractsGoodsDocItem implementation

		Guid IContractsGoodsDocItem.ID_CONTRACTS_GOODS_GLOBAL
		{
			get { return this.ID_CONTRACTS_GOODS_GLOBAL; }
		}

		decimal IContractsGoodsDocItem.QUANTITY
		{
			get { return this.QUANTITY; }
		}

		int IContractsGoodsDocItem.NUMERATOR
		{
			get { return this.NUMERATOR != default(int) ? this.NUMERATOR : 1; }
		}

		int IContractsGoodsDocItem.DENOMINATOR
		{
			get { return this.DENOMINATOR != default(int) ? this.DENOMINATOR : 1; }
		}

		long IContractsGoodsDocItem.ID_GOODS
		{
			get { return this.ID_GOODS; }
		}

		string IContractsGoodsDocItem.GOODS_NAME
		{
			get { return this.GOODS_NAME; }
		}

		/// <summary>
		/// Commercial contract matching compares against the supplier price including VAT.
		/// </summary>
		decimal IContractsGoodsDocItem.PRICE
		{
			get { return this.SUPPLIER_PRICE_VAT; }
		}

		#endregion

		#region IGosContractDocItem implementation

		decimal IGosContractDocItem.QTY
		{
			get { return this.QUANTITY; }
		}

		decimal IGosContractDocItem.PRICE
		{
			// State contract matching uses the retail price including VAT, not the supplier price.
			get { return this.RETAIL_PRICE_VAT; }
		}

		#endregion

		#endregion

		#region IValidatableItem implementation
		ValidationHandler IValidatableItem.ValidationHandler { get; set; }

		string IValidatableItem.ItemText
		{
			get { return this.GOODS_NAME; }
		}

		public bool IS_WEIGHT { get; set; }

		[NonSerialized]
		private readonly ItemValidator _itemValidator;

		ItemValidator IValidatableItem.Validator
		{
			get { return _itemValidator; }
		}

		/// <summary>
		/// Both the per-column and the whole-row error texts come from the row's ItemValidator.
		/// </summary>
		string IDataErrorInfo.this[string columnName]
		{
			get { return _itemValidator[columnName]; }
		}

		string IDataErrorInfo.Error
		{
			get { return _itemValidator.Error; }
		}

		#endregion

		public string MNN { get; set; }

		public string DOSAGE { get; set; }

		public bool OFF_BALANCE { get; set; }

		/// <summary>
		/// The list is created once and never replaced; callers add and remove codes through Kiz,
		/// and both XML writers walk it.
		/// </summary>
		private readonly System.Collections.Generic.List<KizItem> _kiz;

		public System.Collections.Generic.IList<KizItem> Kiz
		{
			get { return _kiz; }
		}

		public bool IS_KIZ { get; set; }

		/// <summary>
		/// A marking code's document item id is the row id itself, so setting it through this
		/// interface changes ID_IMPORT_REMAINS_ITEM_GLOBAL.
		/// </summary>
		Guid ISimpleKizEntity.ID_DOCUMENT_ITEM
		{
			get { return ID_IMPORT_REMAINS_ITEM_GLOBAL; }
			set { ID_IMPORT_REMAINS_ITEM_GLOBAL = value; }
		}

		KizItemValidation IKizItemValidation.Validate(KizItem kizItem, string propertyName)
		{
			return GetKizItemGtinValidationMessage(kizItem, propertyName);
		}

		/// <summary>
		/// Calling without a property name checks the GTIN, as if "GTIN" had been passed.
		/// </summary>
		KizItemValidation IKizItemValidation.Validate(KizItem kizItem)
		{
			return GetKizItemGtinValidationMessage(kizItem, "GTIN");
		}

		/// <summary>
		/// Returns a warning text only when a code is given, the row has a GTIN, the code has no
		/// SSCC, the checked property is "GTIN" and the two GTINs differ by ordinal comparison. For
		/// example, row "A" and scanned "B" produce a text naming B first and then A. In every
		/// other case Warning receives null.
		/// </summary>
		private KizItemValidation GetKizItemGtinValidationMessage(KizItem kizItem, string propertyName)
		{
			string warningMessage = null;

			if (kizItem != null && !String.IsNullOrWhiteSpace(GTIN)
				&& String.IsNullOrWhiteSpace(kizItem.SSCC)
				&& String.CompareOrdinal(propertyName, "GTIN") == 0
				&& (String.CompareOrdinal(GTIN, kizItem.GTIN) != 0))
			{
				const string messageFormatPattern = "Отсканированный GTIN {0} не соответствует GTIN {1} товара выделенной позиции приходной накладной.";
				warningMessage = String.Format(messageFormatPattern, kizItem.GTIN, GTIN);
			}

			return KizItemValidation.Warning(warningMessage);
		}

		public decimal KizSum
		{
			// Uses the renewed snapshot when one exists; otherwise it sums QUANTITY over the
			// current codes, and an empty list gives 0.
			get { return _kizSum >= 0 ? _kizSum : _kiz.Sum(x => x.QUANTITY); }
		}

		/// <summary>
		/// Freezes the current total of the codes' quantities into _kizSum.
		/// </summary>
		public void KizSumRenew()
		{
			_kizSum = _kiz.Sum(x => x.QUANTITY);
		}

		#region IGoodsStruct implementation

		private string gtin;
		public string GTIN
		{
			get { return this.gtin; }
			set { this.gtin = value; }
		}

		#endregion

		#region Xml

		/// <summary>
		/// Writes child nodes in a fixed order. Optional identifiers, the customs number and the
		/// barcode are written only when they are set. Names, GTIN and weight flags are not
		/// written.
		/// </summary>
		public void ToXml(XmlNode root)
		{
			Utils.AddNode(root, "ID_IMPORT_REMAINS_ITEM_GLOBAL", this.ID_IMPORT_REMAINS_ITEM_GLOBAL);
			Utils.AddNode(root, "ID_IMPORT_REMAINS_GLOBAL", this.ID_IMPORT_REMAINS_GLOBAL);
			Utils.AddNode(root, "ID_GOODS", this.ID_GOODS);
			Utils.AddNode(root, "ID_SCALING_RATIO", this.ID_SCALING_RATIO);
			Utils.AddNode(root, "QUANTITY", this.QUANTITY);
			// The series node is left out entirely when no series is chosen.
			if ((this.ID_SERIES_GLOBAL != Guid.Empty) && (this.ID_SERIES_GLOBAL != default(Guid)))
			{
				Utils.AddNode(root, "ID_SERIES_GLOBAL", this.ID_SERIES_GLOBAL);
			}
			Utils.AddNode(root, "ID_SUPPLIER", this.ID_SUPPLIER);

			Utils.AddNode(root, "PRODUCER_PRICE", this.PRODUCER_PRICE);
			Utils.AddNode(root, "SUPPLIER_VAT", this.SUPPLIER_VAT);
			Utils.AddNode(root, "SUPPLIER_ADPRICE", this.SUPPLIER_ADPRICE);
			Utils.AddNode(root, "SUPPLIER_PRICE", this.SUPPLIER_PRICE);
			Utils.AddNode(root, "SUPPLIER_PRICE_VAT", this.SUPPLIER_PRICE_VAT);
			Utils.AddNode(root, "SUPPLIER_VAT_SUM", this.SUPPLIER_VAT_SUM);
			Utils.AddNode(root, "SUPPLIER_SUM", this.SUPPLIER_SUM);
			Utils.AddNode(root, "SUPPLIER_SUM_VAT", this.SUPPLIER_SUM_VAT);

			Utils.AddNode(root, "RETAIL_VAT", this.RETAIL_VAT);
			Utils.AddNode(root, "RETAIL_ADPRICE", this.RETAIL_ADPRICE);
			Utils.AddNode(root, "RETAIL_PRICE", this.RETAIL_PRICE);
			Utils.AddNode(root, "RETAIL_PRICE_VAT", this.RETAIL_PRICE_VAT);
			Utils.AddNode(root, "RETAIL_VAT_SUM", this.RETAIL_VAT_SUM);
			Utils.AddNode(root, "RETAIL_SUM", this.RETAIL_SUM);
			Utils.AddNode(root, "RETAIL_SUM_VAT", this.RETAIL_SUM_VAT);

			Utils.AddNode(root, "INCOMING_BILL_NUMBER", this.INCOMING_BILL_NUMBER);
			Utils.AddNode(root, "INCOMING_BILL_DATE", this.INCOMING_BILL_DATE);

			Utils.AddNode(root, "INCOMING_NUMBER", this.INCOMING_NUMBER);
			Utils.AddNode(root, "INCOMING_DATE", this.INCOMING_DATE);
			Utils.AddNode(root, "SUPPLIER_VAT", this.SUPPLIER_VAT);
			Utils.AddNode(root, "VAT", this.VAT);
			Utils.AddNode(root, "CODE_STU", this.CODE_STU);
			Utils.AddNode(root, "ID_CONTRACTS_GLOBAL", this.ID_CONTRACTS_GLOBAL);
			Utils.AddNode(root, "ID_CONTRACTS_GOODS_GLOBAL", this.ID_CONTRACTS_GOODS_GLOBAL);

			if (ID_GOSCONTRACT_FOR_SUPPLY != Guid.Empty)
			{
				Utils.AddNode(root, "ID_GOSCONTRACT_FOR_SUPPLY", this.ID_GOSCONTRACT_FOR_SUPPLY);
			}

			if (ID_GOSCONTRACT_FOR_SERVICE != Guid.Empty)
			{
				Utils.AddNode(root, "ID_GOSCONTRACT_FOR_SERVICE", this.ID_GOSCONTRACT_FOR_SERVICE);
			}

			if (ID_GOS_CONTRACT_GOODS != Guid.Empty)
			{
				Utils.AddNode(root, "ID_GOS_CONTRACT_GOODS", ID_GOS_CONTRACT_GOODS);
			}

			if (!String.IsNullOrEmpty(GTD_NUMBER))
			{
				Utils.AddNode(root, "GTD_NUMBER", this.GTD_NUMBER);
			}

			if (!string.IsNullOrEmpty(BARCODE))
			{
				Utils.AddNode(root, "BARCODE", BARCODE);
			}

			if (ID_REG_CERT_GLOBAL != Guid.Empty)
			{
				Utils.AddNode(root, "ID_REG_CERT_GLOBAL", this.ID_REG_CERT_GLOBAL);
			}

			// These three are written even when they are zero, empty or false.
			Utils.AddNode(root, "REGISTER_PRICE", this.REGISTER_PRICE);
			Utils.AddNode(root, "ID_STORE_PLACE", this.ID_STORE_PLACE);
			Utils.AddNode(root, "IS_KIZ", IS_KIZ);

			// Each marking code gets its own KIZ element and fills it through KizItem.ToXml.
			foreach (var ki in Kiz)
			{
				var kizNode = Utils.AddNode(root, "KIZ");
				ki.ToXml(kizNode);
			}
		}

		/// <summary>
		/// Writes only the row id and one KIZ node per code. A code without an id gets a new Guid
		/// on each call, and that Guid is not stored back, so two calls can write different ids for
		/// the same code.
		/// </summary>
		public void ToShortXml(XmlNode root)
		{
			Utils.AddNode(root, "ID_IMPORT_REMAINS_ITEM_GLOBAL", ID_IMPORT_REMAINS_ITEM_GLOBAL);

			foreach (var ki in Kiz)
			{
				var kizNode = Utils.AddNode(root, "KIZ");
				var idKiz = ki.ID_KIZ_GLOBAL == Guid.Empty ? Guid.NewGuid() : ki.ID_KIZ_GLOBAL;
				kizNode.AddNode("ID_KIZ_GLOBAL", idKiz);
			}
		}

		#endregion

		/// <summary>
		/// Overwrites only the catalog-derived fields: ids, names, regulated prices, VAT (taken
		/// from TAX_RATE), weight, storage place, GTIN and the marking flag. Quantity, prices,
		/// series and existing codes stay as they are. IMPORTANT is true only when the catalog flag
		/// equals 1.
		/// </summary>
		public void ChangeGoods(GOODS goods)
		{
			ID_GOODS = goods.ID_GOODS;

			IMPORTANT = goods.IMPORTANT == 1;

			ID_PRODUCER = goods.ID_PRODUCER;
			GOODS_NAME = goods.NAME;
			PRODUCER_NAME = goods.PRODUCER_NAME;

			REGISTER_PRICE = goods.REGISTER_PRICE;
			MAX_PRICE_SAL = goods.MAX_PRICE_SAL;

			VAT = goods.TAX_RATE;

			IS_WEIGHT = goods.IS_WEIGHT;

			ID_STORE_PLACE = goods.ID_STORE_PLACE;
			STORE_PLACE_NAME = goods.STORE_PLACE_NAME;

			GTIN = goods.GTIN;

			IS_KIZ = goods.IS_KIZ;
		}

		#region INotifyPropertyChanged implementation
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The event is raised only when someone has subscribed.
		/// </summary>
		private void NotifyPropertyChanged(string propertyName)
		{
			if(PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

		#region IGosContractDocItem implementation

		/// <summary>
		/// A null goods clears the link. The contract price fills SUPPLIER_PRICE_VAT only when it
		/// is positive and the row has no supplier price yet, scaled by the pack ratio: price 100
		/// with 1/2 gives 100 * 1 / 2 = 50.
		/// </summary>
		void IContractsGoodsDocItem.Bind(CONTRACTS_GOODS goods)
		{
			this.ID_CONTRACTS_GOODS_GLOBAL = goods == null ? Guid.Empty : goods.ID_CONTRACTS_GOODS_GLOBAL;

			if (goods != null && goods.PRICE > 0 && this.SUPPLIER_PRICE_VAT == 0)
			{
				this.SUPPLIER_PRICE_VAT = goods.PRICE * this.NUMERATOR / this.DENOMINATOR;
			}
		}

		/// <summary>
		/// Only the state contract goods id is recorded; a null goods resets it to Guid.Empty,
		/// which also drops it from ToXml.
		/// </summary>
		public void Bind( GOS_CONTRACT contract, GOS_CONTRACT_GOODS goods )
		{
			this.ID_GOS_CONTRACT_GOODS = goods == null ? System.Guid.Empty : goods.ID_GOS_CONTRACT_GOODS;
		}

		#endregion

		#region IPricingItem implementation

		decimal IPricingItem.QUANTITY
		{
			get { return QUANTITY;  }
			set { QUANTITY = value; }
		}

		public decimal REGISTER_PRICE { get; set; }

		public decimal MAX_PRICE_SAL { get; set; }

		#endregion

		/// <summary>
		/// Derived from the VAT sum and quantity, and 0 when the quantity is 0; for example a sum
		/// of 18 over 3 units gives 6. Assignments are discarded.
		/// </summary>
		public decimal SUPPLIER_VAT_PER_UNIT
		{
			get { return this.QUANTITY != 0 ? this.SUPPLIER_VAT_SUM / this.QUANTITY : 0; }
			set { }
		}

		#region Implementation of ISeriesModel

		long ISeriesItem.IdGoods
		{
			get { return ID_GOODS; }
		}

		/// <summary>
		/// The series is identified only by its global id here; this always reads 0 and writes are
		/// ignored.
		/// </summary>
		long ISeriesItem.IdSeries
		{
			get { return 0; }
			set { }
		}

		Guid ISeriesItem.IdSeriesGlobal
		{
			get { return ID_SERIES_GLOBAL; }
			set { ID_SERIES_GLOBAL = value; }
		}

		string ISeriesItem.SeriesNumber
		{
			get { return SERIES_NUMBER; }
			set { SERIES_NUMBER = value; }
		}

		System.DateTime ISeriesItem.BestBefore
		{
			get { return BEST_BEFORE; }
			set { BEST_BEFORE = value; }
		}

		/// <summary>
		/// The production date is not kept: it always reads DateTime.MinValue and writes are
		/// ignored.
		/// </summary>
		System.DateTime ISeriesItem.DateProduction
		{
			get { return System.DateTime.MinValue; }
			set { }
		}

		#endregion Implementation of ISeriesModel

		#region Implementation of IRegCertItem

		System.Guid IRegCertItem.IdRegCertGlobal
		{
			get { return ID_REG_CERT_GLOBAL; }
			set { ID_REG_CERT_GLOBAL = value; }
		}

		string IRegCertItem.Name
		{
			get { return REG_CERT_NAME; }
			set { REG_CERT_NAME = value; }
		}

		/// <summary>
		/// Certificate date and issuing body are held only behind the interface and are not written
		/// by ToXml.
		/// </summary>
		DateTime IRegCertItem.Date { get; set; }
		string IRegCertItem.Organ { get; set; }

		#endregion

		#region Implementation of IStorePlaceItem

		long IStorePlaceItem.IdGoods
		{
			get { return ID_GOODS; }
		}

		/// <summary>
		/// The store places text is the same value as STORE_PLACE_NAME, which ChangeGoods also sets
		/// from the catalog.
		/// </summary>
		string IStorePlaceItem.StorePlaces
		{
			get { return STORE_PLACE_NAME; }
            set { STORE_PLACE_NAME = value; }
		}

        public string RetailPriceChangeReason { get; set; }
		#endregion
	}
}
