/*
 * Caches pricing data for one calculation session. The constructor loads every model reference
 * list once through CachedPricingBl. Per-goods, per-store and per-supplier lookups are fetched on
 * first request and kept in dictionaries for the life of the object. Nothing is ever removed from
 * these caches, so the same instance does not see a value changed in the database after its first
 * read. GetFormulas, UpdateCalculationSequence and the static GetModelIdByStoreId skip the caches
 * and query the database on every call. The dictionaries are plain Dictionary instances filled by
 * check-then-add steps without locking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.MetaData.Core;
using ralraRex.Pricing.BusinessObjects;

namespace ralraRex.Pricing.Compilation
{
    public class CachedPricing
    {
        /// <summary>
        /// Assortment plan positions keyed as "goods$contractor$supplier". For example, goods 5,
        /// contractor 7 and no supplier give "5$7$0". A null position from the loader is stored
        /// too, so a missing position is queried only once.
        /// </summary>
        readonly Dictionary<string, AssortmentPlanPosition> _apDict =
            new Dictionary<string, AssortmentPlanPosition>();

        /// <summary>
        /// Results of CheckConditionDb keyed by the exact command text, so two texts that differ
        /// only in spacing are evaluated separately.
        /// </summary>
        readonly Dictionary<string, bool> _cachedConditionResults = new Dictionary<string, bool>();

        /// <summary>
        /// Contractor id for each store id; store 0 is never stored here.
        /// </summary>
        readonly Dictionary<long, long> _contractorByStore = new Dictionary<long, long>();

        readonly List<PRICING_ADPRICE_SCALE> _adpriceScaleList;
        readonly List<PRICING_ADPRICE_SCALE_TYPE> _adpriceScaleTypeList;

        readonly CachedPricingBl _bl;
        readonly List<PRICING_PRICE_CALC_ENTRY_FORMULA> _calcFormula;
        readonly List<PRICING_PRICE_CALC_SCHEMA> _calcSchema;
        readonly List<PRICING_PRICE_CALC_SCHEMA_TYPE> _calcSchemaType;
        readonly List<PRICING_CONDITION> _conditionList;
        readonly List<PRICING_CONDITION_PARAM> _conditionParamList;
        readonly List<PRICING_EXTREME_ADPRICE_SCHEMA> _extremeAdpriceSchema;
        readonly List<PRICING_EXTREME_ADPRICE_SCHEMA_TYPE> _extremeAdpriceSchemaType;
        readonly List<PRICING_MIN_ADPRICE_SCHEMA> _minAdpriceSchema;
        readonly List<PRICING_MIN_ADPRICE_SCHEMA_TYPE> _minAdpriceSchemaType;
        readonly List<PRICING_PRICING_MODEL> _modelList;
        readonly List<PRICING_ROUND_SCALE> _roundScaleList;
        readonly List<PRICING_ROUND_SCHEMA> _roundSchema;
        /// <summary>
        /// Conditions grouped by ID_PRICING_ADPRICE_SCALE, built once in the constructor from
        /// _conditionList.
        /// </summary>
        readonly Dictionary<long, List<PRICING_CONDITION>> _adpriceScaleConditions;

        readonly Dictionary<long, List<PricingScalingRatio>> _goodsScalingsDict =
            new Dictionary<long, List<PricingScalingRatio>>();

        /// <summary>
        /// For each state-contract goods id, the price and the referent-price flag, both read
        /// together on first request.
        /// </summary>
        readonly Dictionary<Guid, Tuple<decimal, bool>> _gosContractPrices = new Dictionary<Guid, Tuple<decimal, bool>>();

        /// <summary>
        /// Last-supply results keyed as "goods$store$contractor", in that order.
        /// </summary>
        readonly Dictionary<string, List<LAST_LOT_INFO>> _lastLotInfo = new Dictionary<string, List<LAST_LOT_INFO>>();

        readonly Dictionary<long, bool> _supplierUseVat = new Dictionary<long, bool>();

        public CachedPricing()
            : this(null)
        {
        }

        public CachedPricing(long? modelId)
            : this(modelId, null)
        {
        }

        /// <summary>
        /// Loads every reference list in one LoadFull call, passing modelId and the scale type id
        /// unchanged; the loader decides what a null in either means. The property getters below
        /// return these same list objects, so a caller that modifies one changes what later lookups
        /// in this instance see.
        /// </summary>
        public CachedPricing(long? modelId, long? id_Pricing_Adprice_Scale_Type)
        {
            _bl = new CachedPricingBl();
            _bl.LoadFull(modelId,
                out _modelList,
                out _adpriceScaleList,
                out _adpriceScaleTypeList,
                out _conditionList,
                out _conditionParamList,
                out _extremeAdpriceSchema,
                out _extremeAdpriceSchemaType,
                out _minAdpriceSchema,
                out _minAdpriceSchemaType,
                out _calcFormula,
                out _calcSchema,
                out _calcSchemaType,
                out _roundScaleList,
                out _roundSchema,
                id_Pricing_Adprice_Scale_Type);

            // Grouping runs after LoadFull so that GetAdpriceScaleConditions can answer by key
            // instead of scanning _conditionList on each call.
            _adpriceScaleConditions = _conditionList
                .GroupBy(c => c.ID_PRICING_ADPRICE_SCALE, c => c)
                .ToDictionary(group => group.Key, group => group.ToList());
        }

        public List<PRICING_PRICING_MODEL> MODEL_LIST
        {
            get { return _modelList; }
        }

        public List<PRICING_ADPRICE_SCALE> ADPRICE_SCALE_LIST
        {
            get { return _adpriceScaleList; }
        }

        public List<PRICING_ADPRICE_SCALE_TYPE> ADPRICE_SCALE_TYPE_LIST
        {
            get { return _adpriceScaleTypeList; }
        }

        public List<PRICING_CONDITION> CONDITION_LIST
        {
            get { return _conditionList; }
        }

        public List<PRICING_CONDITION_PARAM> CONDITION_PARAM_LIST
        {
            get { return _conditionParamList; }
        }

        public List<PRICING_EXTREME_ADPRICE_SCHEMA> EXTREME_ADPRICE_SCHEMA_LIST
        {
            get { return _extremeAdpriceSchema; }
        }

        public List<PRICING_EXTREME_ADPRICE_SCHEMA_TYPE> EXTREME_ADPRICE_SCHEMA_TYPE_LIST
        {
            get { return _extremeAdpriceSchemaType; }
        }

        public List<PRICING_MIN_ADPRICE_SCHEMA> MIN_ADPRICE_SCHEMA_LIST
        {
            get { return _minAdpriceSchema; }
        }

        public List<PRICING_MIN_ADPRICE_SCHEMA_TYPE> MIN_ADPRICE_SCHEMA_TYPE_LIST
        {
            get { return _minAdpriceSchemaType; }
        }

        public List<PRICING_PRICE_CALC_ENTRY_FORMULA> CALC_FORMULA_LIST
        {
            get { return _calcFormula; }
        }

        public List<PRICING_PRICE_CALC_SCHEMA> CALC_SCHEMA_LIST
        {
            get { return _calcSchema; }
        }

        public List<PRICING_PRICE_CALC_SCHEMA_TYPE> CALC_SCHEMA_TYPE_LIST
        {
            get { return _calcSchemaType; }
        }

        public List<PRICING_ROUND_SCALE> ROUND_SCALE_LIST
        {
            get { return _roundScaleList; }
        }

        public List<PRICING_ROUND_SCHEMA> ROUND_SCHEMA_LIST
        {
            get { return _roundSchema; }
        }

        /// <summary>
        /// A scale with no conditions gets a new empty list that is not cached. Each such call
        /// returns a different list, and adding to it changes nothing here.
        /// </summary>
        public List<PRICING_CONDITION> GetAdpriceScaleConditions(long idApriceScale)
        {
            if (!_adpriceScaleConditions.TryGetValue(idApriceScale, out var result))
                result = new List<PRICING_CONDITION>();
            return result;
        }

        /// <summary>
        /// Uses supplier 0, so it shares cache entries with the three-argument overload when that
        /// overload is called with supplier 0.
        /// </summary>
        public AssortmentPlanPosition GetAPPos(long id_goods, long id_contractor)
        {
            return GetAPPos(id_goods, id_contractor, 0);
        }

        public AssortmentPlanPosition GetAPPos(long id_goods, long id_contractor, long id_supplier)
        {
            var key = string.Format("{0}${1}${2}", id_goods, id_contractor, id_supplier);
            // The first request for a key queries the database. Later requests return the stored
            // position, including a stored null.
            if (!_apDict.ContainsKey(key))
            {
                var pos = _bl.GetAPPos(id_goods, id_contractor, id_supplier);
                _apDict.Add(key, pos);
            }
            return _apDict[key];
        }

        public List<LAST_LOT_INFO> GetLastSupply(long id_goods, long id_store, long id_contractor)
        {
            var key = string.Format("{0}${1}${2}", id_goods, id_store, id_contractor);
            if (!_lastLotInfo.ContainsKey(key))
            {
                var info = _bl.GetLastSupply(id_goods, id_store, id_contractor);
                _lastLotInfo.Add(key, info);
            }

            return _lastLotInfo[key];
        }

        public List<PricingScalingRatio> GetScalings(long id_goods)
        {
            if (!_goodsScalingsDict.ContainsKey(id_goods))
            {
                var scalings = _bl.GetScalings(id_goods);
                _goodsScalingsDict.Add(id_goods, scalings);
            }
            return _goodsScalingsDict[id_goods];
        }

        /// <summary>
        ///     Возвращает id модели ценообразования для подразделения учета ТМЦ
        /// </summary>
        public static long GetModelIdByStoreId(long storeId)
        {
            return CachedPricingBl.GetModelIdByStoreId(storeId);
        }

        public bool SupplierUseVat(long idSupplier)
        {
            if (!_supplierUseVat.ContainsKey(idSupplier))
            {
                var res = _bl.SupplierUseVat(idSupplier);
                _supplierUseVat.Add(idSupplier, res);
            }
            return _supplierUseVat[idSupplier];
        }

        /// <summary>
        /// Scans the loaded models one by one. A model id not in MODEL_LIST raises
        /// ArgumentException instead of returning false, so a caller unsure whether the model was
        /// loaded can check ModelLoaded first.
        /// </summary>
        public bool ModelUseVat(long idModel)
        {
            foreach (var model in MODEL_LIST)
            {
                if (model.ID_PRICING_PRICING_MODEL == idModel)
                    return model.USE_RETAIL_NDS;
            }

            throw new ArgumentException(
                string.Format("При получении признака \"Учитывать НДС розничный.\". Не найдена модель с idModel = {0}", idModel));
        }

        public bool ModelLoaded(long idModel)
        {
            foreach (var model in MODEL_LIST)
            {
                if (model.ID_PRICING_PRICING_MODEL == idModel)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// For an empty Guid, returns false with price 0 and isReferentPrice false, without any
        /// query. It also returns false when the stored price is 0, so a zero price looks the same
        /// as a missing one. On the first request for a Guid, two queries run, one for the price
        /// and one for the flag, and both results go into one cache entry.
        /// </summary>
        public bool GetGosContractGoodsPrice(Guid idGosContractGoods, out decimal price, out bool isReferentPrice)
        {
            price = 0;
            isReferentPrice = false;
            if (idGosContractGoods == Guid.Empty)
                return false;

            if (!_gosContractPrices.ContainsKey(idGosContractGoods))
            {
                var gcg_price = _bl.GetGosContractGoodsPrice(idGosContractGoods);
                var gcg_referentPrice = _bl.GetGosContractIsReferentPrice(idGosContractGoods);
                _gosContractPrices.Add(idGosContractGoods, new Tuple<decimal, bool>(gcg_price, gcg_referentPrice));
            }

            // Checked after caching, so a zero price is remembered and not queried again.
            if (_gosContractPrices[idGosContractGoods].Item1 == 0)
                return false;

            price = _gosContractPrices[idGosContractGoods].Item1;
            isReferentPrice = _gosContractPrices[idGosContractGoods].Item2;

            return true;
        }

        public void UpdateCalculationSequence(byte[] assembly, long schemaId)
        {
            _bl.UpdateCalculationSequence(assembly, schemaId);
        }

        public List<PRICING_PRICE_CALC_ENTRY_FORMULA> GetFormulas(long schemaId)
        {
            return _bl.GetFormulas(schemaId);
        }

        /// <summary>
        /// Each distinct command text runs once; its boolean result is reused for the rest of the
        /// instance's life.
        /// </summary>
        public bool CheckConditionDb(string command)
        {
            if (!_cachedConditionResults.ContainsKey(command))
                _cachedConditionResults.Add(command, _bl.CheckConditionDb(command));

            return _cachedConditionResults[command];
        }

        /// <summary>
        /// Store 0 returns 0 at once, without a query and without caching. Other ids are looked up
        /// once and remembered.
        /// </summary>
        public long GetContractorByIdStore(long idStore)
        {
            if (idStore == 0)
                return 0;

            // ReSharper disable once InvertIf
            if (!_contractorByStore.ContainsKey(idStore))
                _contractorByStore.Add(idStore, _bl.GetContractorByIdStore(idStore));

            return _contractorByStore[idStore];
        }
    }
}
