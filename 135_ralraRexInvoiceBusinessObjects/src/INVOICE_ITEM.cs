/*
 * Represents one goods line of an incoming invoice: the goods, quantities and losses, supplier and
 * retail prices and sums, series and registration certificate data, supplier margins, and marking
 * codes (KIZ entries and SGTINs). Most properties only store values, and just a few are derived.
 * GTIN falls back from an explicit value to the first SGTIN and then to the last non-SSCC KIZ
 * entry, BEST_BEFORE_PERC is recomputed whenever BEST_BEFORE or DATE_PRODUCTION is set, and
 * NUMERATOR and DENOMINATOR read as 1 when unset. ChangeGoods copies dictionary goods data into
 * the line, and ToXml writes the line with its nested margins, SGTINs and KIZ entries. The many
 * explicit interface members expose these same fields to contract, request, store-place,
 * registration-certificate and marking code, and because JSON serialization is opt-in, only
 * members marked JsonProperty appear in JSON output.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Series.New.BusinessObject;
using
    ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Kiz.Extensions;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.Compilation;
using ralraRex.Request.Client;

using Newtonsoft.Json;

namespace ralraRex.Invoice.BusinessObjects
{
	/// <summary>
	/// Товар в приходной накладной
	/// </summary>
	[Serializable]
	[JsonObject(MemberSerialization.OptIn)]
	public class INVOICE_ITEM : ITableEditorItem, IValidatableItem, IContractsGoodsDocItem, IRequestDocItem, IGosContractDocItem, IBalanceOffBalance,
		IStorePlaceItem, IPricingItem, ISeriesItem, IRegCertItem, IKizItemValidation, ISimpleKizEntity, IDataErrorInfo
	{
		/// <summary>
		/// Marking entries for this line, created empty in the constructor. Kiz returns this same
		/// list, so callers that add to or remove from Kiz change it directly.
		/// </summary>
		protected readonly List<KizItem> _kiz;
		public IList<KizItem> Kiz { get { return _kiz; } }
		/// <summary>
		/// Cached total of KIZ quantities. The value -1 means nothing is cached, so KizSum sums the
		/// list on every read until KizSumRenew stores a value.
		/// </summary>
		private decimal _kizSum = -1;

		/// <summary>
		/// Once KizSumRenew has run, this returns the stored total even if entries are later added
		/// or removed, until KizSumRenew is called again. Example: with no cache and entries of
		/// quantity 2 and 3, it reads 5.
		/// </summary>
		public decimal KizSum
		{
			get
			{
				if (_kizSum < 0)
				{
					return _kiz.Sum(x => x.QUANTITY);
				}
				return _kizSum;
			}
		}

		/// <summary>
		/// Takes a snapshot of the current total into the cache; from then on KizSum returns this
		/// snapshot instead of summing live.
		/// </summary>
		public void KizSumRenew()
		{
			_kizSum = _kiz.Sum(x => x.QUANTITY);
		}

		/// <summary>
		/// Конструктор по умолчанию
		/// </summary>
		public INVOICE_ITEM()
		{
			// The validator is bound to this instance, and IValidatableItem.Validator and both
			// IDataErrorInfo members answer through it.
			itemValidator = new ItemValidator(this);
			InRange = ERangeType.InRange;
			// Both marking lists are created here, so GTIN, ClearKiz and ToXml find them present
			// for instances built through these constructors.
			_kiz = new List<KizItem>();
			SGTINs = new List<SGTIN>();
		}

		/// <summary>
		/// Конструктор с установкой товара
		/// </summary>
		/// <param name="goods">Товар</param>
		public INVOICE_ITEM(GOODS goods)
			: this()
		{
			// Runs after the default constructor, so the validator and lists already exist. It
			// uses the full refresh, which also sets IS_KIZ and replaces the explicit GTIN from
			// the goods.
			ChangeGoods(goods);
		}

		#region Поля
		/// <summary>
		/// Each new instance gets a fresh identifier. ToXml writes it for the line and repeats it
		/// inside every supplier margin item.
		/// </summary>
		protected Guid id_invoice_item_global = Guid.NewGuid();

		protected decimal fact_adprice;
		protected string internal_barcode;
		protected decimal vat;

		protected string country;

		protected Guid id_store_place;
		protected string store_place_name;

		protected long id_goods;
		protected Guid id_goods_classifier;
		protected string goods_name;
		protected decimal quantity;

		protected long id_scaling_ratio;
		protected string scaling_ratio_name;

		protected long id_producer;
		protected string producer_name;
		protected decimal producer_price;

		protected decimal supplier_vat_per_unit;
		protected decimal supplier_adprice;
		protected decimal supplier_price;
		protected decimal supplier_vat;
		protected decimal supplier_price_vat;
		protected decimal supplier_sum;
		protected decimal supplier_vat_sum;
		protected decimal supplier_sum_vat;

		protected decimal retail_adprice;
		protected decimal retail_price;
		protected decimal retail_vat;
		protected decimal retail_price_vat;
		protected decimal retail_sum;
		protected decimal retail_vat_sum;
		protected decimal retail_sum_vat;
		protected decimal retail_adprice_per_unit;

		protected long id_series;
		protected string series_number;
		protected DateTime best_before;
		protected DateTime date_production;
		protected string gtd_number;
		protected string bar_code;

		protected Guid id_reg_cert_global;
		protected string reg_cert_name;
		protected DateTime reg_cert_date;
		protected string reg_cert_organ;

		private string code_sup;

		/// <summary>
		/// Raw scaling-ratio parts. Zero means unset and is read as 1 by NUMERATOR, DENOMINATOR and
		/// IRequestDocItem.Quantity.
		/// </summary>
		private int numerator;
		private int denominator;

		/// <summary>
		/// NonSerialized excludes the validator from binary serialization.
		/// </summary>
		[NonSerialized]
		private readonly ItemValidator itemValidator;

		/// <summary>
		/// Supplier margins keyed by number, each tuple holding price, percent and sum in that
		/// order. The field stays null until the first AddSupplierMargin, and CopySupplierMargins
		/// may set it back to null, in which case SupplierMargins also returns null.
		/// </summary>
		protected Dictionary<int, Tuple<decimal, decimal, decimal>> supplierMargins;

		/// <summary>
		/// Explicit GTIN. When it is null or empty, the GTIN getter derives a value from the
		/// marking data instead.
		/// </summary>
		private string gtin;
		#endregion

		/// <summary>
		/// Resolution order: the explicit value; otherwise the GTIN of a temporary KizItem built
		/// from the first SGTIN identifier; otherwise the GTIN of the last KIZ entry that is not an
		/// SSCC; otherwise an empty string. Assigning an empty string therefore switches back to
		/// the fallback.
		/// </summary>
		public string GTIN
		{
			get
			{
				if (!string.IsNullOrEmpty(gtin))
				{
					return gtin;
				}
				// по крайней мере может иметься 1 SGTIN и для него код выдается корректно
				SGTIN sgtinFirst = SGTINs.FirstOrDefault();
				if (sgtinFirst!=null)
				{
					return new KizItem() { GTIN_SGTIN = sgtinFirst.SGTIN_IDENTIFIER}.GTIN;
				}

				// LastOrDefault means the most recently appended non-SSCC entry wins over earlier
				// ones.
				var topKiz = _kiz.Where(w => !w.IS_SSCC).LastOrDefault();
				if (topKiz == null)
				{
					return String.Empty;
				}
				return topKiz.GTIN;
			}
			set
			{
				gtin = value;
			}
		}

		/// <summary>
		/// Counts entries, not quantities. Two entries of quantity 5 give 2 here but 10 in KizSum.
		/// </summary>
		public decimal KIZ_QUANTITY
		{
			get
			{
				return _kiz.Count;
			}
		}

		public bool IS_KIZ { get; set; }

		public decimal QUANTITY_MIN { get; set; }

		/// <summary>
		/// Фактическое количество товара(без учета брака, недостачи и т.д.)
		/// </summary>
		public decimal FACT_QTY
		{
			get
			{
				// Net received quantity after all deviations. Example: QUANTITY 10, SHORTFALL_QTY
				// 1, BREAKAGE_QTY 2 and the others 0 give 7.
				return QUANTITY - SHORTFALL_QTY - WASTE_QTY - BREAKAGE_QTY - OTHER_QTY;
			}
		}

		/// <summary>
		/// Количество недостачи
		/// </summary>
		[JsonProperty]
		public decimal SHORTFALL_QTY { get; set; }

		/// <summary>
		/// Количество пересорта
		/// </summary>
		[JsonProperty]
		public decimal WASTE_QTY { get; set; }

		/// <summary>
		/// Количество бракованного товара
		/// </summary>
		[JsonProperty]
		public decimal BREAKAGE_QTY { get; set; }

		/// <summary>
		/// Количество излишков товара
		/// </summary>
		[JsonProperty]
		public decimal OTHER_QTY { get; set; }

		/// <summary>
		/// Отпускная цена по факту
		/// </summary>
		[JsonProperty]
		public decimal FACT_ADPRICE
		{
			get { return fact_adprice; }
			set { fact_adprice = value; }
		}

		/// <summary>
		/// Внутренний штриход
		/// </summary>
		[JsonProperty]
		public string INTERNAL_BARCODE
		{
			get { return internal_barcode; }
			set { internal_barcode = value; }
		}

		/// <summary>
		/// Ставка НДС
		/// </summary>
		[JsonProperty]
		public decimal VAT
		{
			get { return vat; }
			set { vat = value; }
		}

		/// <summary>
		/// НДС отпускной цены поставщика
		/// </summary>
		public decimal VAT_SUP { get; set; }

		/// <summary>
		/// НДС реализации
		/// </summary>
		public decimal VAT_SAL { get; set; }

		/// <summary>
		/// Важный
		/// </summary>
		public bool IMPORTANT { get; set; }

		/// <summary>
		/// Цена на упаковке
		/// </summary>
		[JsonProperty]
		public decimal REGISTER_PRICE { get; set; }

		/// <summary>
		/// Максимальная розничная цена
		/// </summary>
		public decimal MAX_PRICE_SAL { get; set; }

		/// <summary>
		/// Кор/Пал
		/// </summary>
		[JsonProperty]
		public string BOX { get; set; }

		/// <summary>
		/// Лог расчета оптовой цены
		/// </summary>
		[EqualityIgnore]
		public string OptPriceLog { get; set; }

		/// <summary>
		/// GUID аукционного контракта
		/// </summary>
		[JsonProperty]
		public Guid ID_GOS_CONTRACT_GOODS { get; set; }

		/// <summary>
		/// Страна
		/// </summary>
		public string COUNTRY
		{
			get { return country; }
			set { country = value; }
		}

		/// <summary>
		/// Номер заказа поставщику
		/// </summary>
		[JsonProperty]
		public string ORDER_NUMBER { get; set; }



		/// <summary>
		/// GUID контрактного товара
		/// </summary>
		[JsonProperty]
		public Guid ID_CONTRACTS_GOODS_GLOBAL { get; set; }

		/// <summary>
		/// GUID места хранения
		/// </summary>
		[JsonProperty]
		public Guid ID_STORE_PLACE
		{
			get { return id_store_place; }
			set { id_store_place = value; }
		}

		/// <summary>
		/// Место хранения
		/// </summary>
		public string STORE_PLACE_NAME
		{
			get { return store_place_name; }
			set { store_place_name = value; }
		}

		/// <summary>
		/// GUID записи строки в приходной накладной
		/// </summary>
		[JsonProperty]
		public Guid ID_INVOICE_ITEM_GLOBAL
		{
			get { return id_invoice_item_global; }
			set { id_invoice_item_global = value; }
		}

		/// <summary>
		/// Код товара
		/// </summary>
		[JsonProperty]
		public long ID_GOODS
		{
			get { return id_goods; }
			set { id_goods = value; }
		}

		/// <summary>
		/// Код классификатора товара
		/// </summary>
		public Guid ID_GOODS_CLASSIFIER
		{
			get { return id_goods_classifier; }
			set { id_goods_classifier = value; }
		}

		/// <summary>
		/// Наименование товара
		/// </summary>
		[RequestDocItemAttribute(RequestDocItemField.GoodsName)]
		[GosContractDocItemProperty(GosContractDocItemPropertyKind.GoodsName)]
		[ContractsDocItem(ContractsDocItemField.GoodsName)]
		public string GOODS_NAME
		{
			get { return goods_name; }
			set { goods_name = value; }

		}

		/// <summary>
		/// Количество товара по накладной
		/// </summary>
		[JsonProperty]
		[RequestDocItemAttribute(RequestDocItemField.Qty)]
		[GosContractDocItemProperty(GosContractDocItemPropertyKind.Quantity)]
		[ContractsDocItem(ContractsDocItemField.Quantity)]
		public decimal QUANTITY
		{
			get { return quantity; }
			set { quantity = value; }
		}

		/// <summary>
		/// Код пересчетного коэффициента
		/// </summary>
		[JsonProperty]
		public long ID_SCALING_RATIO
		{
			get { return id_scaling_ratio; }
			set { id_scaling_ratio = value; }
		}

		/// <summary>
		/// Пересчетный коэффициент
		/// </summary>
		public string SCALING_RATIO_NAME
		{
			get { return scaling_ratio_name; }
			set { scaling_ratio_name = value; }
		}

		/// <summary>
		/// Код производителя
		/// </summary>
		public long ID_PRODUCER
		{
			get { return id_producer; }
			set { id_producer = value; }
		}

		/// <summary>
		/// Производитель
		/// </summary>
		public string PRODUCER_NAME
		{
			get { return producer_name; }
			set { producer_name = value; }
		}

		/// <summary>
		/// Цена производителя
		/// </summary>
		[JsonProperty]
		public decimal PRODUCER_PRICE
		{
			get { return producer_price; }
			set { producer_price = value; }
		}

		/// <summary>
		/// Отпускная цена поставщика без НДС за упаковку
		/// </summary>
		[JsonProperty]
		public decimal SUPPLIER_VAT_PER_UNIT
		{
			get { return supplier_vat_per_unit; }
			set { supplier_vat_per_unit = value; }
		}

		/// <summary>
		/// Отпускная цена поставщика
		/// </summary>
		[JsonProperty]
		public decimal SUPPLIER_ADPRICE
		{
			get { return supplier_adprice; }
			set { supplier_adprice = value; }
		}

		/// <summary>
		/// Закупочная цена за ед.товара без НДС
		/// </summary>
		[JsonProperty]
		public decimal SUPPLIER_PRICE
		{
			get { return supplier_price; }
			set { supplier_price = value; }
		}

		/// <summary>
		/// Закупочный НДС за ед.товара
		/// </summary>
		[JsonProperty]
		public decimal SUPPLIER_VAT
		{
			get { return supplier_vat; }
			set { supplier_vat = value; }
		}

		/// <summary>
		/// Закупочная цена за ед.товара с НДС
		/// </summary>
		[JsonProperty]
		[ContractsDocItem(ContractsDocItemField.Price)]
		public decimal SUPPLIER_PRICE_VAT
		{
			get { return supplier_price_vat; }
			set { supplier_price_vat = value; }
		}

		/// <summary>
		/// Сумма по закупочной цене без НДС
		/// </summary>
		[JsonProperty]
		public decimal SUPPLIER_SUM
		{
			get { return supplier_sum; }
			set { supplier_sum = value; }
		}

		/// <summary>
		/// Сумма закупочного НДС
		/// </summary>
		[JsonProperty]
		public decimal SUPPLIER_VAT_SUM
		{
			get { return supplier_vat_sum; }
			set { supplier_vat_sum = value; }
		}

		/// <summary>
		/// Сумма по закупочной цене с НДС
		/// </summary>
		[JsonProperty]
		public decimal SUPPLIER_SUM_VAT
		{
			get { return supplier_sum_vat; }
			set { supplier_sum_vat = value; }
		}

		/// <summary>
		/// Отпускная цена поставщика
		/// </summary>
		[JsonProperty]
		public decimal RETAIL_ADPRICE
		{
			get { return retail_adprice; }
			set { retail_adprice = value; }
		}

		/// <summary>
		/// Розничная цена без НДС
		/// </summary>
		[JsonProperty]
		public decimal RETAIL_PRICE
		{
			get { return retail_price; }
			set { retail_price = value; }
		}

		/// <summary>
		/// Розничный НДС
		/// </summary>
		[JsonProperty]
		public decimal RETAIL_VAT
		{
			get { return retail_vat; }
			set { retail_vat = value; }
		}

		/// <summary>
		/// Розничная цена с НДС
		/// </summary>
		[JsonProperty]
		[GosContractDocItemProperty(GosContractDocItemPropertyKind.Price)]
		public decimal RETAIL_PRICE_VAT
		{
			get { return retail_price_vat; }
			set { retail_price_vat = value; }
		}

		/// <summary>
		/// Сумма по розничной цене без НДС
		/// </summary>
		[JsonProperty]
		public decimal RETAIL_SUM
		{
			get { return retail_sum; }
			set { retail_sum = value; }
		}

		/// <summary>
		/// Сумма розничного НДС
		/// </summary>
		[JsonProperty]
		public decimal RETAIL_VAT_SUM
		{
			get { return retail_vat_sum; }
			set { retail_vat_sum = value; }
		}

		/// <summary>
		/// Сумма по розничной цене с НДС
		/// </summary>
		[JsonProperty]
		public decimal RETAIL_SUM_VAT
		{
			get { return retail_sum_vat; }
			set { retail_sum_vat = value; }
		}

		/// <summary>
		/// Отпускная цена поставщика за единицу без вычета НДС
		/// </summary>
		[JsonProperty]
		public decimal RETAIL_ADPRICE_PER_UNIT
		{
			get { return retail_adprice_per_unit; }
			set { retail_adprice_per_unit = value; }
		}

		/// <summary>
		/// Код серии
		/// </summary>
		[JsonProperty]
		public long ID_SERIES
		{
			get { return id_series; }
			set { id_series = value; }
		}

		/// <summary>
		/// Серия
		/// </summary>
		public string SERIES_NUMBER
		{
			get { return series_number; }
			set { series_number = value; }
		}

		/// <summary>
		/// Срок годности
		/// </summary>
		public DateTime BEST_BEFORE
		{
			get { return best_before; }
			set
			{
				best_before = value;
				// Setting either date through BEST_BEFORE or DATE_PRODUCTION recomputes the
				// shelf-life percentage from the current values of both.
				BEST_BEFORE_PERC = CalcBestBeforePercent();
			}
		}

		/// <summary>
		/// Remaining shelf life in percent, between 0 and 100. It depends on today's date but is
		/// refreshed only when a date is set through BEST_BEFORE or DATE_PRODUCTION.
		/// </summary>
		public int BEST_BEFORE_PERC { get; private set; }

		public DateTime DATE_PRODUCTION
		{
			get { return date_production; }
			set
			{
				date_production = value;
				BEST_BEFORE_PERC = CalcBestBeforePercent();
			}
		}

		/// <summary>
		/// Номер ГТД
		/// </summary>
		[JsonProperty]
		public string GTD_NUMBER
		{
			get { return gtd_number; }
			set { gtd_number = value; }
		}

		/// <summary>
		/// Штриход
		/// </summary>
		[JsonProperty]
		public string BAR_CODE
		{
			get { return bar_code; }
			set { bar_code = value; }
		}

		/// <summary>
		/// GUID регистрационного удостоверения
		/// </summary>
		[JsonProperty]
		public Guid ID_REG_CERT_GLOBAL
		{
			get { return id_reg_cert_global; }
			set { id_reg_cert_global = value; }
		}

		/// <summary>
		/// Регистрационное удостоверение
		/// </summary>
		public string REG_CERT_NAME
		{
			get { return reg_cert_name; }
			set { reg_cert_name = value; }
		}

		/// <summary>
		/// Дата регистрационного удостоверения
		/// </summary>
		public DateTime REG_CERT_DATE
		{
			get { return reg_cert_date; }
			set { reg_cert_date = value; }
		}

		/// <summary>
		/// Регистрационный орган
		/// </summary>
		public string REG_CERT_ORGAN
		{
			get { return reg_cert_organ; }
			set { reg_cert_organ = value; }
		}

		/// <summary>
		/// Себестоимость
		/// </summary>
		[JsonProperty]
		public decimal COST { get; set; }

		/// <summary>
		/// Сумма себестоимости
		/// </summary>
		public decimal COST_SUM { get; private set; }

		public decimal ISG { get; set; }

		public string PROTECT_CODE { get; set; }

		#region ITableEditorItem implementation

		ValidationHandler IValidatableItem.ValidationHandler { get; set; }
		string IValidatableItem.ItemText
		{
			get
			{
				// Produces the goods name, followed by the series number in parentheses when the
				// series is not blank.
				return GOODS_NAME + (string.IsNullOrWhiteSpace(SERIES_NUMBER) ? string.Empty : string.Format("(серия {0})", SERIES_NUMBER));
			}
		}

		#endregion

		public bool IS_WEIGHT { get; set; }

		public bool IS_PERSONAL_ORDER { get; set; }

		ItemValidator IValidatableItem.Validator
		{
			get { return itemValidator; }
		}

		/// <summary>
		/// Contract binding reads the supplier price with VAT as PRICE, while the
		/// government-contract mapping below reads the retail price with VAT.
		/// </summary>
		Guid IContractsGoodsDocItem.ID_CONTRACTS_GOODS_GLOBAL { get { return this.ID_CONTRACTS_GOODS_GLOBAL; } }
		decimal IContractsGoodsDocItem.QUANTITY { get { return this.QUANTITY; } }

		int IContractsGoodsDocItem.NUMERATOR { get { return this.NUMERATOR; } }

		int IContractsGoodsDocItem.DENOMINATOR { get { return this.DENOMINATOR; } }
		/// <summary>
		/// The government-contract quantity is the raw line quantity, without the scaling ratio
		/// that IRequestDocItem.Quantity applies.
		/// </summary>
		decimal IGosContractDocItem.QTY { get { return this.QUANTITY; } }
		decimal IGosContractDocItem.PRICE { get { return this.RETAIL_PRICE_VAT; } }

		long IContractsGoodsDocItem.ID_GOODS { get { return this.ID_GOODS; } }
		string IContractsGoodsDocItem.GOODS_NAME { get { return this.GOODS_NAME; } }
		decimal IContractsGoodsDocItem.PRICE { get { return this.SUPPLIER_PRICE_VAT; } }

		/// <summary>
		/// Числитель коэффициента пересчета
		/// </summary>
		public int NUMERATOR
		{
			get
			{
				// Zero means unset and reads as 1, so dividing by DENOMINATOR never divides by
				// zero and a missing ratio leaves values unscaled.
				if (numerator !=0)
				{
					return numerator;
				}
				return 1;
			}
			set { numerator = value; }
		}

		/// <summary>
		/// Знаменатель коэффициента пересчета
		/// </summary>
		public int DENOMINATOR
		{
			get
			{
				if (denominator !=0)
				{
					return denominator;
				}
				return 1;
			}
			set { denominator = value; }
		}

		/// <summary>
		/// Ставка НДС
		/// </summary>
		public decimal GOODS_VAT { get; set; }

		/// <summary>
		/// МРЦ на партию
		/// </summary>
		public decimal LOT_MAX_PRICE_SAL { get; set; }

		#region Ценовой расчет
		/// <summary>
		/// Если True, то пропускать расчет оптовой цены
		/// </summary>
		public bool IsOptPriceCalculationSkipped { get; set; }

		/// <summary>
		/// В какой ЖВЛП попадает товар
		/// </summary>
		public ERangeType InRange { get; set; }

		/// <summary>
		/// Сумма сервисного сбора за одну упаковку
		/// </summary>
		public decimal SERVICE_LIMIT_SUM { get; set; }

		/// <summary>
		/// Лимит по кол-ву сервисного сбора
		/// </summary>
		public decimal SERVICE_LIMIT_QTY { get; set; }

		/// <summary>
		/// Вид товара
		/// </summary>
		public string GOODS_KIND { get; set; }
		#endregion

		[JsonProperty]
		public long ID_AUCTION_ORDER { get; set; }

		/// <summary>
		/// «Товарные вложения в основные средства»
		/// </summary>
		protected bool off_balance;
		public bool OFF_BALANCE
		{
			get { return off_balance; }
			set { off_balance = value; }
		}

		/// <summary>
		/// Код товара у производителя
		/// </summary>
		public string GOODS_CODE { get; set; }

		/// <summary>
		/// Надбавки и скидки поставщика
		/// </summary>
		public IEnumerable<KeyValuePair<int, Tuple<decimal, decimal, decimal>>> SupplierMargins { get { return supplierMargins; } }

		/// <summary>
		/// Код товара у производителя
		/// </summary>
		[JsonProperty]
		public string CODE_SUP {
			get { return code_sup; }
			set { code_sup = value; }
		}


		/// <summary>
		/// Read-only alias of ID_GOODS.
		/// </summary>
		public long IdGoods
		{
			get { return ID_GOODS; }
		}

		/// <summary>
		/// The registration-certificate members map straight onto the REG_CERT_* properties, so
		/// both views read and write the same fields.
		/// </summary>
		Guid IRegCertItem.IdRegCertGlobal
		{
			get
			{
				return ID_REG_CERT_GLOBAL;
			}
			set
			{
				ID_REG_CERT_GLOBAL = value;
			}
		}

		string IRegCertItem.Name
		{
			get
			{
				return REG_CERT_NAME;
			}
			set
			{
				REG_CERT_NAME = value;
			}
		}

		DateTime IRegCertItem.Date
		{
			get
			{
				return REG_CERT_DATE;
			}
			set
			{
				REG_CERT_DATE = value;
			}
		}

		string IRegCertItem.Organ
		{
			get
			{
				return REG_CERT_ORGAN;
			}
			set
			{
				REG_CERT_ORGAN = value;
			}
		}

		#region Меняются руками
		public string RetailPriceChangeReason { get; set; }


		public DateTime DATEZ { get; set; }

		public bool IS_CONTROLLED { get; set; }

		public bool IS_MARKETING_PROAPTEKA_ACTIVE { get; set; }

		public bool IS_MY_HEALTH_ACTIVE { get; set; }

		#endregion

		/// <summary>
		/// SGTIN records for this line. The first one takes part in GTIN resolution, and ClearKiz
		/// empties this list together with the KIZ entries.
		/// </summary>
		public List<SGTIN> SGTINs { get; private set; }

		public string MNN { get; set; }

		public string DOSAGE { get; set; }

		/// <summary>
		/// Дата производства товара
		/// </summary>
		public DateTime PRODUCER_RELEASE_DATE { get; set; }

		public bool RetailPriceManualChanged { get; set; }

		/// <summary>
		/// Дата ввода в оборот
		/// </summary>
		public DateTime DATE_ENTER_CIRCULATION { get; set; }

		/// <summary>
		/// Запись данных в XML документ
		/// </summary>
		/// <param name="root">Узел для записи</param>
		public void ToXml(XmlNode root)
		{
			// для обратной совместимости
			ToXml(root, Guid.Empty);
		}

		/// <summary>
		/// Запись данных в XML документ
		/// </summary>
		/// <param name="root">Узел для записи</param>
		/// <param name="invoiceId">GUID приходной накладной</param>
		public void ToXml(XmlNode root, Guid invoiceId)
		{
			// Nodes are written in a fixed order. Optional values are left out when unset: a blank
			// internal barcode, ID_SERIES not above zero, an empty registration-certificate or
			// government-contract GUID, zero ISG or auction order, a blank PROTECT_CODE, and
			// MinValue release or circulation dates.
			Utils.AddNode(root,  "ID_INVOICE_ITEM_GLOBAL",        ID_INVOICE_ITEM_GLOBAL.ToString());
			Utils.AddNode(root,  "ID_INVOICE_GLOBAL",             Guid.Empty.ToString());
			Utils.AddNode(root,  "ID_INVOICE",                    0L);
			Utils.AddNode(root,  "ID_GOODS",                      ID_GOODS);
			Utils.AddNode(root,  "GOODS_NAME",                    GOODS_NAME);
			Utils.AddNode(root,  "QUANTITY",                      QUANTITY);
			Utils.AddNode(root,  "ID_SCALING_RATIO",              ID_SCALING_RATIO);
			Utils.AddNode(root,  "SCALING_RATIO_NAME",            SCALING_RATIO_NAME);
			Utils.AddNode(root,  "PRODUCER_NAME",                 PRODUCER_NAME);
			Utils.AddNode(root,  "PRODUCER_PRICE",                PRODUCER_PRICE);
			Utils.AddNode(root,  "VAT",                           VAT);
			// Trim makes a barcode made only of spaces count as blank, so no node is written for
			// it.
			if (INTERNAL_BARCODE != null && !string.IsNullOrEmpty(INTERNAL_BARCODE.Trim()))
			{
				Utils.AddNode(root, "INTERNAL_BARCODE",           INTERNAL_BARCODE);
			}
			Utils.AddNode(root,  "SUPPLIER_VAT_PER_UNIT",         SUPPLIER_VAT_PER_UNIT);
			Utils.AddNode(root,  "SUPPLIER_ADPRICE",              SUPPLIER_ADPRICE);
			Utils.AddNode(root,  "SUPPLIER_PRICE",                SUPPLIER_PRICE);
			Utils.AddNode(root,  "SUPPLIER_VAT",                  SUPPLIER_VAT);
			Utils.AddNode(root,  "SUPPLIER_PRICE_VAT",            SUPPLIER_PRICE_VAT);
			Utils.AddNode(root,  "SUPPLIER_SUM",                  SUPPLIER_SUM);
			Utils.AddNode(root,  "SUPPLIER_VAT_SUM",              SUPPLIER_VAT_SUM);
			Utils.AddNode(root,  "SUPPLIER_SUM_VAT",              SUPPLIER_SUM_VAT);
			Utils.AddNode(root,  "RETAIL_ADPRICE",                RETAIL_ADPRICE);
			Utils.AddNode(root,  "RETAIL_PRICE",                  RETAIL_PRICE);
			Utils.AddNode(root,  "RETAIL_VAT",                    RETAIL_VAT);
			Utils.AddNode(root,  "RETAIL_PRICE_VAT",              RETAIL_PRICE_VAT);
			Utils.AddNode(root,  "RETAIL_SUM",                    RETAIL_SUM);
			Utils.AddNode(root,  "RETAIL_VAT_SUM",                RETAIL_VAT_SUM);
			Utils.AddNode(root,  "RETAIL_SUM_VAT",                RETAIL_SUM_VAT);
			if (ID_SERIES > 0)
			{
				Utils.AddNode(root, "ID_SERIES",                  ID_SERIES);
			}
			Utils.AddNode(root,  "SERIES_NUMBER",                 SERIES_NUMBER);
			Utils.AddNode(root,  "BEST_BEFORE",                   Utils.GetSqlDate(BEST_BEFORE));

			Utils.AddNode(root,  "GTD_NUMBER",                    GTD_NUMBER);
			Utils.AddNode(root,  "BAR_CODE",                      BAR_CODE);
			Utils.AddNode(root,  "ID_STORE_PLACE",                ID_STORE_PLACE);

			if (ID_REG_CERT_GLOBAL != Guid.Empty)
			{
				Utils.AddNode(root, "ID_REG_CERT_GLOBAL", ID_REG_CERT_GLOBAL);
			}
			Utils.AddNode(root,  "RETAIL_ADPRICE_PER_UNIT",       RETAIL_ADPRICE_PER_UNIT);
			Utils.AddNode(root,  "FACT_ADPRICE",                  FACT_ADPRICE);
			Utils.AddNode(root,  "BREAKAGE_QTY",                  BREAKAGE_QTY);
			Utils.AddNode(root,  "WASTE_QTY",                     WASTE_QTY);
			Utils.AddNode(root,  "SHORTFALL_QTY",                 SHORTFALL_QTY);
			Utils.AddNode(root,  "OTHER_QTY",                     OTHER_QTY);
			Utils.AddNode(root,  "ID_CONTRACTS_GOODS_GLOBAL",     ID_CONTRACTS_GOODS_GLOBAL);
			Utils.AddNode(root,  "BOX",                           BOX);
			if (ID_GOS_CONTRACT_GOODS != Guid.Empty)
			{
				Utils.AddNode(root, "ID_GOS_CONTRACT_GOODS",      ID_GOS_CONTRACT_GOODS);
			}
			Utils.AddNode(root,  "CODE_SUP",                      CODE_SUP);
			Utils.AddNode(root,  "REGISTER_PRICE",                REGISTER_PRICE);
			Utils.AddNode(root,  "ORDER_NUMBER",                  ORDER_NUMBER);

			// Margins go under one SUPPLIER_MARGINS node, with one ITEM per number, and each ITEM
			// repeats this line's identifier. Nothing is written when the dictionary is null or
			// empty.
			if (supplierMargins != null && supplierMargins.Count > 0)
			{
				XmlNode supplierMarginsNode = Utils.AddNode(root, "SUPPLIER_MARGINS", "");
				foreach (int number in supplierMargins.Keys)
				{
					XmlNode itemNode = Utils.AddNode(supplierMarginsNode, "ITEM", "");
					Utils.AddNode(itemNode, "ID_INVOICE_ITEM_GLOBAL", id_invoice_item_global);
					Utils.AddNode(itemNode, "NUMBER", (long)number);
					Utils.AddNode(itemNode, "PRICE", supplierMargins[number].Item1);
					Utils.AddNode(itemNode, "PERCENT", supplierMargins[number].Item2);
					Utils.AddNode(itemNode, "SUM", supplierMargins[number].Item3);
				}
			}

			// Each SGTIN becomes an ITEM under a single SGTIN node. Its nullable line identifier
			// is written only when it has a value.
			if (SGTINs != null && SGTINs.Any())
			{
				XmlNode nodeSgtin = Utils.AddNode(root, "SGTIN", "");
				foreach (var sgtin in SGTINs)
				{
					XmlNode itemNode = Utils.AddNode(nodeSgtin, "ITEM", "");
					Utils.AddNode(itemNode, "ID_SGTIN_GLOBAL", sgtin.ID_SGTIN_GLOBAL);
					Utils.AddNode(itemNode, "NUMBER", (long)sgtin.NUMBER);
					Utils.AddNode(itemNode, "SGTIN_IDENTIFIER", sgtin.SGTIN_IDENTIFIER);
					if (sgtin.ID_INVOICE_ITEM_GLOBAL != null)
					{
						Utils.AddNode(itemNode, "ID_INVOICE_ITEM_GLOBAL", sgtin.ID_INVOICE_ITEM_GLOBAL.Value);
					}
				}
			}

			Utils.AddNode(root, "COST",                  COST);

			Utils.AddNode(root,  "IS_PERSONAL_ORDER",    IS_PERSONAL_ORDER);

			if (ISG != 0)
			{
				Utils.AddNode(root,  "ISG",              ISG);
			}
			if (!string.IsNullOrWhiteSpace(PROTECT_CODE))
			{
				Utils.AddNode(root, "PROTECT_CODE", PROTECT_CODE);
			}

			if (ID_AUCTION_ORDER != 0)
			{
				Utils.AddNode(root, "ID_AUCTION_ORDER", ID_AUCTION_ORDER);
			}

			// Each KIZ entry gets its own KIZ node directly under root and writes its own fields
			// into it.
			foreach (KizItem kizItem in Kiz)
			{
				XmlNode nodeKizItem = Utils.AddNode(root, "KIZ");
				kizItem.ToXml(nodeKizItem);
			}

			Utils.AddNode(root, "COUNTRY", COUNTRY);
			Utils.AddNode(root, "DATEZ", DATEZ);
			Utils.AddNode(root, "IS_CONTROLLED", IS_CONTROLLED);
			Utils.AddNode(root, "IS_KIZ",IS_KIZ);
			// Writes the resolved GTIN, so a line without an explicit GTIN still exports the value
			// derived from its SGTINs or KIZ entries.
			Utils.AddNode(root, "GTIN", GTIN);
			if (PRODUCER_RELEASE_DATE != DateTime.MinValue)
			{
				Utils.AddNode(root, "PRODUCER_RELEASE_DATE", PRODUCER_RELEASE_DATE);
			}
			if (DATE_ENTER_CIRCULATION != DateTime.MinValue)
			{
				Utils.AddNode(root, "DATE_ENTER_CIRCULATION", DATE_ENTER_CIRCULATION);
			}

			Utils.AddNode(root, "OFF_BALANCE", OFF_BALANCE);
		}

		/// <summary>
		/// Установка нового товара
		/// </summary>
		/// <param name="goods">Товар</param>
		public void ChangeGoods(GOODS goods, bool needChangeIsKiz, bool needKeepGtin)
		{
			// Copies goods-level data only; quantities, prices, series, margins and marking
			// entries already on the line stay unchanged. goods must not be null, because its
			// members are read without a check.
			GOODS_CODE = goods.CODE;
			GOODS_KIND = goods.GOODS_KIND_NAME;
			ID_GOODS = goods.ID_GOODS;
			ID_GOODS_CLASSIFIER = goods.ID_GOODS_CLASSIFIER;
			ID_PRODUCER = goods.ID_PRODUCER;
			ID_STORE_PLACE = goods.ID_STORE_PLACE;
			STORE_PLACE_NAME = goods.STORE_PLACE_NAME;
			// The goods flag is numeric, and only the value 1 counts as important.
			IMPORTANT = goods.IMPORTANT == 1;
			MAX_PRICE_SAL = goods.MAX_PRICE_SAL;
			GOODS_NAME = goods.NAME;
			PRODUCER_NAME = goods.PRODUCER_NAME;
			REGISTER_PRICE = goods.REGISTER_PRICE;
			// The goods tax rate fills both VAT and GOODS_VAT.
			VAT = goods.TAX_RATE;
			GOODS_VAT = goods.TAX_RATE;
			BAR_CODE = goods.BAR_CODE;
			QUANTITY_MIN = goods.QUANTITY_MIN;
			
			IS_WEIGHT = goods.IS_WEIGHT;
			// When false, the line keeps its current IS_KIZ flag.
			if (needChangeIsKiz)
			{
				IS_KIZ = goods.IS_KIZ;
			}
			MNN = goods.SUBSTANCE_NAME;
			DOSAGE = goods.DOSAGE;
			// When true, the explicit GTIN is kept. Otherwise it is replaced, and an empty goods
			// GTIN lets the getter fall back to the marking data.
			if (!needKeepGtin)
			{
				GTIN = goods.GTIN;
			}
		}

		/// <summary>
		/// Full refresh: takes IS_KIZ from the goods and replaces the explicit GTIN.
		/// </summary>
		public void ChangeGoods(GOODS goods)
		{
			ChangeGoods(goods, true, false);
		}

		/// <summary>
		/// Percentage of shelf life still left today. Both dates must be later than MinValue and at
		/// least one whole day apart, otherwise the result is 0. Example: 200 days from production
		/// to expiry with expiry 50 days from today gives 50*100/200 = 25. Integer division
		/// truncates, and the result is clamped to 0 after expiry and to 100 when more days remain
		/// than the full span.
		/// </summary>
		private int CalcBestBeforePercent()
		{
			if (DATE_PRODUCTION > DateTime.MinValue && BEST_BEFORE > DateTime.MinValue)
			{
				var availiable = (BEST_BEFORE - DATE_PRODUCTION).Days;
				if (availiable != 0)
				{
					int result = (BEST_BEFORE - DateTime.Today).Days * 100 / availiable;
					if (result < 0)
					{
						return 0;
					}
					else if (result > 100)
					{
						return 100;
					}
					else
					{
						return result;
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// Empties the dictionary but keeps the instance, so SupplierMargins then enumerates
		/// nothing instead of returning null.
		/// </summary>
		public void ClearSupplierMargins()
		{
			if (supplierMargins != null)
			{
				supplierMargins.Clear();
			}
		}

		/// <summary>
		/// Removes all KIZ entries and SGTINs and resets IS_CONTROLLED. After this, GTIN resolves
		/// only from the explicit value.
		/// </summary>
		public void ClearKiz()
		{
			if (_kiz != null)
			{
				_kiz.Clear();
			}
			if (SGTINs != null)
			{
				SGTINs.Clear();
			}
			IS_CONTROLLED = false;
		}

		/// <summary>
		/// Creates the dictionary on first use. Adding the same number again replaces its earlier
		/// price, percent and sum.
		/// </summary>
		public void AddSupplierMargin(int number, decimal price, decimal percent, decimal sum)
		{
			if (supplierMargins == null)
			{
				supplierMargins = new Dictionary<int, Tuple<decimal, decimal, decimal>>();
			}
			supplierMargins[number] = Tuple.Create(price, percent, sum);
		}

		/// <summary>
		/// A null source changes nothing. A source without margins leaves this line with null
		/// margins. Otherwise this line's margins are cleared and refilled with the source entries
		/// under the same numbers.
		/// </summary>
		public void CopySupplierMargins(INVOICE_ITEM from)
		{
			if (from != null)
			{
				if (from.supplierMargins == null || !from.supplierMargins.Any())
				{
					supplierMargins = null;
				}
				else
				{
					ClearSupplierMargins();
					foreach (var margin in from.supplierMargins)
					{
						AddSupplierMargin(margin.Key, margin.Value.Item1, margin.Value.Item2, margin.Value.Item3);
					}
				}
			}
		}

		/// <summary>
		/// Diagnostic text with the name, goods id, quantity, and the supplier and retail prices
		/// with and without VAT.
		/// </summary>
		public override string ToString()
		{
			return string.Format(
				"InvoiceItem '{0}', IdGoods {1}, Qnt {2}, SupPriceVAT {3}, SupPriceNoVat {4}, RetPriceVAT {5}, RetPriceNoVat {6}",
				GOODS_NAME,
				ID_GOODS,
				QUANTITY,
				SUPPLIER_PRICE_VAT,
				SUPPLIER_PRICE,
				RETAIL_PRICE_VAT,
				RETAIL_PRICE
				);
		}


		/// <summary>
		/// A null contract clears the link. A contract price is taken over only when it is positive
		/// and the line has no supplier price with VAT yet, and it is scaled by the ratio. Example:
		/// contract price 100, NUMERATOR 1 and DENOMINATOR 10 give 10.
		/// </summary>
		void IContractsGoodsDocItem.Bind(CONTRACTS_GOODS goods)
		{
			this.ID_CONTRACTS_GOODS_GLOBAL = goods == null ? Guid.Empty : goods.ID_CONTRACTS_GOODS_GLOBAL;

			if (goods != null)
			{
				if (goods.PRICE > 0 && this.SUPPLIER_PRICE_VAT == 0)
				{
					this.SUPPLIER_PRICE_VAT = goods.PRICE * NUMERATOR / DENOMINATOR;
				}

			}
		}

		/// <summary>
		/// Only the link is stored, and no contract data is copied into the line. A null goods
		/// record clears the link.
		/// </summary>
		void IGosContractDocItem.Bind(GOS_CONTRACT contract, GOS_CONTRACT_GOODS goods)
		{
			this.ID_GOS_CONTRACT_GOODS = goods == null ? Guid.Empty : goods.ID_GOS_CONTRACT_GOODS;
		}

		#region IRequestDocItem

		long IRequestDocItem.IdGoods
		{
			get { return this.id_goods; }
		}

		/// <summary>
		/// Shares the id_series field with ID_SERIES, so both names read and write the same series.
		/// </summary>
		public long IdSeries
		{
			get { return this.id_series; }
			set { this.id_series = value; }
		}

		public Guid IdSeriesGlobal { get; set; }

		public string SeriesNumber
		{
			get { return this.series_number; }
			set { this.series_number = value; }
		}



		/// <summary>
		/// Writes the field directly, so unlike BEST_BEFORE this setter does not recompute
		/// BEST_BEFORE_PERC. The DateProduction setter below behaves the same way.
		/// </summary>
		public DateTime BestBefore
		{
			get { return this.best_before; }
			set { this.best_before = value; }
		}

		public DateTime DateProduction
		{
			get { return this.date_production; }
			set { this.date_production = value; }
		}

		decimal IRequestDocItem.Quantity
		{
			get
			{
				// Quantity scaled by the ratio, reading zero parts as 1. Example: QUANTITY 5,
				// numerator 2 and denominator 10 give 1.
				return QUANTITY * (numerator == 0 ? 1 : numerator) / (denominator == 0 ? 1 : denominator);
			}
		}

		Guid IRequestDocItem.IdGoodsClassifier
		{
			get { return this.id_goods_classifier; }
		}

		#endregion

		#region IStorePlaceItem Members

		long IStorePlaceItem.IdGoods
		{
			get { return this.id_goods; }
		}

		/// <summary>
		/// Exposes the store-place name for reading and writing under this name. ID_STORE_PLACE is
		/// not changed through it.
		/// </summary>
		string IStorePlaceItem.StorePlaces
		{
			get { return this.STORE_PLACE_NAME; }
			set { this.STORE_PLACE_NAME = value; }
		}

		#endregion

		#region IKizItemValidation Members

		/// <summary>
		/// With a property name, the only check is that the scanned entry's GTIN matches the line
		/// when the edited property is GTIN.
		/// </summary>
		KizItemValidation IKizItemValidation.Validate(KizItem kizItem, string propertyName)
		{
			return GetSummaryValidation(new KizItemValidation[]
			{
				GetKizItemGtinValidationMessage(kizItem, propertyName),
			});
		}

		/// <summary>
		/// Without a property name, the only check is that the added or edited entries do not
		/// exceed the line quantity.
		/// </summary>
		KizItemValidation IKizItemValidation.Validate(KizItem kizItem)
		{
			return GetSummaryValidation(new KizItemValidation[]
			{
				GetKizItemQuantityValidationMessage(kizItem),
			});
		}

		/// <summary>
		/// Joins distinct messages, one per line, and skips null results. A message text seen again
		/// later is ignored even if its type differs. The result is an Error when any kept
		/// validation is an Error, and a Warning otherwise, including when nothing was kept.
		/// </summary>
		private KizItemValidation GetSummaryValidation(IEnumerable<KizItemValidation> validations)
		{
			StringBuilder sb = new StringBuilder();
			EKizItemValidationType validationType = EKizItemValidationType.Warning;
			var messagesSet = new HashSet<string>();
			foreach (var validation in validations)
			{
				if (validation != null && !messagesSet.Contains(validation.Message))
				{
					messagesSet.Add(validation.Message);
					sb.AppendLine(validation.Message);
					validationType = validation.ValidationType == EKizItemValidationType.Error ? validation.ValidationType : validationType;
				}
			}
			if (validationType != EKizItemValidationType.Error)
			{
				return KizItemValidation.Warning(sb.ToString());
			}
			return KizItemValidation.Error(sb.ToString());
		}

		private KizItemValidation GetKizItemQuantityValidationMessage(KizItem kizItem)
		{
			if (kizItem == null)
			{
				return null;
			}
			// The entry's Tag is expected to carry the added or edited entries as (int, KizItem)
			// pairs. Any other Tag counts as no entries, so no error is raised.
			var addedEdited = kizItem.Tag as IEnumerable<Tuple<int, KizItem>> ?? new Tuple<int, KizItem>[] { };
			// здесь достаточно подсчитывать сумму, без вложенностей, потому что можно с SSCC сравнивать
			if (addedEdited.Sum(x => x.Item2.QUANTITY) > QUANTITY)
			{
				// Example: line QUANTITY 3 and tagged entries of quantity 2 and 2 sum to 4, which
				// exceeds 3 and produces this error.
				return KizItemValidation.Error("Заведены КИЗ количеством больше, чем количество в строке");
			}
			return null;
		}

		private KizItemValidation GetKizItemGtinValidationMessage(KizItem kizItem, string propertyName)
		{
			// Warns only when the property is GTIN, the line has a non-blank GTIN, the scanned
			// entry has no SSCC, and the two GTINs differ under ordinal, case-sensitive
			// comparison.
			if (kizItem != null && !string.IsNullOrWhiteSpace(GTIN) && string.IsNullOrWhiteSpace(kizItem.SSCC) && string.CompareOrdinal(propertyName, "GTIN") == 0 &&
				string.CompareOrdinal(GTIN, kizItem.GTIN) != 0)
			{
				return KizItemValidation.Warning(
					string.Format("Отсканированный GTIN {0} не соответствует GTIN {1} товара выделенной позиции приходной накладной.", kizItem.GTIN, GTIN));
			}
			return null;
		}

		#endregion

		#region ISimpleKizEntity

		/// <summary>
		/// Setting this changes the line's own identifier, which ToXml writes for the line and for
		/// each margin item.
		/// </summary>
		Guid ISimpleKizEntity.ID_DOCUMENT_ITEM
		{
			get { return ID_INVOICE_ITEM_GLOBAL; }
			set { ID_INVOICE_ITEM_GLOBAL = value; }
		}

		#endregion

		#region IDataErrorInfo

		/// <summary>
		/// Both the per-column error text and the whole-item error text come from the validator
		/// created in the constructor.
		/// </summary>
		string System.ComponentModel.IDataErrorInfo.this[string columnName]
		{
			get { return itemValidator[columnName]; }
		}

		string System.ComponentModel.IDataErrorInfo.Error
		{
			get { return itemValidator.Error; }
		}

		#endregion
	}
}
