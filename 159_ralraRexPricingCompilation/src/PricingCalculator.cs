/*
 * Computes the pricing fields of one goods item by loading them into a set of named pricing
 * entries and recalculating them through a compiled calculation sequence. On top of that
 * recalculation it applies, in a fixed order, the markup scale, extreme and minimum markup limits,
 * assortment plan values, last-supply stability corridors, a maximum price, a state-contract price
 * and retail rounding, then writes the entries back to the item. Init must run first: it builds
 * the entries from the formulas returned by GetPricingFormulas and loads the calculation assembly,
 * compiling and persisting it when needed. After that, InitPricingItem or Object2Entries loads an
 * item, and CalcEntry drives InternalCalcEntry and then any linked models. Derived classes supply
 * all data access through the abstract members, including running the SQL that CheckCondition
 * builds for each pricing condition.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Data;
using System.Collections.Generic;
//to use MD5
using System.Security.Cryptography;
using System.Text;
using NLog;
using ralraRex.CommonEx;
using ralraRex.MetaData.Core;
using ralraRex.Pricing.BusinessObjects;
using Logger = NLog.Logger;

namespace ralraRex.Pricing.Compilation
{
    /// <summary>
    /// Класс, вычисляющий цены товаров по тем или иным данным
    /// </summary>
    public abstract class PricingCalculator
    {
        /// <summary>
        /// Логгер
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Shared by all calculators; CheckCondition uses it to read the ID_&lt;type&gt; and
        /// CONDITION_METHOD properties by name, so one method can handle scales and schemas of
        /// different classes.
        /// </summary>
        protected static readonly IReflectionService ReflectionService = new ReflectionService();

        #region Nested Types

        /// <summary>
        /// Represents the type to load and call the final compiled C# pricing formula code from
        /// </summary>
        public class PriceCalculationSequenceLoader
        {
            /// <summary>
            /// Generates an instance of the calculation sequence class from the given
            /// assembly and initializes it.
            /// </summary>
            /// <param name="assemblyRef">reference to the memory block containing the assembly</param>
            /// <param name="entries">calculation sequence for further initialization</param>
            /// <returns>newly created instance of the type ralraRex.Pricing.Calculation.CalculationSequence</returns>
            public object Load(byte[] assemblyRef, PricingEntries entries)
            {
                // Goes through the static cache, so the same bytes map to one Assembly object
                // instead of a new assembly being loaded from the byte array on every call.
                var assembly = LoadAssembly(assemblyRef);

                // Type lookup ignores case, and the entries object is passed as the only
                // constructor argument; Assembly.CreateInstance returns null when no type with
                // that name exists, and the caller stores whatever comes back as
                // entries.CalculationAssembly.
                return assembly.CreateInstance("ralraRex.Pricing.Calculation.CalculationSequence", true,
                                               BindingFlags.CreateInstance, null, new object[] { entries }, null, null);
            }

            /// <summary>
            /// Loaded assemblies dictionary (with key as hashcode of MD5 hash of assembly)
            /// </summary>
            private static readonly Dictionary<int, Assembly> LoadedAssembles = new Dictionary<int, Assembly>();

            /// <summary>
            /// Builds the cache key from the MD5 digest of the whole byte array: the 16 digest
            /// bytes become a 32-character uppercase hex string, and that string's hash code is the
            /// int key, so identical byte arrays always produce the same key within the process.
            /// </summary>
            private int GetBytesHashCode(byte[] bytes)
            {
                int result;
                using (var md5Hasher = new MD5CryptoServiceProvider())
                {
                    var builder = new StringBuilder();
                    foreach (byte hashByte in md5Hasher.ComputeHash(bytes))
                    {
                        // Each byte becomes two hex digits, uppercased; for example the byte 171
                        // is appended as "AB".
                        builder.Append(hashByte.ToString("x2").ToUpper());
                    }
                    result = (builder.ToString()).GetHashCode();
                }
                return result;
            }

            //Load whole compiled program
            private Assembly LoadAssembly(byte[] assemblyRef)
            {
                // The key depends only on content, so a freshly compiled assembly with different
                // bytes gets a new key and a new cache entry, while earlier assemblies stay in the
                // dictionary.
                var assemblyKey = GetBytesHashCode(assemblyRef);

                // The dictionary is static, so every loader in the process shares it; the first
                // call for given bytes loads the assembly and later calls return the same Assembly
                // instance.
                if (!LoadedAssembles.ContainsKey(assemblyKey)) 
                    LoadedAssembles.Add(assemblyKey, Assembly.Load(assemblyRef));
                return LoadedAssembles[assemblyKey];
            }
        }

        /// <summary>
        /// One evaluated condition: its boolean outcome and its TEXT; CheckCondition gathers these
        /// into a list and combines the outcomes with AND or OR.
        /// </summary>
        private struct pricing_condition
        {
            public bool result;
            public string text;
        }

        #endregion

        /// <summary>
        /// Created once in the constructor and reused for every calculation sequence this
        /// calculator loads.
        /// </summary>
        private readonly PriceCalculationSequenceLoader _calculationSequenceLoader;

        /// <summary>
        /// May be null; CalcEntry checks it before handing the item on to linked models.
        /// </summary>
        private readonly ILinkedPricingModels _linkedPricingModels;

        /// <summary>
        /// Chooses between separate supplier and retail VAT rates (true) and the item's single VAT
        /// field (false) in InitPricingItem and InternalCalcEntry.
        /// </summary>
        private readonly bool _useDifferentVat;

        /// <summary>
        /// Built by Init through CreateEntries and set back to null if Init fails; nearly every
        /// other method dereferences it, so Init must succeed before any calculation.
        /// </summary>
        protected PricingEntries entries;

        /// <summary>
        /// Assigned by Init; InternalCalcEntry and the AP percent helpers read its PricingSource to
        /// apply the revaluation-only rules.
        /// </summary>
        protected IPricingEnvironment environment;

        /// <summary>
        /// True only while Init is building the entries, which makes CheckCondition return false so
        /// no scale or schema can match during initialization.
        /// </summary>
        private bool init;

        /// <summary>
        /// The item currently being priced; InternalCalcEntry reads its VAT, register price,
        /// NUMERATOR, DENOMINATOR and MAX_PRICE_SAL and writes the results back into it.
        /// </summary>
        protected IPricingItem pricingItem;

        /// <summary>
        /// Fills the map used by "calc" conditions: each key is a field name a condition parameter
        /// can carry, and each value is the name of the entry whose current value that condition
        /// compares.
        /// </summary>
        protected PricingCalculator(ILinkedPricingModels linkedPricingModels)
        {
            _linkedPricingModels = linkedPricingModels;
            #region Map
            // The entry names here must match the names that Object2Entries and Entries2Object
            // use; DENOMINATOR maps to "З", which Object2Entries fills from item.DENOMINATOR.
            map.Add("QUANTITY", "КВ");
            map.Add("PRODUCER_PRICE", "ЦИ");
            map.Add("SUPPLIER_ADPRICE", "ПРНацОпт");
            map.Add("SUPPLIER_PRICE", "ЦПбезНДС");
            map.Add("SUPPLIER_PRICE_VAT", "ЦПсНДС");
            map.Add("SUPPLIER_VAT_SUM", "НДСОпт");
            map.Add("SUPPLIER_SUM", "СПбезНДС");
            map.Add("SUPPLIER_SUM_VAT", "СПсНДС");
            map.Add("RETAIL_ADPRICE_PER_UNIT", "НацЕдРозн");
            map.Add("RETAIL_ADPRICE", "ПРНац");
            map.Add("RETAIL_PRICE", "ЦР");
            map.Add("RETAIL_PRICE_VAT", "ЦРсНДС");
            map.Add("RETAIL_VAT_SUM", "НДСРозн");
            map.Add("RETAIL_SUM", "СР");
            map.Add("RETAIL_SUM_VAT", "СРсНДС");
            map.Add("SUPPLIER_VAT", "СтНДСОпт");
            map.Add("RETAIL_VAT", "СтНДСРозн");
            map.Add("FACT_ADPRICE", "ФактПрНац");
            map.Add("REGISTER_PRICE", "ЦРеестр");
            map.Add("DENOMINATOR", "З");
            #endregion
            _calculationSequenceLoader = new PriceCalculationSequenceLoader();
        }

        /// <summary>
        /// Runs the other constructor first, so the map and loader exist before the VAT mode is
        /// recorded.
        /// </summary>
        protected PricingCalculator(ILinkedPricingModels linkedPricingModels, bool useDifferentVat) : this(linkedPricingModels)
        {
            _useDifferentVat = useDifferentVat;
        }

        /// <summary>
        /// A linked calculator must find a markup scale, otherwise InternalCalcEntry throws, and
        /// its CalcEntry never passes the item on to further linked models.
        /// </summary>
        public bool IsLinkedModel { get; internal set; }
        /// <summary>
        /// Thrown by InternalCalcEntry when a linked calculator finds no applicable markup scale
        /// for the item.
        /// </summary>
        internal class NotApplicablePricingModelException : Exception
        {
            public NotApplicablePricingModelException()
            {
            }

            public NotApplicablePricingModelException(string message) : base(message)
            {
            }
        }

        /// <summary>
        /// Текущая модель ценообразования
        /// </summary>
        public PRICING_PRICING_MODEL Model { get; protected set; }

        /// <summary>
        /// Идентификатор товара
        /// </summary>
        protected abstract Int64 IdGoods { get; }

        /// <summary>
        /// Признак Жизненно-необходимый-важнейший
        /// </summary>
        protected abstract Boolean Important { get; }

        /// <summary>
        /// Идентификатор аптеки
        /// </summary>
        protected abstract Int64 IdStore { get; }

        /// <summary>
        /// Идентификатор поставщика
        /// </summary>
        protected abstract Int64 IdSupplier { get; }

        /// <summary>
        /// Null after a failed Init.
        /// </summary>
        public PricingEntries Entries
        {
            get { return entries; }
        }

        /// <summary>
        /// Reset to None at the start of every InternalCalcEntry and then set by the last-price
        /// corridor checks, so after a calculation it reports which corridor, if any, was hit.
        /// </summary>
        public ERangeType InRange { get; set; }

        public virtual IPricingEnvironment Environment
        {
            get { return environment; }
        }

        public IPricingItem PricingItem
        {
            get { return pricingItem; }
            // Assigning runs the full InitPricingItem, which recomputes the VAT rates and reloads
            // the entries; call InitPricingItem(item, true) to load the item without changing its
            // VAT fields.
            set { InitPricingItem(value, false); }
        }

        /// <summary>
        /// Derived from the store: 0 when IdStore is 0, which makes GetLastSupply and GetApPosition
        /// find nothing and makes CONTRACTOR conditions compare against id 0.
        /// </summary>
        protected Int64 IdContractor
        {
            get
            {
                if(IdStore != 0)
                    return GetContractorByIdStore(IdStore);
                return 0;
            }
        }

        protected abstract Guid IdGosContractGoods { get; }

        /// <summary>
        /// The init flag surrounds CreateEntries so conditions stay off while entries are built; on
        /// any exception entries is reset to null before rethrowing, and the finally block clears
        /// the flag in both cases.
        /// </summary>
        public virtual void Init(IPricingEnvironment env)
        {
            environment = env;

            init = true;
            try
            {
                CreateEntries();
            }
            catch
            {
                entries = null;
                throw;
            }
            finally
            {
                init = false;
            }
        }

        /// <summary>
        /// Needs a prior Init because Object2Entries writes into entries. Unless assignOnly is set,
        /// VAT rates the supplier or model does not use are zeroed: with a single VAT of 20 and a
        /// supplier that does not use VAT, SUPPLIER_VAT becomes 0 while RETAIL_VAT stays 20 if the
        /// model uses retail VAT.
        /// </summary>
        public void InitPricingItem(IPricingItem item, bool assignOnly)
        {
            pricingItem = item;
            if (!assignOnly)
            {
                if (_useDifferentVat)
                {
                    pricingItem.SUPPLIER_VAT = SupplierUseVat(IdSupplier) ? PricingItem.SUPPLIER_VAT : 0;
                    pricingItem.RETAIL_VAT = Model.USE_RETAIL_NDS ? PricingItem.RETAIL_VAT : 0;
                }
                else
                {
                    pricingItem.SUPPLIER_VAT = SupplierUseVat(IdSupplier) ? PricingItem.VAT : 0;
                    pricingItem.RETAIL_VAT = Model.USE_RETAIL_NDS ? PricingItem.VAT : 0;
                }
            }
            Object2Entries(pricingItem);
        }

        /// <summary>
        /// Replaces the entries object entirely, so entries and calculation sequence from an
        /// earlier Init are dropped.
        /// </summary>
        protected virtual void CreateEntries()
        {
            entries = new PricingEntries();
            LoadPricingEntries();
        }

        #region Map
        /// <summary>
        /// Маппинг для расчетов и условий
        /// </summary>
        protected Dictionary<string, string> map = new Dictionary<string, string>();

        #endregion

        /// <summary>
        /// Метод получает последовательность вычислений для модели ценообразования
        /// </summary>
        private object GetCalculationSequence(PRICING_PRICE_CALC_SCHEMA ppcs)
        {
            // Empty or missing assembly bytes are compiled on demand; CompileCalcSchema also
            // stores them through UpdateCalculationSequence, and they are kept on the schema
            // object for the load below.
            if (ppcs.CALC_ASSEMBLY == null || ppcs.CALC_ASSEMBLY.Length == 0)
            {
                ppcs.CALC_ASSEMBLY = CompileCalcSchema(ppcs.ID_PRICING_PRICE_CALC_SCHEMA);
            }

            // Any failure while loading or instantiating the stored assembly triggers exactly one
            // recompile and a second load; an exception from that second attempt propagates to the
            // caller.
            try
            {
                return _calculationSequenceLoader.Load(ppcs.CALC_ASSEMBLY, entries);
            }
            catch (Exception)
            {
                ppcs.CALC_ASSEMBLY = CompileCalcSchema(ppcs.ID_PRICING_PRICE_CALC_SCHEMA);

                return _calculationSequenceLoader.Load(ppcs.CALC_ASSEMBLY, entries);
            }
        }

        /// <summary>
        /// метод загружает набор вычислений, которые будут производиться в ходе расчетов
        /// </summary>
        protected virtual void LoadPricingEntries()
        {
            // Rebuilds the entries from scratch: every formula becomes a PricingEntry keyed by its
            // NAME, so a duplicate name makes Dictionary.Add throw. Prepare runs only after all
            // entries exist, and the calculation sequence is created last because its constructor
            // receives the entries object.
            var list = GetPricingFormulas();// returns the pricing formulas for that PriceCalculator settings, which are stored in the database
            entries.entries.Clear();
            foreach (PRICING_PRICE_CALC_ENTRY_FORMULA entry in list)
            {
                var pricingEntry = new PricingEntry(entry.NAME, entry.FORMULA, entry.BACKREF, entry.BACKREFFORMULA, 0, entry.DESCRIPTION);

                entries.entries.Add(pricingEntry.Name, pricingEntry);
            }

            entries.Prepare();
            var priceCalcSchema = GetPricingCalcSchema();           // returns all the needed pricing settings for this object

            entries.CalculationAssembly = GetCalculationSequence(priceCalcSchema);
        }

        /// <summary>
        /// Загружает данные в набор вычислений
        /// </summary>
        /// <param name="item">данные для загрузки</param>
        public void Object2Entries(IPricingItem item)
        {
            // сначала удаляем все изменения
            entries.Reset();

            // The entry names below are fixed; they must exist among the entries built from the
            // formulas, since each Find result is dereferenced directly.
            entries.Find("КВ").Value = item.QUANTITY;
            entries.Find("ЦИ").Value = item.PRODUCER_PRICE;
            entries.Find("ПРНацОпт").Value = item.SUPPLIER_ADPRICE;
            entries.Find("ЦПбезНДС").Value = item.SUPPLIER_PRICE;
            entries.Find("ЦПсНДС").Value = item.SUPPLIER_PRICE_VAT;
            entries.Find("НДСОптЕд").Value = item.SUPPLIER_VAT_PER_UNIT;
            entries.Find("НДСОпт").Value = item.SUPPLIER_VAT_SUM;
            entries.Find("СПбезНДС").Value = item.SUPPLIER_SUM;
            entries.Find("СПсНДС").Value = item.SUPPLIER_SUM_VAT;
            entries.Find("НацЕдРозн").Value = item.RETAIL_ADPRICE_PER_UNIT;
            entries.Find("ПРНац").Value = item.RETAIL_ADPRICE;
            entries.Find("ЦР").Value = item.RETAIL_PRICE;
            entries.Find("ЦРсНДС").Value = item.RETAIL_PRICE_VAT;
            entries.Find("НДСРозн").Value = item.RETAIL_VAT_SUM;
            entries.Find("СР").Value = item.RETAIL_SUM;
            entries.Find("СРсНДС").Value = item.RETAIL_SUM_VAT;
            // These two rates come from the single VAT field whatever the VAT mode is;
            // InternalCalcEntry overwrites both entries through SetVats before it calculates.
            entries.Find("СтНДСОпт").Value = SupplierUseVat(IdSupplier) ? item.VAT : 0;
            entries.Find("СтНДСРозн").Value = Model.USE_RETAIL_NDS ? item.VAT : 0;
            // Converts the register price to the sold fraction: a register price of 100 with
            // NUMERATOR 1 and DENOMINATOR 10 gives 10; a DENOMINATOR of 0 makes decimal division
            // throw DivideByZeroException.
            entries.Find("ЦРеестр").Value = (item.REGISTER_PRICE * item.NUMERATOR) / item.DENOMINATOR;
            entries.Find("ФактПрНац").Value = item.FACT_ADPRICE;
            entries.Find("З").Value = item.DENOMINATOR;
        }

        /// <summary>
        /// Возвращает обратно данные из набора вычислений
        /// </summary>
        /// <param name="item">данные, обновляемые данными из набора</param>
        public void Entries2Object(IPricingItem item)
        {
            // Writes back every entry Object2Entries fills except the register price and the
            // denominator, which stay as they are on the item.
            item.QUANTITY = entries.Find("КВ").Value;
            item.PRODUCER_PRICE = entries.Find("ЦИ").Value;
            item.SUPPLIER_ADPRICE = entries.Find("ПРНацОпт").Value;
            item.SUPPLIER_PRICE = entries.Find("ЦПбезНДС").Value;
            item.SUPPLIER_PRICE_VAT = entries.Find("ЦПсНДС").Value;
            item.SUPPLIER_VAT_PER_UNIT = entries.Find("НДСОптЕд").Value;
            item.SUPPLIER_VAT_SUM = entries.Find("НДСОпт").Value;
            item.SUPPLIER_SUM = entries.Find("СПбезНДС").Value;
            item.SUPPLIER_SUM_VAT = entries.Find("СПсНДС").Value;
            item.RETAIL_ADPRICE_PER_UNIT = entries.Find("НацЕдРозн").Value;
            item.RETAIL_ADPRICE = entries.Find("ПРНац").Value;
            item.RETAIL_PRICE = entries.Find("ЦР").Value;
            item.RETAIL_PRICE_VAT = entries.Find("ЦРсНДС").Value;
            item.RETAIL_VAT_SUM = entries.Find("НДСРозн").Value;
            item.RETAIL_SUM = entries.Find("СР").Value;
            item.RETAIL_SUM_VAT = entries.Find("СРсНДС").Value;
            item.SUPPLIER_VAT = entries.Find("СтНДСОпт").Value;
            item.RETAIL_VAT = entries.Find("СтНДСРозн").Value;
            item.FACT_ADPRICE = entries.Find("ФактПрНац").Value;
        }

        /// <summary>
        /// Производит перерасчет всего комплекса данных
        /// </summary>
        public void CalcAllEntries()
        {
            // Пересчитываем все значения
            CalcEntry(entries.Find("КВ"), entries.Find("КВ").Value, false, false);
        }

        /// <summary>
        /// Of all markup scales whose conditions hold, keeps the one with the highest PRIORITY; on
        /// equal priority the first one in the list wins. Returns null when none match, which is
        /// always the case during Init because CheckCondition returns false then.
        /// </summary>
        protected PRICING_ADPRICE_SCALE GetAdpriceScale()
        {
            var scaleList = GetAdpriceScaleList();
            PRICING_ADPRICE_SCALE scale = null;
            foreach (var s in scaleList)
            {
                bool condition = CheckCondition(s, "PRICING_ADPRICE_SCALE");
                if (condition)
                {
                    if (scale == null)
                        scale = s;
                    else if (scale.PRIORITY < s.PRIORITY)
                        scale = s;
                }
            }

            return scale;
        }

        /// <summary>
        /// An explicit extreme schema type on the model takes precedence; otherwise the limit is
        /// derived from the scale's MAX_PERCENT and INCLUDE_SUPPLIER_ADPRICE, and with no scale
        /// there is no schema, so the model defaults apply later.
        /// </summary>
        private PRICING_EXTREME_ADPRICE_SCHEMA GetExtremeAdpriceSchema(PRICING_ADPRICE_SCALE adpriceScale)
        {
            PRICING_EXTREME_ADPRICE_SCHEMA result;
            if (Model.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE > 0)
            {
                result = GetExtremeAdpriceSchema();
            }
            else if (adpriceScale != null)
            {
                result = new PRICING_EXTREME_ADPRICE_SCHEMA()
                {
                    EXTREME_PERCENT = adpriceScale.MAX_PERCENT,
                    INCLUDE_SUPPLIER_ADPRICE = adpriceScale.INCLUDE_SUPPLIER_ADPRICE
                };
            }
            else
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Same precedence as the extreme schema: the model's own min schema type first, then the
        /// scale's MIN_PERCENT, otherwise null, which GetMinAdpricePercent turns into 0.
        /// </summary>
        private PRICING_MIN_ADPRICE_SCHEMA GetMinAdpriceSchema(PRICING_ADPRICE_SCALE adpriceScale)
        {
            PRICING_MIN_ADPRICE_SCHEMA result;
            if (Model.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE > 0)
            {
                result = GetMinAdpriceSchema();
            }
            else if (adpriceScale != null)
            {
                result = new PRICING_MIN_ADPRICE_SCHEMA()
                {
                    PERCENT = adpriceScale.MIN_PERCENT
                };
            }
            else
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Sets the item's change reason only when the price really moved: equal prices clear it to
        /// null, and a missing reason is replaced by a generic text naming the direction, for
        /// example old 100 and new 95 gives the text for a decrease.
        /// </summary>
        private void UpdateRetailPriceChangeReason(decimal oldPrice, decimal newPrice, string reason)
        {
            if (oldPrice == newPrice)
            {
                PricingItem.RetailPriceChangeReason = null;
                return;
            }

            if (string.IsNullOrEmpty(reason))
                reason = string.Format("Цена изменена в {0} сторону, причина не определена", oldPrice > newPrice ? "меньшую" : "большую");
            PricingItem.RetailPriceChangeReason = reason;
        }

        /// <summary>
        /// Always uses the assortment plan; CalcEntry with four arguments reaches the same path.
        /// </summary>
        protected virtual void InternalCalcEntry(PricingEntry entry, decimal value, bool hasAdpriceValue, bool hasRetailPrice)
        {
            InternalCalcEntry(entry, value, hasAdpriceValue, hasRetailPrice, true);
        }

        protected virtual void InternalCalcEntry(PricingEntry entry, decimal value, bool hasAdpriceValue, bool hasRetailPrice, bool useAssortPlan)
        {
            // Sets entry to value and recalculates the whole item in two passes, each applying the
            // markup rules in order: scale markup, extreme cap, AP markup, rounding, AP price or
            // last-price corridor, AP min, revaluation min, general min, extreme, maximum price
            // and state contract price. Later rules overwrite earlier ones, so reordering the
            // blocks changes which limit wins.
            Logger.Trace("Расчет цены для {0}", PricingItem);
            PRICING_ADPRICE_SCALE adpriceScale = GetAdpriceScale();
            // A linked calculator without a matching scale stops here with
            // NotApplicablePricingModelException instead of pricing with model defaults.
            if (IsLinkedModel && adpriceScale == null)
            {
                throw new NotApplicablePricingModelException("See Redmine's issue #23292");// Предполагается, что линкованная модель всегда возвращает шкалы наценок
            }
            Logger.Trace("Шкала наценки {0}", adpriceScale);
            //сохраняем значение цены розничной с НДС до перерасчета, чтобы знать была она изменена или нет
            decimal orgRetailPrice = entries.Find("ЦРсНДС").Value;

            // Collects the reason for the latest rule that changed the price; each rule block
            // overwrites it.
            string retailPriceChangeReason = null;

            // The changed input is written before anything else, so the first pass already
            // calculates from the new value.
            entry.Value = value;

            // Проверяем диапазон цен и добавляем к условию
            InRange = ERangeType.None;
            // The AP position is only looked up when both contractor and goods ids are known;
            // passing useAssortPlan false turns the plan off even when a position exists.
            IAssortmentPlanPosition ap = GetApPosition();
            bool useAp = ap != null;
            useAp = useAssortPlan ? useAp : false;

            // Last-supply pricing applies only without an AP and when the model enables it; it is
            // switched off again when no last lot can be found, so lastLotInfo is non-null
            // whenever useLastSupply stays true.
            bool useLastSupply = !useAp && Model.USE_LAST_PRICE;
            LAST_LOT_INFO lastLotInfo = null;
            if (useLastSupply && !GetLastSupply(out lastLotInfo))
            {
                useLastSupply = false;
            }


            decimal summaryPrice;
            bool substitutePrice;
            // Queried once before the passes; summaryPrice is the contract price and
            // substitutePrice decides below whether that price always applies or only when it is
            // lower.
            var isGosContractPrice = GetGosContractGoodsPrice(IdGosContractGoods, out summaryPrice, out substitutePrice);

            // Rewrites the two VAT rate entries from the item, zeroing the rates the supplier or
            // model does not use, before any pass runs.
            if (_useDifferentVat)
            {
                SetVats(pricingItem.RETAIL_VAT, pricingItem.SUPPLIER_VAT);
                Logger.Trace("Установлены НДС пост. {0}%, НДС розн. {1}%", PricingItem.SUPPLIER_VAT, PricingItem.RETAIL_VAT);
            }
            else
            {
                SetVats(pricingItem.VAT);
                Logger.Trace("Установлен единый НДС {0}%", PricingItem.VAT);
            }
            // Recomputed here because the item's register price or fractions may differ from the
            // last Object2Entries; same scaling as there, e.g. 100 × 1 / 10 = 10.
            entries.Find("ЦРеестр").Value = pricingItem.REGISTER_PRICE * pricingItem.NUMERATOR / pricingItem.DENOMINATOR;
            Logger.Trace("ЦРеестр={0}", entries.Find("ЦРеестр").Value);

            // Two passes: "calc" conditions compare current entry values, so after the first pass
            // changes those values a different markup scale may match, and the second pass
            // recomputes with it.
            for (int i = 1; i <= 2; i++)
            {
                Logger.Trace("Итерация {0}", i);
                // Reset so a source set during the first pass does not carry over into the second.
                PricingCalculationTrace.AssignPriceSalSource(PricingCalculationPriceSalSource.Default);
                // Copies the current entries into the item before UpdatePricingEntries, so the
                // item reflects the state any reloaded formulas start from.
                Entries2Object(pricingItem);
                UpdatePricingEntries();

                // The first pass reuses the scale found before the loop; only the second pass
                // reselects it from the updated values.
                if (i != 1)
                {
                    adpriceScale = GetAdpriceScale();
                    Logger.Trace("Шкала наценки {0}", adpriceScale);
                }

                var extremeAdpriceSchema = GetExtremeAdpriceSchema(adpriceScale);
                var minAdpriceSchema = GetMinAdpriceSchema(adpriceScale);

                // A zero extreme percent means no cap in the checks below unless the model allows
                // zero markups.
                var extremeAdpricePercent = GetExtremeAdpricePercent(extremeAdpriceSchema);
                var minAdpricePercent = GetMinAdpricePercent(minAdpriceSchema);

                // #25734 
                if (!hasAdpriceValue)
                {
                    // Without a user-entered markup, the scale's percent, or the model default
                    // when no scale matched, becomes the retail markup.
                    entries.Find("ПРНац").Value = GetAdpricePercent(adpriceScale);
                    Logger.Trace("ПРНац={0}", entries.Find("ПРНац").Value);
                    retailPriceChangeReason = "Процент наценки не был введен, использован из МЦО";
                }

                // Предельная наценка
                if (entries.Find("ПРНац").Value > extremeAdpricePercent && extremeAdpricePercent != 0)
                {
                    // Caps the retail markup at the extreme percent; for example 35 with a limit
                    // of 25 becomes 25. A limit of 0 is ignored here.
                    entries.Find("ПРНац").Value = extremeAdpricePercent;
                    Logger.Trace("ПРНац={0}", entries.Find("ПРНац").Value);
                    retailPriceChangeReason = "Процент наценки превышает предельный";
                }
                // The cap is always stored, even when it is 0, so the formulas can use the current
                // maximum.
                entries.Find("ПРНацМакс").Value = extremeAdpricePercent;
                Logger.Trace("ПРНацМакс={0}", entries.Find("ПРНацМакс").Value);

                // AP markup is used only when the plan gives no price, its markup is positive and
                // at least its own minimum, and its maximum is 0 or not below that markup; a
                // user-entered markup is never replaced.
                if (useAp && ap.PRICE_SAL == 0)
                {
                    if (ap.ADPRICE_SAL > 0 && ap.MIN_ADPRICE <= ap.ADPRICE_SAL) // если не указана цена розничная на позиции АП
                    {
                        if (ap.MAX_ADPRICE == 0 || ap.MAX_ADPRICE >= ap.ADPRICE_SAL) 
                        {
                            if (!hasAdpriceValue)//при изменении оптовой цены и получения новой цены так же применяем наценку с АП.
                            {
                                entries.Find("ПРНац").Value = ap.ADPRICE_SAL;
                                Logger.Trace("ПРНац={0}", entries.Find("ПРНац").Value);
                                entries.Find("ПРНацМакс").Value = ap.MAX_ADPRICE;
                                Logger.Trace("ПРНацМакс={0}", entries.Find("ПРНацМакс").Value);
                                retailPriceChangeReason = "Процент наценки изменен в соответствии с ассорт. планом";
                            }
                        }
                    }
                }

                // Runs validateProc for the changed entry with its current value; the resulting
                // ЦРсНДС is then the starting retail price for all later rules.
                entries.validateProc(entry.Value, entry);
                var priceSalEntry = entries.Find("ЦРсНДС");
                Logger.Trace("Устанавливаем в качестве цены значение ЦРсНДС={0}", priceSalEntry.Value);
                // Kept so the min and extreme checks can restore this unrounded price before
                // rounding in a forced direction.
                decimal checkPriceSalEntryValue = priceSalEntry.Value; // for restore value before some checks
                decimal newRetailPrice = priceSalEntry.Value;

                // A retail price entered by the user is kept as is; otherwise it goes through the
                // configured rounding scale.
                if (!hasRetailPrice)
                {
                    newRetailPrice = RoundRetailPrice();
                }

                UpdateRetailPriceChangeReason(orgRetailPrice, newRetailPrice, retailPriceChangeReason);

                // RULES HIERARCHY [important] [assortment plan] [stability when sales] [new rules]
                if (useAp && ap.PRICE_SAL > 0 && ap.ADPRICE_SAL == 0 && !hasRetailPrice && !hasAdpriceValue)
                {
                    // Used only when the plan fixes a price but no markup and the user entered
                    // neither price nor markup; the price is scaled to the fraction, e.g. 250 with
                    // NUMERATOR 1 and DENOMINATOR 5 gives 50.
                    var price = ap.PRICE_SAL * PricingItem.NUMERATOR / PricingItem.DENOMINATOR;

                    Logger.Trace("Устанавливаем в качестве цены значение цены рекомендованой={0}", price);

                    // округление-математическое до сотых
                    if (PricingItem.DENOMINATOR > 1)
                    {
                        // Rounds to hundredths only for fractions, since a whole unit's price
                        // needs no scaling.
                        price = RoundingMethods.RoundMath(price, 0.01M);
                        Logger.Trace("Округляем (мат. округление) до сотых цену={0}", price);
                    }
                    newRetailPrice = price;
                    retailPriceChangeReason = "Использована рекомендованная цена ассорт. плана";
                    PricingCalculationTrace.AssignPriceSalSource(PricingCalculationPriceSalSource.AssortmentPlan);
                }
                else if (!useAp)
                {
                    #region Стабильность продажных цен элемента ассортиментной матрицы
                    // Reached only without an AP; the last retail price replaces the calculated
                    // one only when neither price nor markup was entered by the user.
                    if (useLastSupply && !hasRetailPrice && !hasAdpriceValue)
                    {
                        decimal lastRetailPrice = GetLastRetailPrice(lastLotInfo, IdStore, IdGoods);

                        // Scaled to the same fraction as the current item so the comparison below
                        // is per sold part.
                        lastRetailPrice = lastRetailPrice * PricingItem.NUMERATOR / PricingItem.DENOMINATOR;
                        Logger.Trace("Вычисляем значение последней розничной цены={0}", lastRetailPrice);

                        // округление-математическое до сотых
                        if (PricingItem.DENOMINATOR > 1)
                        {
                            lastRetailPrice = RoundingMethods.RoundMath(lastRetailPrice, 0.01M);
                            Logger.Trace("Округляем (мат. округление) до сотых цену={0}", lastRetailPrice);
                        }

                        // The corridor is measured around the last price: with last price 100,
                        // LAST_PRICE_RANGE_FROM 5 and LAST_PRICE_RANGE_TO 10, a new price from 95
                        // to 110 is replaced by 100, and anything outside only marks InRange as
                        // out of range.
                        if (Model.USE_LAST_PRICE_RANGE)
                        {
                            // проверяем коридор по розничной цене, применяем правило работы
                            if (lastRetailPrice - (lastRetailPrice / 100 * Model.LAST_PRICE_RANGE_FROM) <= newRetailPrice &&
                                lastRetailPrice + (lastRetailPrice / 100 * Model.LAST_PRICE_RANGE_TO) >= newRetailPrice)
                            {
                                InRange = ERangeType.InRangeOfSalPrice;
                                newRetailPrice = lastRetailPrice;
                                retailPriceChangeReason = "Применен коридор по розничной цене";
                                Logger.Trace("Устанавливаем в качестве цены значение последней розничной цены={0} (Коридор по розничной цене)", lastRetailPrice);
                                PricingCalculationTrace.AssignPriceSalSource(lastLotInfo.Group.ToPricingCalculationPriceSalSource());
                            }
                            else
                            {
                                InRange = ERangeType.OutOfRangeOfSalPrice;
                            }
                        }
                        else if (Model.USE_LAST_PRICE_SUP_RANGE)
                        {
                            // A null percent skips both branches and leaves InRange at None;
                            // otherwise the supplier price change decides whether the last retail
                            // price is kept through the overridable handlers.
                            var pricePercentSup = GetPercentPriceSup(IdStore, IdGoods, pricingItem.SUPPLIER_PRICE_VAT);
                            // проверяем коридор по оптовой цене, применяем правила работы
                            if (pricePercentSup != null &&
                                pricePercentSup >= -Model.LAST_PRICE_SUP_RANGE_FROM &&
                                pricePercentSup <= Model.LAST_PRICE_SUP_RANGE_TO)
                            {
                                CalcByLastPriceSupInRange(ref retailPriceChangeReason, lastLotInfo, ref newRetailPrice, lastRetailPrice);
                                Logger.Trace("Устанавливаем в качестве цены значение последней розничной цены={0} (Коридор по оптовой цене)", lastRetailPrice);
                                PricingCalculationTrace.AssignPriceSalSource(lastLotInfo.Group.ToPricingCalculationPriceSalSource());
                            }
                            else if (pricePercentSup != null)
                            {
                                CalcByLastPriceSupOutRange(ref retailPriceChangeReason, ref newRetailPrice);
                            }
                        }
                        else
                        {
                            // просто устанавливаем розничную цену на место розничной цены модели
                            InRange = ERangeType.None;
                            // Without any corridor setting the last retail price always wins.
                            newRetailPrice = lastRetailPrice;
                            retailPriceChangeReason = "Использовано значение последней розничной цены";
                            Logger.Trace("Устанавливаем в качестве цены значение последней розничной цены={0}", lastRetailPrice);
                            PricingCalculationTrace.AssignPriceSalSource(lastLotInfo.Group.ToPricingCalculationPriceSalSource());
                        }
                    }
                    #endregion
                };

                // Pushes the chosen retail price into ЦРсНДС so the markup entries are
                // recalculated from it before the limit checks.
                entries.validateProc(newRetailPrice, priceSalEntry);

                if (useAp)
                {
                    // Проверка на округление 
                    if (!hasRetailPrice && !hasAdpriceValue)
                    {
                        // With an AP the price is rounded up again after the plan values were
                        // applied, and the reason is refreshed against the original price.
                        Logger.Trace("Используются параметры АП, округляем текущую розничную цену ЦРсНДС={0}", entries.Find("ЦРсНДС").Value);
                        newRetailPrice = RoundRetailPrice(ERoundMethod.Up, false);
                        UpdateRetailPriceChangeReason(orgRetailPrice, newRetailPrice, retailPriceChangeReason);
                        entries.validateProc(newRetailPrice, priceSalEntry);
                    }

                    // Проверяем значения, оставлять ли их.
                    extremeAdpricePercent = GetApExtremeAdpricePercent(ap, extremeAdpricePercent);
                    // Merges the AP minimum with the schema minimum; the line above merges the AP
                    // maximum with the extreme limit in the same way, before the AP min check uses
                    // them.
                    minAdpricePercent = GetAPMinAdpricePercent(ap, minAdpricePercent);

                    #region Минимальная наценка
                    // A zero minimum is only enforced when the model allows zero markups.
                    if (entries.Find("ПРНац").Value < minAdpricePercent)
                    {
                        if (minAdpricePercent != 0 || Model.ALLOW_USE_ZERO_ADPRICE)
                        {
                            retailPriceChangeReason = "Процент наценки ниже минимального";
                            // Setting the markup recomputes the price, which is then rounded; if
                            // rounding pushed the markup back below the minimum, the pre-rounding
                            // price is restored and rounded up instead.
                            entries.validateProc(minAdpricePercent, entries.Find("ПРНац"));

                            checkPriceSalEntryValue = priceSalEntry.Value;
                            newRetailPrice = RoundRetailPrice();
                            entries.validateProc(newRetailPrice, priceSalEntry);
                            Logger.Trace("ПРНац={0}", entries.Find("ПРНац").Value);

                            if (entries.Find("ПРНац").Value < minAdpricePercent)
                            {
                                entries.validateProc(checkPriceSalEntryValue, priceSalEntry);
                                newRetailPrice = RoundRetailPrice(ERoundMethod.Up, true, retailPriceChangeReason);
                                entries.validateProc(newRetailPrice, priceSalEntry);
                                Logger.Trace("ПРНац={0}", entries.Find("ПРНац").Value);
                            }
                            UpdateRetailPriceChangeReason(orgRetailPrice, newRetailPrice, retailPriceChangeReason);
                            PricingCalculationTrace.AssignPriceSalSource(PricingCalculationPriceSalSource.Default);
                        }
                    }
                    #endregion
                }

                #region Минимальная наценка при переоценке
                // #24247
                if (environment.PricingSource == PricingSourceType.Revaluation && Model.DENY_REVALUATE_BELOW_MINADPRICE &&
                    entries.Find("ПРНац").Value < Model.REVALUATION_MINADPRICE)
                {
                    // Only during revaluation: the markup is raised to the model's revaluation
                    // minimum with the same two-step rounding as the AP minimum, first the scale's
                    // method and then forced upward.
                    retailPriceChangeReason = "Процент наценки ниже минимального (переоценка)";
                    entries.validateProc(Model.REVALUATION_MINADPRICE, entries.Find("ПРНац"));

                    checkPriceSalEntryValue = priceSalEntry.Value;
                    newRetailPrice = RoundRetailPrice();
                    entries.validateProc(newRetailPrice, priceSalEntry);
                    Logger.Trace("ПРНац={0}", entries.Find("ПРНац").Value);

                    if (entries.Find("ПРНац").Value < Model.REVALUATION_MINADPRICE)
                    {
                        entries.validateProc(checkPriceSalEntryValue, priceSalEntry);
                        newRetailPrice = RoundRetailPrice(ERoundMethod.Up, true, retailPriceChangeReason);
                        entries.validateProc(newRetailPrice, priceSalEntry);
                        Logger.Trace("ПРНац={0}", entries.Find("ПРНац").Value);
                    }
                    UpdateRetailPriceChangeReason(orgRetailPrice, newRetailPrice, retailPriceChangeReason);
                    PricingCalculationTrace.AssignPriceSalSource(PricingCalculationPriceSalSource.Default);
                }
                #endregion

                #region Проверка процента минимальной наценки
                // General minimum check; with an AP the markup is set to the minimum and the price
                // rounded up. Without an AP the saved price is first restored and rounded up, and
                // only if the markup is still below does it get set to the minimum and rounded up
                // again.
                if (AdpricePercentBelowMinPercent(entries, minAdpricePercent, minAdpriceSchema))
                {
                    if (useAp)
                    {
                        retailPriceChangeReason = "Процент наценки ниже минимального (ассорт. план)";
                        entries.Find("ПРНац").Value = GetFinalMinAdpricePercent(entries, minAdpricePercent, minAdpriceSchema);
                        Logger.Trace("ПРНац={0}", entries.Find("ПРНац").Value);
                        entries.validateProc(entries.Find("ПРНац").Value, entries.Find("ПРНац"));
                        newRetailPrice = RoundRetailPrice(ERoundMethod.Up, true, retailPriceChangeReason);
                        UpdateRetailPriceChangeReason(orgRetailPrice, newRetailPrice, retailPriceChangeReason);
                        entries.validateProc(newRetailPrice, priceSalEntry);
                        Logger.Trace("ПРНац={0}", entries.Find("ПРНац").Value);
                        priceSalEntry.Value = newRetailPrice;
                        PricingCalculationTrace.AssignPriceSalSource(PricingCalculationPriceSalSource.Default);
                    }
                    else
                    {
                        retailPriceChangeReason = "Процент наценки ниже минимального";
                        entries.validateProc(checkPriceSalEntryValue, priceSalEntry);
                        newRetailPrice = RoundRetailPrice(ERoundMethod.Up, true, retailPriceChangeReason);
                        UpdateRetailPriceChangeReason(orgRetailPrice, newRetailPrice, retailPriceChangeReason);
                        entries.validateProc(newRetailPrice, priceSalEntry);
                        priceSalEntry.Value = newRetailPrice;
                        PricingCalculationTrace.AssignPriceSalSource(PricingCalculationPriceSalSource.Default);

                        if (AdpricePercentBelowMinPercent(entries, minAdpricePercent, minAdpriceSchema))
                        {
                            entries.Find("ПРНац").Value = GetFinalMinAdpricePercent(entries, minAdpricePercent, minAdpriceSchema);
                            entries.validateProc(entries.Find("ПРНац").Value, entries.Find("ПРНац"));
                            newRetailPrice = RoundRetailPrice(ERoundMethod.Up, true, retailPriceChangeReason);
                            UpdateRetailPriceChangeReason(orgRetailPrice, newRetailPrice, retailPriceChangeReason);
                            entries.validateProc(newRetailPrice, priceSalEntry);
                            priceSalEntry.Value = newRetailPrice;
                            PricingCalculationTrace.AssignPriceSalSource(PricingCalculationPriceSalSource.Default);
                        }
                    }
                }
                #endregion

                #region Проверка процента предельной наценки
                // Mirror of the minimum check with a forced downward rounding, so the markup
                // cannot end up above the limit after rounding; with supplier markup included, the
                // retail share is the limit minus the supplier markup.
                if (AdpricePercentOverridesExtremePercent(entries, extremeAdpricePercent, extremeAdpriceSchema))
                {
                    if (useAp)
                    {
                        retailPriceChangeReason = "Процент наценки выше предельного (ассорт. план)";
                        entries.Find("ПРНац").Value = GetFinalExtremeAdpricePercent(entries, extremeAdpricePercent, extremeAdpriceSchema);
                        Logger.Trace("ПРНац={0}", entries.Find("ПРНац").Value);
                        entries.validateProc(entries.Find("ПРНац").Value, entries.Find("ПРНац"));
                        newRetailPrice = RoundRetailPrice(ERoundMethod.Down, true, retailPriceChangeReason);
                        UpdateRetailPriceChangeReason(orgRetailPrice, newRetailPrice, retailPriceChangeReason);
                        entries.validateProc(newRetailPrice, priceSalEntry);
                        Logger.Trace("ПРНац={0}", entries.Find("ПРНац").Value);
                        priceSalEntry.Value = newRetailPrice;
                        PricingCalculationTrace.AssignPriceSalSource(PricingCalculationPriceSalSource.Default);
                    }
                    else
                    {
                        retailPriceChangeReason = "Процент наценки выше предельного";
                        entries.validateProc(checkPriceSalEntryValue, priceSalEntry);
                        newRetailPrice = RoundRetailPrice(ERoundMethod.Down, true, retailPriceChangeReason);
                        UpdateRetailPriceChangeReason(orgRetailPrice, newRetailPrice, retailPriceChangeReason);
                        entries.validateProc(newRetailPrice, priceSalEntry);
                        priceSalEntry.Value = newRetailPrice;
                        PricingCalculationTrace.AssignPriceSalSource(PricingCalculationPriceSalSource.Default);

                        if (AdpricePercentOverridesExtremePercent(entries, extremeAdpricePercent, extremeAdpriceSchema))
                        {
                            entries.Find("ПРНац").Value = GetFinalExtremeAdpricePercent(entries, extremeAdpricePercent, extremeAdpriceSchema);
                            entries.validateProc(entries.Find("ПРНац").Value, entries.Find("ПРНац"));
                            newRetailPrice = RoundRetailPrice(ERoundMethod.Down, true, retailPriceChangeReason);
                            UpdateRetailPriceChangeReason(orgRetailPrice, newRetailPrice, retailPriceChangeReason);
                            entries.validateProc(newRetailPrice, priceSalEntry);
                            priceSalEntry.Value = newRetailPrice;
                            PricingCalculationTrace.AssignPriceSalSource(PricingCalculationPriceSalSource.Default);
                        }
                    }
                }
                #endregion

                //#26151. Цена продажная из АП при использовании, всегда должна быть ниже.
                newRetailPrice = SetRetailPriceByAssortmentPlanPriceSale(ap, useAp, priceSalEntry, newRetailPrice);

                // A maximum price of 0 means none is set; above the cap the price is set to the
                // cap and rounded by the scale, and if that exceeds the cap again it is set to the
                // cap and rounded down.
                decimal maxPriceVatSalEntryValue = GetMaxPriceSal(entries);
                if (maxPriceVatSalEntryValue > 0) // если максимально допустимая цена указана
                {
                    if (maxPriceVatSalEntryValue < priceSalEntry.Value) // если текущая розничная цена больше максимально допустимой
                    {
                        retailPriceChangeReason = "Цена превысила максимально возможную";
                        entries.validateProc(maxPriceVatSalEntryValue, priceSalEntry);
                        newRetailPrice = RoundRetailPrice();
                        entries.validateProc(newRetailPrice, priceSalEntry);
                        PricingCalculationTrace.AssignPriceSalSource(PricingCalculationPriceSalSource.Default);
                        if (maxPriceVatSalEntryValue < priceSalEntry.Value)
                        {
                            entries.validateProc(maxPriceVatSalEntryValue, priceSalEntry);
                            newRetailPrice = RoundRetailPrice(ERoundMethod.Down, true, retailPriceChangeReason);
                            entries.validateProc(newRetailPrice, priceSalEntry);
                            PricingCalculationTrace.AssignPriceSalSource(PricingCalculationPriceSalSource.Default);
                        }
                        UpdateRetailPriceChangeReason(orgRetailPrice, newRetailPrice, retailPriceChangeReason);
                    }
                }

                #region Использовать цену гос контракта
                // A non-referent contract price always replaces the retail price; a referent one
                // only does when it is lower than the current price and the
                // REPLACE_RETAIL_PRICE_WITH_GK_PRICE system option is on.
                if (isGosContractPrice)
                {
                    if ((substitutePrice && summaryPrice < priceSalEntry.Value && SysOption.GetValue("REPLACE_RETAIL_PRICE_WITH_GK_PRICE").GetBool()) ||
                        (!substitutePrice))
                    {
                        retailPriceChangeReason = "Применена цена гос. контракта";
                        entries.validateProc(summaryPrice, priceSalEntry);
                        UpdateRetailPriceChangeReason(orgRetailPrice, newRetailPrice, retailPriceChangeReason);
                        PricingCalculationTrace.AssignPriceSalSource(PricingCalculationPriceSalSource.GosContract);
                    }
                }
                #endregion

                // Records the final ЦРсНДС of this pass.
                PricingCalculationTrace.AssignPriceSal(entries.Find("ЦРсНДС").Value);

                // Writes all entries back, so each pass leaves the item consistent with the
                // entries.
                Entries2Object(pricingItem);
                var newRetailPriceSalFromCalculate = entries.Find("ЦРсНДС").Value;
                // The final reason compares the original price with the value actually left in the
                // entries, keeping whatever reason is already on the item when the two differ.
                UpdateRetailPriceChangeReason(orgRetailPrice, newRetailPriceSalFromCalculate, pricingItem.RetailPriceChangeReason);
            }
        }

        //#26151
        protected virtual decimal SetRetailPriceByAssortmentPlanPriceSale(IAssortmentPlanPosition ap, bool useAp, PricingEntry price, decimal retailPrice)
        {
            // Hook applied after the extreme check; the default returns the given price unchanged
            // and ignores the AP.
            return retailPrice;
        }

        #region Работа с шкалами коррекции цен
        public virtual decimal? GetPercentPriceSup(long idStore, long idGoods, decimal supplierPriceVat)
        {
            // A null result makes InternalCalcEntry skip the supplier-price corridor entirely.
            return PriceSalOnStabilityCorridor.GePercentPriceSup(IdGoods, supplierPriceVat);
        }

        /// <summary>
        /// Override point for the last retail price; the default reads it from the last lot and
        /// ignores the store and goods ids.
        /// </summary>
        public virtual decimal GetLastRetailPrice(LAST_LOT_INFO lastLotInfo, long idStore, long idGoods)
        {
            decimal priceSal = lastLotInfo.GetPriceSal();
            return priceSal;
        }

        /// <summary>
        /// The default only marks the result as outside the supplier-price corridor and leaves
        /// price and reason untouched.
        /// </summary>
        public virtual void CalcByLastPriceSupOutRange(ref string retailPriceChangeReason, ref decimal retailPrice)
        {
            InRange = ERangeType.OutOfRangeOfSupPrice;
        }

        /// <summary>
        /// Within the corridor the last retail price replaces the calculated one; InternalCalcEntry
        /// passes the already scaled last price.
        /// </summary>
        public virtual void CalcByLastPriceSupInRange(ref string retailPriceChangeReason, LAST_LOT_INFO lastLotInfo, ref decimal retailPrice, decimal lastRetailPrice)
        {
            InRange = ERangeType.InRangeOfSupPrice;
            retailPrice = lastRetailPrice;
            retailPriceChangeReason = "Применен коридор по оптовой цене";
        }

        /// <summary>
        /// Calculates this model first, then lets the linked models work on the same item; only a
        /// non-linked calculator cascades, so a linked model never triggers another round of linked
        /// models.
        /// </summary>
        public void CalcEntry(PricingEntry entry, decimal value, bool hasAdpriceValue, bool hasRetailPrice, bool useAssortPlan)
        {
            InternalCalcEntry(entry, value, hasAdpriceValue, hasRetailPrice, useAssortPlan);

            if (!IsLinkedModel && _linkedPricingModels != null && _linkedPricingModels.HasModels)
            {
                Logger.Trace("Расчет по связанным моделям. Правило {0}", Model.PriceSelectRule);
                _linkedPricingModels.CalculateEntry(Model.PriceSelectRule, pricingItem, entry, value, hasAdpriceValue, hasRetailPrice, useAssortPlan);
                Logger.Trace("Итог: {0}", pricingItem);
            }
        }

        public void CalcEntry(PricingEntry entry, decimal value, bool hasAdpriceValue, bool hasRetailPrice)
        {
            CalcEntry(entry, value, hasAdpriceValue, hasRetailPrice, true);
        }

        #endregion

        #region Вычисление процента наценки
        /// <summary>
        /// The final minimum equals the merged minimum; the entries and schema arguments do not
        /// change it.
        /// </summary>
        private decimal GetFinalMinAdpricePercent(PricingEntries entries, decimal minAdpricePercent, PRICING_MIN_ADPRICE_SCHEMA minAdpricePercentSchema)
        {
            return minAdpricePercent;
        }

        /// <summary>
        /// A markup counts as too low only against a nonzero minimum, or against 0 when the model
        /// allows zero markups: a markup of -2 with a minimum of 0 and zero markups disallowed
        /// returns false.
        /// </summary>
        private bool AdpricePercentBelowMinPercent(PricingEntries entries, decimal minAdpricePercent, PRICING_MIN_ADPRICE_SCHEMA minAdpricePercentSchema)
        {
            var value = entries.Find("ПРНац").Value;
            return value < minAdpricePercent &&
                   (
                       minAdpricePercent != 0 || Model.ALLOW_USE_ZERO_ADPRICE
                   );
        }

        /// <summary>
        /// Merges the AP minimum with the schema minimum. Examples: AP 15 and schema 10 gives 15;
        /// AP 0 and schema 10 gives 10; both 0 gives 0. During revaluation with
        /// ALLOW_REVALUATE_BELOW_APMINADPRICE the AP minimum is treated as 0.
        /// </summary>
        private decimal GetAPMinAdpricePercent(IAssortmentPlanPosition ap, decimal previousPercent)
        {
            decimal minAdpricePercent;

            if (environment.PricingSource == PricingSourceType.Revaluation && Model.ALLOW_REVALUATE_BELOW_APMINADPRICE)
            {
                minAdpricePercent = 0;
            }
            else
            {
                minAdpricePercent = ap.MIN_ADPRICE;
            }

            if (minAdpricePercent == 0 && previousPercent == 0)
                return 0;
            if (minAdpricePercent != 0 && previousPercent == 0)
                return minAdpricePercent;
            if (minAdpricePercent == 0 && !Model.ALLOW_USE_ZERO_ADPRICE && previousPercent != 0)
                return previousPercent;
            if (minAdpricePercent > previousPercent)
                return minAdpricePercent;
            return previousPercent;
        }

        /// <summary>
        /// Among matching minimum schemas the highest PERCENT wins, so the strictest minimum
        /// applies; null when none match.
        /// </summary>
        private PRICING_MIN_ADPRICE_SCHEMA GetMinAdpriceSchema()
        {
            var schemaList = GetMinAdpriceSchemaList();
            PRICING_MIN_ADPRICE_SCHEMA schema = null;
            foreach (var s in schemaList)
            {
                bool condition = CheckCondition(s, "PRICING_MIN_ADPRICE_SCHEMA");
                if (condition)
                {
                    if (schema == null)
                        schema = s;
                    else if (schema.PERCENT < s.PERCENT)
                        schema = s;
                }
            }

            return schema;
        }


        /// <summary>
        /// No schema means a minimum of 0, which the checks treat as no minimum unless zero markups
        /// are allowed.
        /// </summary>
        private decimal GetMinAdpricePercent(PRICING_MIN_ADPRICE_SCHEMA schema)
        {
            if (schema != null)
                return schema.PERCENT;
            return 0;
        }
        #endregion

        /// <summary>
        /// Item maximum price scaled to the fraction, e.g. 300 × 1 / 3 = 100; when it is 0 the
        /// ЦРсНДСМакс entry is used if it exists. A result of 0 means no cap.
        /// </summary>
        private decimal GetMaxPriceSal(PricingEntries entries)
        {
            decimal result = pricingItem.MAX_PRICE_SAL * pricingItem.NUMERATOR / pricingItem.DENOMINATOR;
            if (result == 0)
            {
                var entry = entries.Find("ЦРсНДСМакс");
                if (entry != null)
                    result = entry.Value;
            }
            return result;
        }

        #region Работа с НДС
        /// <summary>
        /// Each CalcEntry runs a full InternalCalcEntry plus linked models, so one VAT change
        /// recalculates the item twice: once for the supplier rate entry and once for the retail
        /// rate entry.
        /// </summary>
        public virtual void CalcVats(decimal vat, bool hasAdpriceValue, bool hasRetailAdprice)
        {
            SetVats(vat);
            CalcEntry(entries.Find("СтНДСОпт"), entries.Find("СтНДСОпт").Value, hasAdpriceValue, hasRetailAdprice);
            CalcEntry(entries.Find("СтНДСРозн"), entries.Find("СтНДСРозн").Value, hasAdpriceValue, hasRetailAdprice);
        }

        public virtual void CalcVats(decimal retailVat, decimal supplierVat, bool hasAdpriceValue, bool hasRetailAdprice)
        {
            SetVats(retailVat, supplierVat);
            CalcEntry(entries.Find("СтНДСОпт"), entries.Find("СтНДСОпт").Value, hasAdpriceValue, hasRetailAdprice);
            CalcEntry(entries.Find("СтНДСРозн"), entries.Find("СтНДСРозн").Value, hasAdpriceValue, hasRetailAdprice);
        }

        /// <summary>
        /// Stores the single VAT on the item and fills both rate entries from it, each zeroed when
        /// the supplier or model does not use VAT.
        /// </summary>
        private void SetVats(decimal vat)
        {
            PricingItem.VAT = vat;
            entries.Find("СтНДСОпт").Value = SupplierUseVat(IdSupplier) ? PricingItem.VAT : 0;
            entries.Find("СтНДСРозн").Value = Model.USE_RETAIL_NDS ? PricingItem.VAT : 0;
        }

        /// <summary>
        /// Same as the single-rate version, but each rate entry takes its own rate from the item.
        /// </summary>
        private void SetVats(decimal retailVat, decimal supplierVat)
        {
            PricingItem.RETAIL_VAT = retailVat;
            PricingItem.SUPPLIER_VAT = supplierVat;
            entries.Find("СтНДСОпт").Value = SupplierUseVat(IdSupplier) ? PricingItem.SUPPLIER_VAT : 0;
            entries.Find("СтНДСРозн").Value = Model.USE_RETAIL_NDS ? PricingItem.RETAIL_VAT : 0;
        }
        #endregion

        #region Предельная наценка
        /// <summary>
        /// When the limit includes the supplier markup, the retail markup may only take what is
        /// left: a limit of 25 and a supplier markup of 10 gives 15.
        /// </summary>
        protected virtual decimal GetFinalExtremeAdpricePercent(PricingEntries e, decimal extremeAdpricePercent, PRICING_EXTREME_ADPRICE_SCHEMA extremeAdpriceShema)
        {
            if (Model.EXTREME_ADPRICE_INCLUDE_SUPPLIER_ADPRICE ||
                extremeAdpriceShema != null && extremeAdpriceShema.INCLUDE_SUPPLIER_ADPRICE)
            {
                return extremeAdpricePercent - entries.Find("ПРНацОпт").Value;
            }
            return extremeAdpricePercent;
        }

        /// <summary>
        /// With supplier markup included the sum is compared: retail 18 plus supplier 10 is 28,
        /// which exceeds a limit of 25. A limit of 0 only counts when the model allows zero
        /// markups.
        /// </summary>
        protected virtual bool AdpricePercentOverridesExtremePercent(PricingEntries e, decimal extremeAdpricePercent, PRICING_EXTREME_ADPRICE_SCHEMA extremeAdpriceShema)
        {
            var value = entries.Find("ПРНац").Value;

            if (Model.EXTREME_ADPRICE_INCLUDE_SUPPLIER_ADPRICE ||
                extremeAdpriceShema != null && extremeAdpriceShema.INCLUDE_SUPPLIER_ADPRICE)
            {
                value += entries.Find("ПРНацОпт").Value;
            }

            return value > extremeAdpricePercent &&
                   (
                       extremeAdpricePercent != 0 || Model.ALLOW_USE_ZERO_ADPRICE
                   );
        }

        /// <summary>
        /// Merges the AP maximum with the current limit, preferring the lower nonzero value: AP 20
        /// and limit 25 gives 20; AP 0 and limit 25 gives 25. During revaluation with
        /// ALLOW_REVALUATE_ABOVE_APMAXADPRICE the AP maximum is treated as 0.
        /// </summary>
        protected virtual decimal GetApExtremeAdpricePercent(IAssortmentPlanPosition ap, decimal previousPercent)
        {
            decimal extremeAdpricePercent;

            if (environment.PricingSource == PricingSourceType.Revaluation && Model.ALLOW_REVALUATE_ABOVE_APMAXADPRICE)
            {
                extremeAdpricePercent = 0;
            }
            else
            {
                extremeAdpricePercent = ap.MAX_ADPRICE;
            }

            if (extremeAdpricePercent == 0 && previousPercent == 0)
                return 0;
            if (extremeAdpricePercent != 0 && previousPercent == 0)
                return extremeAdpricePercent;
            if (extremeAdpricePercent == 0 && !Model.ALLOW_USE_ZERO_ADPRICE && previousPercent != 0)
                return previousPercent;
            if (extremeAdpricePercent < previousPercent)
                return extremeAdpricePercent;
            return previousPercent;
        }
        #endregion

        #region Округление цены
        /// <summary>
        /// useDef is false, so the scale's own method applies; the Up argument only matters when a
        /// direction is forced.
        /// </summary>
        protected decimal RoundRetailPrice()
        {
            return RoundRetailPrice(ERoundMethod.Up, false);
        }

        /// <summary>
        /// Rounds the current ЦРсНДС using the round scale, or mathematical rounding to 0.01 when
        /// none is configured. With useDef the given direction replaces the scale's method. Goods
        /// with size ratios are rounded through RoundScaling instead when the scale enables it, and
        /// the result is finally rounded to two decimals.
        /// </summary>
        protected virtual decimal RoundRetailPrice(ERoundMethod def, bool useDef, string useDefReason = null)
        {
            decimal retailPrice = entries.Find("ЦРсНДС").Value;
            PRICING_ROUND_SCALE scale = GetPricingRoundScale();
            if (scale == null)
            {
                scale = new PRICING_ROUND_SCALE()
                {
                    CODE_PRICING_ROUND_METHOD = ERoundMethodDescription.ToCode(ERoundMethod.Math),
                    CODE_PRICING_ROUND_PRECISION = ERoundPrecisionDescription.ToCode(ERoundPrecision.M1)
                };
                Logger.Trace("Шкала округления не выбрана. По умолчанию будет использовано RoundType: {0}, Direction: {1}",
                    scale.CODE_PRICING_ROUND_METHOD, scale.CODE_PRICING_ROUND_PRECISION);
            }
            else
            {
                Logger.Trace("Выбрана шкала округления Priority: {0}, RoundType: {1}, Direction: {2}",
                    scale.PRIORITY, scale.CODE_PRICING_ROUND_METHOD, scale.CODE_PRICING_ROUND_PRECISION);
            }
            decimal end = 0;
            ERoundPrecision precision;
            ERoundPrecisionDescription.TryParse(scale.CODE_PRICING_ROUND_PRECISION, out precision);
            // Turns the precision code into a rounding step, for example M5 gives 0.05 so a price
            // lands on multiples of five kopecks.
            switch (precision)
            {
                case ERoundPrecision.M1:
                    end = 0.01M;
                    break;
                case ERoundPrecision.M5:
                    end = 0.05M;
                    break;
                case ERoundPrecision.M10:
                    end = 0.1M;
                    break;
                case ERoundPrecision.M50:
                    end = 0.5M;
                    break;
                case ERoundPrecision.M1R:
                    end = 1M;
                    break;
                case ERoundPrecision.M10R:
                    end = 10M;
                    break;
                case ERoundPrecision.M100R:
                    end = 100M;
                    break;
            }
            decimal result = 0;

            bool useScaling = false;
            List<PricingScalingRatio> scalingsList = null;
            // Scaling is used only when the scale enables it and the goods has at least one ratio;
            // otherwise the method rounding below runs.
            if (scale.ROUND_SCALING)
            {
                scalingsList = GetScalingRatioList(IdGoods);
                useScaling = scalingsList.Count > 0;
            }

            if (useScaling)
            {
                result = RoundScaling(retailPrice, scalingsList);
            }

            if (!useScaling)
            {
                ERoundMethod type;
                ERoundMethodDescription.TryParse(scale.CODE_PRICING_ROUND_METHOD, out type);
                // The forced direction overrides the scale's method only when useDef is true.
                var roundType = useDef ? def : type;
                if (useDef)
                {
                    Logger.Trace("Флаг useDef = {0}, причина '{1}'. Используется метод {2}", useDef, useDefReason, roundType);
                }
                switch (roundType)
                {
                    case ERoundMethod.Up:
                        result = RoundingMethods.RoundUp(retailPrice, end);
                        Logger.Trace("Округление вверх: точность - {0}; значение до округления {1}; значение после округления {2}", end, retailPrice, result);
                        break;
                    case ERoundMethod.Down:
                        result = RoundingMethods.RoundDown(retailPrice, end);
                        Logger.Trace("Округление вниз: точность - {0}; значение до округления {1}; значение после округления {2}", end, retailPrice, result);
                        break;
                    case ERoundMethod.Math:
                        result = RoundingMethods.RoundMath(retailPrice, end);
                        Logger.Trace("Математическое округление: точность - {0}; значение до округления {1}; значение после округления {2}", end, retailPrice, result);
                        break;
                }
            }

            // Math.Round on a decimal with two digits rounds midpoints to even, e.g. 10.125
            // becomes 10.12.
            var finalValue = Math.Round(result, 2);
            Logger.Trace("Округляем до 2 знаков после запятой: {0:2}", finalValue);
            return finalValue;
        }

        /// <summary>
        /// Makes the price divisible into every unit fraction the goods is sold in: denominators 2
        /// and 3 give 6, so 100.037 rounds to 100.04, 100.04 / 6 rounds down to 16.67, and 16.67 ×
        /// 6 gives 100.02. Ratios with a numerator other than 1 and duplicates are ignored.
        /// </summary>
        protected virtual decimal RoundScaling(decimal price, List<PricingScalingRatio> scalingsList)
        {
            var denominatorList = new List<int>();
            foreach (var f in scalingsList)
            {
                if (f.DENOMINATOR > 1 && f.NUMERATOR == 1 && !denominatorList.Contains(f.DENOMINATOR))
                    denominatorList.Add(f.DENOMINATOR);
            }

            int nok = FindNOK(denominatorList.ToArray());
            price = RoundingMethods.RoundMath(price, 0.01M);
            price = RoundingMethods.RoundDown(price / nok, 0.01M);
            price = price * nok;
            return price;
        }

        /// <summary>
        /// Folds the pairwise least common multiple over the array; an empty array gives 1, so the
        /// scaling step then only rounds the price to hundredths.
        /// </summary>
        public virtual int FindNOK(int[] ints)
        {
            if (ints.Length == 0)
                return 1;
            var result = ints[0];
            for (int i = 1; i < ints.Length; i++)
            {
                result = FindNOK(result, ints[i]);
            }
            return result;
        }

        // Метод находит НОК двух чисел
        public virtual int FindNOK(int nok, int b)
        {
            // Euclid on 4 and 6: t1, t2 go 4, 6 then 6, 4 then 4, 2 then 2, 0, leaving 2 as the
            // divisor, so the result is 4 × 6 / 2 = 12. Either argument being 0 returns 0.
            nok = Math.Abs(nok);
            b = Math.Abs(b);

            if ((nok == 0) || (b == 0))
                return 0;

            //Переменные r, t1 и t2 в этом цикле вычисляют НОД двух чисел, чтобы использовать его в вычислении НОК.
            int r;
            int t1 = nok;
            int t2 = b;
            do
            {
                r = t1;
                t1 = t2;
                t2 = r - t1 * (r / t1);
            } while (t2 != 0);
            r = nok * b / t1;
            return r;
        }
        #endregion

        #region Вычисление процента наценки
        /// <summary>
        /// A matching scale supplies the percent; otherwise the model default, chosen by the
        /// Important flag.
        /// </summary>
        protected virtual decimal GetAdpricePercent(PRICING_ADPRICE_SCALE scale)
        {
            if (scale != null)
                return scale.ADPRICE_PERCENT;

            if (Important)
                return Model.ADPRICE_PERCENT_DF_ZHNVLS;
            else
                return Model.ADPRICE_PERCENT_DF;
        }


        /// <summary>
        /// Among matching extreme schemas the lowest EXTREME_PERCENT wins, so the strictest limit
        /// applies.
        /// </summary>
        private PRICING_EXTREME_ADPRICE_SCHEMA GetExtremeAdpriceSchema()
        {
            var schemaList = GetExtremeAdpriceSchemaList();
            PRICING_EXTREME_ADPRICE_SCHEMA schema = null;
            foreach (var s in schemaList)
            {
                bool condition = CheckCondition(s, "PRICING_EXTREME_ADPRICE_SCHEMA");
                if (condition)
                {
                    if (schema == null)
                        schema = s;
                    else if (schema.EXTREME_PERCENT > s.EXTREME_PERCENT)
                        schema = s;
                }
            }

            return schema;
        }

        /// <summary>
        /// Without a schema the model's default limit is used, chosen by the Important flag.
        /// </summary>
        private decimal GetExtremeAdpricePercent(PRICING_EXTREME_ADPRICE_SCHEMA schema)
        {
            if (schema != null)
                return schema.EXTREME_PERCENT;


            if (Important)
                return Model.MAX_ADPICE_PERCENT_DF_ZHNVLS;
            else
                return Model.MAX_ADPICE_PERCENT_DF;
        }
        #endregion

        #region Проверка условий
        /// <summary>
        /// Loads the conditions attached to the object through its ID_&lt;type&gt; property and
        /// evaluates each one. Results are combined with AND when CONDITION_METHOD is "И" and with
        /// OR otherwise: true, false, true gives false for AND and true for OR. An object without
        /// conditions never matches.
        /// </summary>
        protected virtual bool CheckCondition(object conditionObject, string type)
        {
            if (init) return false;// если мы в инициализации, то выходим

            string propertyNameId = "ID_" + type;
            long propertyValueId = ReflectionService.GetLongPropertyValue(conditionObject.GetType(), propertyNameId, conditionObject);

            var plist = GetPricingConditionList(propertyNameId, propertyValueId);

            if (plist.Count != 0)
            {
                var results = new List<pricing_condition>();

                foreach (var p in plist)
                    CheckCondition(p, results);

                var method = ReflectionService.GetStringPropertyValue(conditionObject.GetType(), "CONDITION_METHOD", conditionObject);

                if (method == "И")
                {
                    object and = null;
                    foreach (var r in results)
                    {
                        if (and == null)
                            and = r.result;
                        else
                        {
                            and = (bool) and && r.result;
                        }
                    }
                    if (and != null) return (bool)and;
                }
                else
                {
                    object or = null;
                    foreach (var r in results)
                    {
                        if (or == null)
                            or = r.result;
                        else
                        {
                            or = (bool) or || r.result;
                        }
                    }
                    if (or != null) return (bool) or;
                }
            }

            return false;
        }

        /// <summary>
        /// Turns one condition into either a SQL check for the current goods or contractor, run
        /// through CheckConditionDb, or, for the "calc" table, a comparison of an entry value. A
        /// table name matching none of the branches yields false but still records the text.
        /// </summary>
        private void CheckCondition(PRICING_CONDITION pricingCondition, IList<pricing_condition> results)
        {
            var param = GetPricingConditionParam(pricingCondition.ID_PRICING_CONDITION_PARAM);

            EPricingCompareType type;
            EPricingCompareTypeDescription.TryParse(pricingCondition.COMPARE_TYPE, out type);
            // EQUAL and IN produce "exists" in the queries, every other compare type produces "not
            // exists".
            var notIn = (type == EPricingCompareType.EQUAL || type == EPricingCompareType.IN) ? string.Empty : "not";

            var sql = string.Empty;
            if (param.TABLE_NAME == "PRODUCER")
            {
                // GetParams supplies the id list for the in (...) clause.
                sql = string.Format(@"select 1 from goods g where g.id_goods={0} and {1} exists ( select null from producer p where p.id_producer = g.id_producer and p.id_producer in ({2}))", IdGoods, notIn, pricingCondition.GetParams());
            }
            if (param.TABLE_NAME == "COUNTRY")
            {
                sql = string.Format(@"select 1 from goods g where g.id_goods={0} and exists ( select null from producer p where p.id_producer = g.id_producer and {1} exists ( select null from country c where c.id_country = p.id_country and c.id_country in ({2})))", IdGoods, notIn, pricingCondition.GetParams());
            }
            if (param.TABLE_NAME == "GOODS")
            {
                if (param.FIELD_NAME == "ID_GOODS")
                {
                    // in/not in и like для id товаров и групп товаров, так как нам не нужны несколько goods по id, то опускаем этот момент
                    sql = sql =
                        string.Format(
                            @"select 1 from goods g where g.id_goods = {0} and {1} exists (select null from goods g1 where g1.id_goods = g.id_goods and g1.id_goods in ({2}))",
                            IdGoods, notIn, pricingCondition.GetParams());
                }
                // one of these goods parameters is TRUE/FALSE
                if (param.FIELD_NAME == "IMPORTANT" || param.FIELD_NAME == "IN_DRUG" || param.FIELD_NAME == "REQUIRIED" || param.FIELD_NAME == "IMMUNOBIOLOGICAL")
                {
                    // Flag fields compare with the operator code of the compare type; a null
                    // column counts as 0, and PARAM_VALUE 1 means true while any other value means
                    // false.
                    sql =
                        string.Format(
                            @"select 1 from goods g where g.id_goods={0} and convert(bit, isnull(g.{1},0)) {2} convert(bit, {3})",
                            IdGoods, param.FIELD_NAME, EPricingCompareTypeDescription.ToOpCode(type),
                            pricingCondition.PARAM_VALUE == 1 ? "1" : "0");
                }
            }
            if (param.TABLE_NAME == "GOODS_KIND")
            {
                sql = string.Format(@"select 1 from goods g where g.id_goods = {0} and {1} exists ( select null from goods_kind gk where gk.id_goods_kind=g.id_goods_kind and gk.id_goods_kind in ({2}))", IdGoods, notIn, pricingCondition.GetParams());
            }
            if (param.TABLE_NAME == "GOODS_GROUP")
            {
                // было добавлено наследование группы товаров для условий аналогичное расчетному
                sql = string.Format(@";with groups as
                                        (
	                                        select
	                                        gg.ID_GOODS_GROUP,
	                                        gg.ID_PARENT_GROUP
	                                        from GOODS_GROUP gg
	                                        inner join GOODS_2_GROUP g2g on g2g.ID_GOODS_GROUP = gg.ID_GOODS_GROUP
	                                        where g2g.ID_GOODS = {0} and gg.DATE_DELETED is null and g2g.DATE_DELETED is null
	                                        union all
	                                        select 
	                                        gg.ID_GOODS_GROUP,
	                                        gg.ID_PARENT_GROUP
	                                        from GOODS_GROUP gg
	                                        inner join groups on gg.ID_GOODS_GROUP = groups.ID_PARENT_GROUP
	                                        where gg.DATE_DELETED is null
                                        )
                                        select 1 from goods g where id_goods={0} and {1} exists (select null from groups where ID_GOODS_GROUP in ({2}))"
                    , IdGoods, notIn, pricingCondition.GetParams());
            }
            if (param.TABLE_NAME == "CONTRACTOR")
            {
                const string sqlInsert = @"
select 1 
from dbo.contractor c 
where c.id_contractor={0} and {1} 
exists 
    (select null 
    from dbo.contractor c1 
    where c1.id_contractor = c.id_contractor and c1.id_contractor in ({2}))";
                // Depending on the parameter name, the contractor derived from the store or the
                // supplier is checked.
                var id = param.NAME == "CONTRACTOR" ? IdContractor : IdSupplier; // параметр стоит value конкретно контрагента или контрагента от поставщика (если есть объект товара)
                sql = string.Format(sqlInsert, id, notIn, pricingCondition.GetParams());
            }
            if (param.TABLE_NAME == "TRADE_NAME")
            {
                sql = string.Format(@"select 1 from goods g where g.id_goods={0} and {1} exists (select null from trade_name tn where tn.id_trade_name = g.id_trade_name and tn.id_trade_name in ({2}))", IdGoods, notIn, pricingCondition.GetParams());
            }
            if (param.TABLE_NAME == "CONTRACTOR_GROUP")
            {
                const string sqlInsert = @"
select 1 
from dbo.CONTRACTOR c 
where c.ID_CONTRACTOR={0} and {1} 
exists 
    (select null 
    from dbo.CONTRACTOR_2_CONTRACTOR_GROUP c1 
    where c1.DATE_DELETED is null
		and c1.id_contractor = c.id_contractor and c1.ID_CONTRACTOR_GROUP in ({2}))";
                // Uses the store's contractor; links marked deleted do not count.
                sql = string.Format(sqlInsert, IdContractor, notIn, pricingCondition.GetParams());
            }

            var pc = new pricing_condition();
            if (param.TABLE_NAME != "calc")
            {
                // если запрос сформирован, то выполняем
                if (!string.IsNullOrEmpty(sql) )
                {
                    pc.result = CheckConditionDb(sql);
                    pc.text = pricingCondition.TEXT;
                }
                else // иначе результат равен false, но текст добавляем
                {
                    pc.result = false;
                    pc.text = pricingCondition.TEXT;
                }
            }
            else
            {
                object value;
                if (!string.IsNullOrEmpty(pricingCondition.PARAM_VALUE_REF))
                {
                    // A referenced entry supplies the compare value, and a missing entry compares
                    // as 0; the conditional expression is typed decimal, so the 0 is boxed as
                    // decimal too.
                    var rv = entries.Find(pricingCondition.PARAM_VALUE_REF);
                    value = rv != null ? rv.Value : 0;
                }
                else
                {
                    // Price thresholds are scaled to the sold fraction like the entries they are
                    // compared with, e.g. 100 with NUMERATOR 1 and DENOMINATOR 4 becomes 25.
                    value = pricingCondition.PARAM_VALUE;
                    if (value is decimal &&
                        (param.FIELD_NAME == "PRODUCER_PRICE"
                        || param.FIELD_NAME == "REGISTER_PRICE"
                        || param.FIELD_NAME == "RETAIL_PRICE_VAT"
                        || param.FIELD_NAME == "SUPPLIER_PRICE"
                        || param.FIELD_NAME == "SUPPLIER_PRICE_VAT"))
                    {
                        value = (decimal)value * pricingItem.NUMERATOR / pricingItem.DENOMINATOR;
                    }
                }

                decimal val;
                // Field names without a map entry compare as 0.
                if (map.ContainsKey(param.FIELD_NAME))
                {
                    val = entries.Find(map[param.FIELD_NAME]).Value;
                }
                else
                {
                    val = 0;
                }
                pc.result = CalcCondition(val, value, type);
                pc.text = pricingCondition.TEXT;
            }
            results.Add(pc);
        }
        /// <summary>
        /// Compares the entry value on the left with the condition value on the right. Only boxed
        /// decimals are compared; any other value type, or a compare type without a case such as IN
        /// or LIKE, gives false.
        /// </summary>
        protected virtual bool CalcCondition(decimal val, object value, EPricingCompareType op)
        {
            bool result = false;
            if (!(value is decimal))
                return result;
            decimal v = (decimal)value;
            switch (op)
            {
                case EPricingCompareType.EQUAL:
                    result = val == v;
                    break;
                case EPricingCompareType.GREAT:
                    result = val > v;
                    break;
                case EPricingCompareType.GREATEQUAL:
                    result = val >= v;
                    break;
                case EPricingCompareType.LESS:
                    result = val < v;
                    break;
                case EPricingCompareType.LESSEQUAL:
                    result = val <= v;
                    break;
                case EPricingCompareType.NOTEQUAL:
                    result = val != v;
                    break;
            }
            return result;
        }
        #endregion

        /// <summary>
        /// обновляет последовательность вычислений модели
        /// </summary>
        protected virtual void UpdatePricingEntries()
        {
            // Compares each stored formula, back reference and back formula with the current one
            // after removing spaces, so "a + b" equals "a+b". Any difference or a missing entry
            // triggers an in-place update, a new Prepare and a new calculation sequence; entries
            // whose formulas disappeared are kept.
            var list = GetPricingFormulas(); // get the set of formulas
            var isEqual = true;
            //if formulas are changed
            foreach (var formula in list)
            {
                var entry = entries.Find(formula.NAME);
                if (entry != null)
                {
                    var sEntryFormula = string.IsNullOrEmpty(entry.Formula) ? string.Empty : entry.Formula.Replace(" ", "");
                    var sFormula = string.IsNullOrEmpty(formula.FORMULA) ? string.Empty : formula.FORMULA.Replace(" ", "");
                    if (sEntryFormula == sFormula)
                    {
                        var sEntryBackRefEntryName = string.IsNullOrEmpty(entry.BackRefEntryName) ? string.Empty : entry.BackRefEntryName.Replace(" ", "");
                        var sBackRef = string.IsNullOrEmpty(formula.BACKREF) ? string.Empty : formula.BACKREF.Replace(" ", "");
                        if (sEntryBackRefEntryName == sBackRef)
                        {
                            var sEntryBackFormula = string.IsNullOrEmpty(entry.BackFormula) ? string.Empty : entry.BackFormula.Replace(" ", "");
                            var sBackRefFormula = string.IsNullOrEmpty(formula.BACKREFFORMULA) ? string.Empty : formula.BACKREFFORMULA.Replace(" ", "");
                            if (sEntryBackFormula == sBackRefFormula)
                            { isEqual = true; continue; }
                        }
                    }
                }
                isEqual = false;
                break;
            }
            if (!isEqual)
            {
                foreach (var formula in list)
                {
                    var pricingEntry = entries.Find(formula.NAME);
                    if (pricingEntry == null)
                    {
                        pricingEntry = new PricingEntry(formula.NAME, formula.FORMULA, formula.BACKREF, formula.BACKREFFORMULA, 0, formula.DESCRIPTION);
                        entries.entries.Add(pricingEntry.Name, pricingEntry);
                        continue;
                    }
                    pricingEntry.Formula = formula.FORMULA;
                    pricingEntry.BackRefEntryName = formula.BACKREF;
                    pricingEntry.BackFormula = formula.BACKREFFORMULA;
                    // Reference lists are cleared so Prepare can rebuild them from the new
                    // formulas.
                    pricingEntry.References.Clear();
                    pricingEntry.ReferencedBy.Clear();
                    pricingEntry.backRefReferences.Clear();
                    pricingEntry.backRefReferencedBy = null; // #25313
                }
                entries.Prepare();
                var priceCalcSchema = GetPricingCalcSchema(); // this method returns the model pricing parameters, which are set on object (#24785)
                entries.CalculationAssembly = GetCalculationSequence(priceCalcSchema);
            }
        }

        /// <summary>
        /// All three ids must be nonzero; otherwise no last supply is looked up and info stays
        /// null.
        /// </summary>
        protected virtual bool GetLastSupply(out LAST_LOT_INFO info)
        {
            info = null;
            long idContractor = IdContractor;
            long idStore = IdStore;
            long idGoods = IdGoods;
            if (idContractor == 0 || idStore == 0 || idGoods == 0)
                return false;
            // Picks the lot information out of the last supplies returned for this goods, store
            // and contractor; the bool result tells whether one was found.
            return LAST_SUPPLY.AyNetworkPriceSal(LastSupply(idGoods, idStore, idContractor), out info);
        }

        /// <summary>
        /// Needs both contractor and goods ids; a missing one means the assortment plan is not used
        /// at all.
        /// </summary>
        private IAssortmentPlanPosition GetApPosition()
        {
            long idContractor = IdContractor;
            long idGoods = IdGoods;
            if (idContractor == 0 || idGoods == 0)
                return null;
            return GetApPos(idGoods, idContractor);
        }

        /// <summary>
        /// Compiles the schema's formulas, persists the bytes through UpdateCalculationSequence and
        /// returns them for loading.
        /// </summary>
        private byte[] CompileCalcSchema(long idPricingPriceCalcSchema)
        {
            var formulas = GetPricingFormulas(idPricingPriceCalcSchema);
            byte[] assembly = PricingSchemaCompiler.Compile(formulas);
            UpdateCalculationSequence(assembly, idPricingPriceCalcSchema);
            return assembly;
        }

        #region Методы, которые должны определяться наследниками
        /// <summary>
        /// Receives the SQL built by CheckCondition; its result is that condition's outcome.
        /// </summary>
        protected abstract bool CheckConditionDb(string command);

        /// <summary>
        /// Получает настройки модели ценообразования
        /// </summary>
        /// <returns>все настройки модели ценообразования</returns> 
        protected abstract PRICING_PRICE_CALC_SCHEMA GetPricingCalcSchema();

        /// <summary>
        /// Обновляет в базе последовательность расчетов к схеме ценообразования
        /// </summary>
        /// <param name="assembly"></param>
        /// <param name="schemaId"></param>
        protected abstract void UpdateCalculationSequence(byte[] assembly, long schemaId);

        /// <summary>
        /// Загружает последовательности вычислений из базы данных.
        /// </summary>
        protected abstract List<PRICING_PRICE_CALC_ENTRY_FORMULA> GetPricingFormulas(long schemaId);
        /// <summary>
        /// Formulas for this calculator's current settings; used both when entries are first built
        /// and when they are compared for changes.
        /// </summary>
        protected abstract List<PRICING_PRICE_CALC_ENTRY_FORMULA> GetPricingFormulas();

        protected abstract IAssortmentPlanPosition GetApPos(long id_goods, long id_contractor);

        /// <summary>
        /// Last supply data
        /// </summary>
        protected abstract List<LAST_LOT_INFO> LastSupply(long id_goods, long id_store, long id_contractor);


        /// <summary>
        /// список шкал предельной наценки
        /// </summary>
        /// <returns>список шкал предельной наценки</returns>
        protected abstract List<PRICING_EXTREME_ADPRICE_SCHEMA> GetExtremeAdpriceSchemaList();

        /// <summary>
        /// список шкал минимальной наценки
        /// </summary>
        /// <returns>список шкал минимальной наценки</returns>
        protected abstract List<PRICING_MIN_ADPRICE_SCHEMA> GetMinAdpriceSchemaList();

        /// <summary>
        /// Candidate markup scales; GetAdpriceScale filters them by their conditions.
        /// </summary>
        protected abstract List<PRICING_ADPRICE_SCALE> GetAdpriceScaleList();

        /// <summary>
        /// Conditions attached to one scale or schema, selected by the ID_&lt;type&gt; property
        /// name and its value.
        /// </summary>
        protected abstract List<PRICING_CONDITION> GetPricingConditionList(string name, Int64 cond_val);

        protected abstract PRICING_CONDITION_PARAM GetPricingConditionParam(Int64 param);

        /// <summary>
        /// список соотношений размерных коэффициентов
        /// </summary>
        /// <returns>список соотношений размерных коэффициентов</returns>
        protected abstract List<PricingScalingRatio> GetScalingRatioList(Int64 goods);

        // получение округления или null, если не нашлось
        protected abstract PRICING_ROUND_SCALE GetPricingRoundScale();

        /// <summary>
        /// Поддерживается ли НДС поставщиком
        /// </summary>
        /// <param name="supplier">Идентификатор организации</param>
        /// <returns>true - поддерживается, false - нет</returns>
        protected abstract bool SupplierUseVat(Int64 supplier);

        /// <summary>
        /// Returns whether a contract price exists; isReferentPrice decides whether that price is
        /// applied always or only when lower than the calculated price.
        /// </summary>
        protected abstract bool GetGosContractGoodsPrice(Guid idGosContractGoods, out decimal price, out bool isReferentPrice);

        /// <summary>
        /// Used by IdContractor, which only calls it for a nonzero store id.
        /// </summary>
        protected abstract Int64 GetContractorByIdStore(Int64 idStore);

        #endregion

        /// <summary>
        /// A null name throws; the four listed names are unsupported, and the comparison is
        /// case-sensitive because the array uses default string equality.
        /// </summary>
        public static bool IsSupportedParameter(string name)
        {
            if (name == null) throw new ArgumentNullException("name");
            var unSupported = new[] {"USER", "STORE", "STORE_TYPE", "META_ROLE"};
            return !unSupported.Contains(name); // return true if name is not contained in unSupported
        }

        /// <summary>
        /// LIKE is the only unsupported compare type; CalcCondition has no case for it either.
        /// </summary>
        public static bool IsSupportedOperator(EPricingCompareType compareType)
        {
            return compareType != EPricingCompareType.LIKE;
        }
    }
}
