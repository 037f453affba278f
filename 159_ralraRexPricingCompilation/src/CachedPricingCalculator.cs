using System;
using System.Collections.Generic;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Server;

namespace ralraRex.Pricing.Compilation
{
	/// <summary>
	///  Калькулятор ценообразования.
	/// </summary>
	public abstract class CachedPricingCalculator : PricingCalculator
	{
		/// <summary>
		///  Кэшированные данные ценообразования.
		/// </summary>
		protected readonly CachedPricing cp;

		private readonly Dictionary<string, List<PRICING_CONDITION>> _filteredConditions = new Dictionary<string, List<PRICING_CONDITION>>();

		private readonly Dictionary<long, PRICING_CONDITION_PARAM> _pricingConditionParamById = new Dictionary<long, PRICING_CONDITION_PARAM>();

		protected CachedPricingCalculator(long? modelId, ILinkedPricingModels linkedPricingModels)
			: base(linkedPricingModels)
		{
			cp = new CachedPricing(modelId);
			// Model is the first entry of MODEL_LIST, or null when the cache holds no model; the
			// members below read Model without a null check.
			Model = (cp.MODEL_LIST.Count != 0 ? cp.MODEL_LIST[0] : null);
		}

		protected CachedPricingCalculator(CachedPricing cachedPricing, ILinkedPricingModels linkedPricingModels)
			: base(linkedPricingModels)
		{
			if (cachedPricing == null)
				throw new ArgumentNullException("cachedPricing");
			cp = cachedPricing;
			Model = (cp.MODEL_LIST.Count != 0 ? cp.MODEL_LIST[0] : null);
		}

		protected CachedPricingCalculator(long? modelId, ILinkedPricingModels linkedPricingModels, bool useDifferentVat)
			: base(linkedPricingModels, useDifferentVat)
		{
			cp = new CachedPricing(modelId);
			Model = (cp.MODEL_LIST.Count != 0 ? cp.MODEL_LIST[0] : null);
		}

		protected CachedPricingCalculator(CachedPricing cachedPricing, ILinkedPricingModels linkedPricingModels, bool useDifferentVat)
			: base(linkedPricingModels, useDifferentVat)
		{
			if(cachedPricing == null)
				throw new ArgumentNullException("cachedPricing");
			cp = cachedPricing;
			Model = (cp.MODEL_LIST.Count != 0 ? cp.MODEL_LIST[0] : null);
		}

		/// <summary>
		/// Получение схемы расчета цен.
		/// </summary>
		/// <returns>Схема расчета цен.</returns>
		protected override PRICING_PRICE_CALC_SCHEMA GetPricingCalcSchema()
		{
			// Schemas of the model's schema type are tried in list order, and the first whose
			// condition holds wins; the type's default schema is used only when none match.
			var schemaList = cp.CALC_SCHEMA_LIST.FindAll(schema => schema.ID_PRICING_PRICE_CALC_SCHEMA_TYPE == Model.ID_PRICING_PRICE_CALC_SCHEMA_TYPE);
			foreach (PRICING_PRICE_CALC_SCHEMA schema in schemaList) 
				if (CheckCondition(schema, schema.GetType().Name))
					return schema;

			var calcSchemaType = cp.CALC_SCHEMA_TYPE_LIST.Find(schemaType => schemaType.ID_PRICING_PRICE_CALC_SCHEMA_TYPE == Model.ID_PRICING_PRICE_CALC_SCHEMA_TYPE);
			// If no schema type matches the model, calcSchemaType is null and this line throws
			// NullReferenceException before the default-schema check.
			var defaultSchema = cp.CALC_SCHEMA_LIST.Find(schema => schema.ID_PRICING_PRICE_CALC_SCHEMA == calcSchemaType.ID_PRICING_PRICE_CALC_SCHEMA_DEFAULT);
			if (defaultSchema == null)
				throw new Exception("Не найдена схема расчета цен по умолчанию.");
			return defaultSchema;
		}

		/// <summary>
		/// Получение списка формул для схемы расчета цен.
		/// </summary>
		/// <param name="schemaId">Идентификатор схемы расчета цен.</param>
		/// <returns>Список формул схемы расчета цен.</returns>
		protected override List<PRICING_PRICE_CALC_ENTRY_FORMULA> GetPricingFormulas(long schemaId)
		{
			return cp.GetFormulas(schemaId);
		}

		protected override void UpdateCalculationSequence(byte[] assembly, long schemaId)
		{
			cp.UpdateCalculationSequence(assembly, schemaId);
		}

		/// <summary>
		/// Получение формул для вычисления цен.
		/// </summary>
		/// <returns>Список формул вычисления цен.</returns>
		protected override List<PRICING_PRICE_CALC_ENTRY_FORMULA> GetPricingFormulas()
		{
			PRICING_PRICE_CALC_SCHEMA calcSchema = GetPricingCalcSchema();
			return cp.CALC_FORMULA_LIST.FindAll(formula => formula.ID_PRICING_PRICE_CALC_SCHEMA == calcSchema.ID_PRICING_PRICE_CALC_SCHEMA);
		}

		/// <summary>
		///  Получить позицию AP по товару и подразделению из кэша.
		/// </summary>
		/// <param name="id_goods">Код товара.</param>
		/// <param name="id_contractor">Код контрагента.</param>
		/// <returns>Запись AP.</returns>
		protected override IAssortmentPlanPosition GetApPos(long id_goods, long id_contractor)
		{
			// With the assortment plan turned off for the model, no plan position is looked up and
			// null is returned.
			if (!Model.USE_AP) return null;
			return cp.GetAPPos(id_goods, id_contractor);
		}

		/// <summary>
		///  Получить позицию AP по товару, подразделению и поставщику из кэша.
		/// </summary>
		/// <param name="id_goods">Код товара.</param>
		/// <param name="id_contractor">Код контрагента.</param>
		/// <param name="id_supplier">Код поставщика.</param>
		/// <returns>Запись AP.</returns>
		protected IAssortmentPlanPosition GetApPosSupplier(long id_goods, long id_contractor, long id_supplier)
		{
			if (!Model.USE_AP) return null;
			return cp.GetAPPos(id_goods, id_contractor, id_supplier);
		}

		/// <summary>
		///  Получить информацию об условиях последней поставки для товара из кэша.
		/// </summary>
		/// <param name="id_goods">Код товара.</param>
		/// <param name="id_store">Код склада.</param>
		/// <param name="id_contractor">Код контрагента (подразделения).</param>
		/// <returns>Список информации об условиях последней поставки для товара.</returns>
		protected override List<LAST_LOT_INFO> LastSupply(long id_goods, long id_store, long id_contractor)
		{
			return cp.GetLastSupply(id_goods, id_store, id_contractor);
		}

		/// <summary>
		///  Получить схему экстремальной наценки из кэша.
		/// </summary>
		/// <returns>Схема расчета экстремальной наценки.</returns>
		protected override List<PRICING_EXTREME_ADPRICE_SCHEMA> GetExtremeAdpriceSchemaList()
		{
			return cp.EXTREME_ADPRICE_SCHEMA_LIST.FindAll(schema => schema.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE == Model.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE);
		}

		/// <summary>
		///  Получить схему минимальной наценки из кэша.
		/// </summary>
		/// <returns>Схема расчета минимальной наценки.</returns>
		protected override List<PRICING_MIN_ADPRICE_SCHEMA> GetMinAdpriceSchemaList()
		{
			return cp.MIN_ADPRICE_SCHEMA_LIST.FindAll(schema => schema.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE == Model.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE);
		}

		/// <summary>
		///  Получить условия по параметру и его значению из кэша.
		/// </summary>
		/// <param name="name">Имя параметра условия.</param>
		/// <param name="value">Значение параметра условия.</param>
		/// <returns>Список условий.</returns>
		protected override List<PRICING_CONDITION> GetPricingConditionList(string name, long value)
		{
			// The adprice scale parameter is matched ignoring case and served by the cache
			// directly, bypassing the local filter dictionary.
			if (string.Equals("ID_PRICING_ADPRICE_SCALE", name, StringComparison.CurrentCultureIgnoreCase))
				return cp.GetAdpriceScaleConditions(value);
			// The cache key joins name and value with "|", so each name/value pair is filtered
			// over CONDITION_LIST only once per calculator instance.
			string condition = name + "|" + value;
			if(!_filteredConditions.ContainsKey(condition))
			{
				var getter = ReflectionService.GetLongGetter(typeof(PRICING_CONDITION), name);
				// The cached list is returned by reference, so a caller that changes it changes
				// what later calls get.
				_filteredConditions.Add(condition, cp.CONDITION_LIST.FindAll(c => getter(c) == value));
			}
			return _filteredConditions[condition];
		}

		/// <summary>
		///  Получить параметр условия по значению из кэша.
		/// </summary>
		/// <param name="paramId">Значение параметра.</param>
		/// <returns>Параметр условия.</returns>
		protected override PRICING_CONDITION_PARAM GetPricingConditionParam(long paramId)
		{
			if (!_pricingConditionParamById.ContainsKey(paramId))
				_pricingConditionParamById.Add(paramId, cp.CONDITION_PARAM_LIST.Find(param => param.ID_PRICING_CONDITION_PARAM == paramId ));
			return _pricingConditionParamById[paramId];
		}

		/// <summary>
		/// Получает список скалингов для товара
		/// </summary>
		/// <param name="goods">Товар</param>
		/// <returns>Список скалингов</returns>
		protected override List<PricingScalingRatio> GetScalingRatioList(long goods)
		{
			return cp.GetScalings(goods);
		}

		/// <summary>
		///  Получить способ округления для контрагента из кэша.
		/// </summary>
		/// <returns>Способ округления для контрагента.</returns>
		protected override PRICING_ROUND_SCALE GetPricingRoundScale()
		{
			PRICING_ROUND_SCALE pr;
			PRICING_ROUND_SCHEMA roundSchema = cp.ROUND_SCHEMA_LIST.Find(schema => schema.ID_PRICING_ROUND_SCHEMA == Model.ID_PRICING_ROUND_SCHEMA);
			// With no round schema for the model, the default rounding method and precision are
			// used.
			if (roundSchema == null)
			{
				pr = 
					new PRICING_ROUND_SCALE() { 
						CODE_PRICING_ROUND_METHOD = ERoundMethodDescription.ToCode(ERoundMethodDescription.Default),
						CODE_PRICING_ROUND_PRECISION = ERoundPrecisionDescription.ToCode(ERoundPrecisionDescription.Default)
					};
			}
			else
			{
				var scaleList= cp.ROUND_SCALE_LIST.FindAll(
						scale => scale.ID_PRICING_ROUND_SCHEMA == roundSchema.ID_PRICING_ROUND_SCHEMA
					);
				scaleList.RemoveAll(scale => !CheckCondition(scale, "PRICING_ROUND_SCALE"));
				// Sorting by descending PRIORITY puts the highest-priority matching scale first,
				// e.g. priorities 1, 5, 3 give 5.
				scaleList.Sort((a, b) => b.PRIORITY.CompareTo(a.PRIORITY));
				// When no scale passes its condition, an empty scale with unset codes is returned,
				// not the default one used above.
				pr = scaleList.Count > 0 ? scaleList[0] : new PRICING_ROUND_SCALE();
			}
			return pr;
		}

		/// <summary>
		/// Получание шкалы установки наценки на перед из кэша.
		/// </summary>
		/// <returns>Шкала установки наценки на перед</returns>
		protected override List<PRICING_ADPRICE_SCALE> GetAdpriceScaleList()
		{
			return cp.ADPRICE_SCALE_LIST.FindAll(scale => scale.ID_PRICING_ADPRICE_SCALE_TYPE == Model.ID_PRICING_ADPRICE_SCALE_TYPE);
		}

		protected override bool SupplierUseVat(long idSupplier)
		{
			return cp.SupplierUseVat(idSupplier);
		}

		protected override bool GetGosContractGoodsPrice(Guid idGosContractGoods, out decimal price, out bool isReferentPrice)
		{
			return cp.GetGosContractGoodsPrice(idGosContractGoods, out price, out isReferentPrice);
		}

		protected override bool CheckConditionDb(string command)
		{
			return cp.CheckConditionDb(command);
		}

		protected override long GetContractorByIdStore(long idStore)
		{
			return cp.GetContractorByIdStore(idStore);
		}
	}

	/// <summary>
	/// A detached copy of a pricing item, used to hold one candidate result while linked models
	/// write into the original.
	/// </summary>
	public class FakePricingItem : IPricingItem
	{
		public FakePricingItem(IPricingItem source)
		{
			if (source == null) throw new ArgumentNullException("source");
			// NUMERATOR, DENOMINATOR and MAX_PRICE_SAL are copied here by hand as well as through
			// AssignTo.
			source.AssignTo(this);
			this.NUMERATOR = source.NUMERATOR;
			this.DENOMINATOR = source.DENOMINATOR;
			this.MAX_PRICE_SAL = source.MAX_PRICE_SAL;
		}

		public FakePricingItem()
		{
		}

		#region Members of IPricingItem

		public decimal QUANTITY { get; set; }
		public decimal REGISTER_PRICE { get; set; }
		public decimal PRODUCER_PRICE { get; set; }
		public decimal VAT { get; set; }

		public decimal SUPPLIER_ADPRICE { get; set; }
		public decimal SUPPLIER_PRICE { get; set; }
		public decimal SUPPLIER_VAT { get; set; }
		public decimal SUPPLIER_VAT_PER_UNIT { get; set; }
		public decimal SUPPLIER_PRICE_VAT { get; set; }
		public decimal SUPPLIER_SUM { get; set; }
		public decimal SUPPLIER_VAT_SUM { get; set; }
		public decimal SUPPLIER_SUM_VAT { get; set; }

		public decimal RETAIL_ADPRICE_PER_UNIT { get; set; }
		public decimal RETAIL_ADPRICE { get; set; }
		public decimal RETAIL_PRICE { get; set; }
		public decimal RETAIL_VAT { get; set; }
		public decimal RETAIL_PRICE_VAT { get; set; }
		public decimal RETAIL_SUM { get; set; }
		public decimal RETAIL_VAT_SUM { get; set; }
		public decimal RETAIL_SUM_VAT { get; set; }

		public decimal FACT_ADPRICE { get; set; }

		public int NUMERATOR { get; set; }

		public int DENOMINATOR { get; set; }

		public decimal MAX_PRICE_SAL { get; set; }

		public string RetailPriceChangeReason { get; set; }

		#endregion
	}
}
