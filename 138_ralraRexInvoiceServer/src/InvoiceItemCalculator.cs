/*
 * Prices one invoice line by running the inherited pricing calculation, then, where the Gardelia
 * module is licensed, merges the line into the stock remains of the same goods through
 * PricingCalculatorOptPrice. Each line's changed remains are stored per invoice item. A static
 * entry point later gathers everything stored for the invoice and passes it to a stored procedure
 * that creates revaluation documents. Remains, store pricing models and option flags are cached in
 * instance fields, so one instance serves the lines of a single invoice. InvoiceItemCalculatorEx
 * replaces several base pricing hooks with values from PRICING_MODEL_SAMPLE_PARAMETERS_BL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using ralraRex.CommonEx;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Compilation;
using ralraRex.Pricing.Server;

namespace ralraRex.Invoice.Server
{
    /// <summary>
    /// Expects the inherited environment to be an INVOICE and pricingItem to be an INVOICE_ITEM;
    /// every override and helper here casts to those types without checking.
    /// </summary>
    public class InvoiceItemCalculator : CachedPricingCalculator
    {
        #region Поля

        /// <summary>
        /// Kept so that CreateOptPriceItem can stamp each merged item with the calculator's own
        /// pricing model id.
        /// </summary>
        private readonly long _modelId;

        // для слияния с ОптЦенойДилера
        private readonly Dictionary<long, OptPriceItem[]> _optPriceItemRemainsCacheByGoods =
            new Dictionary<long, OptPriceItem[]>();

        // для поиска модели ценообразования ОптЦена по кодам П/С
        private readonly Dictionary<long, long> _pricingModelOptPriceCacheByStore = new Dictionary<long, long>();

        /// <summary>
        /// Caches the group check for the goods id in _inNotRevaluateGoodsGroupIdGoods; null means
        /// no check has run yet.
        /// </summary>
        private bool? _inNotRevaluateGoodsGroup;
        private long _inNotRevaluateGoodsGroupIdGoods;
        /// <summary>
        /// These two flags are read once per instance and never reset, so a licence or option
        /// change is only picked up by a new calculator.
        /// </summary>
        private bool? _isGardelia;
        private bool? _useOptPriceRecalc;

        #endregion

        /// <summary>
        /// Passes true as the third base argument; the other ids and caches fill lazily during
        /// calculation.
        /// </summary>
        public InvoiceItemCalculator(long modelId, ILinkedPricingModels linkedPricingModels)
            : base(modelId, linkedPricingModels, true)
        {
            _modelId = modelId;
        }

        /// <summary>
        /// The supplier, store and goods ids below come from the current invoice and line at the
        /// moment of reading, so they follow whichever line the base class is pricing.
        /// </summary>
        protected override long IdSupplier
        {
            get { return ((INVOICE) environment).ID_CONTRACTOR_SUPPLIER; }
        }

        // получает идентификатор госконтракта по Id(GOODS)
        protected override Guid IdGosContractGoods
        {
            get { return ((INVOICE_ITEM) this.pricingItem).ID_GOS_CONTRACT_GOODS; }
        }

        // получает Id(GOODS)
        protected override long IdGoods
        {
            get { return ((INVOICE_ITEM) pricingItem).ID_GOODS; }
        }

        protected override bool Important
        {
            get { return ((INVOICE_ITEM) pricingItem).IMPORTANT; }
        }

        // получает Id(STORE)
        protected override long IdStore
        {
            get { return ((INVOICE) environment).ID_STORE; }
        }

        /// <summary>
        /// Runs the database check through CheckIfGoodsInNotRevaluateGoodsGroup; consecutive lines
        /// with the same goods reuse the answer, and alternating goods query again each time.
        /// </summary>
        public bool InNotRevaluateGoodsGroup
        {
            get
            {
                // Cached for the last goods checked; a line with other goods checks again.
                long idGoods = ((INVOICE_ITEM) pricingItem).ID_GOODS;
                if (!_inNotRevaluateGoodsGroup.HasValue || _inNotRevaluateGoodsGroupIdGoods != idGoods)
                {
                    _inNotRevaluateGoodsGroup = CheckIfGoodsInNotRevaluateGoodsGroup(idGoods);
                    _inNotRevaluateGoodsGroupIdGoods = idGoods;
                }

                return (bool) _inNotRevaluateGoodsGroup;
            }
        }

        /// <summary>
        /// Wraps IsGardeliaCreateRevaluationOptPriceOnInvoiceProcEnabled, so the system option XML
        /// is parsed at most once per instance.
        /// </summary>
        private bool UseOptPriceCalc
        {
            get
            {
                if (!_useOptPriceRecalc.HasValue)
                {
                    _useOptPriceRecalc = IsGardeliaCreateRevaluationOptPriceOnInvoiceProcEnabled();
                }
                return (bool) _useOptPriceRecalc;
            }
        }

        /// <summary>
        /// Asks LicenseChecker for the Gardelia module once and remembers the answer; it gates both
        /// the wholesale merge and whether the assortment plan applies.
        /// </summary>
        private bool IsGardelia
        {
            get{
                if (!_isGardelia.HasValue)
                {
                    _isGardelia =
                ralraRex.MetaData.LicenseChecker.TryModuleLicensed(ralraRex.MetaData.LicensedModules.Gardelia);
                }
                

                return  (bool)_isGardelia;
            }
        }

        #region «Свойства определенные на уровне отдельного защищенного метода». Раньше, когда было только обычное тестирование, это имело смысл
        
        /// <summary>
        /// Exposes the inherited map field read-only; callers can still change the dictionary's
        /// contents.
        /// </summary>
        public Dictionary<string, string> Map
        {
            get { return map; }
        }

        #endregion

        /// <summary>
        /// The four-argument overload always uses the assortment plan.
        /// </summary>
        protected override void InternalCalcEntry(PricingEntry entry, decimal value, bool hasAdpriceValue, bool hasRetailPrice)
        {
            InternalCalcEntry(entry, value, hasAdpriceValue, hasRetailPrice, true);
        }

        /// <summary>
        /// After the base calculation, runs the wholesale merge only when all four gates pass:
        /// licence, the system option, a nonzero wholesale pricing model on the invoice store, and
        /// goods outside the no-revaluation group. Any failed gate returns without saving remains.
        /// </summary>
        protected override void InternalCalcEntry(PricingEntry entry, decimal value, bool hasAdpriceValue, bool hasRetailPrice, bool useAssortPlan)
        {
            base.InternalCalcEntry(entry, value, hasAdpriceValue, hasRetailPrice, useAssortPlan);

            // !!! не трогать эти строчки !!!
            var pricingItem = (INVOICE_ITEM)this.pricingItem;
            // A line priced without a given retail price takes InRange from the calculator only
            // when no markup value was given either; a given retail price marks the line as
            // manually changed.
            if (!hasRetailPrice)
            {
                if (!hasAdpriceValue)
                    pricingItem.InRange = InRange;
            }
            else
            {
                pricingItem.RetailPriceManualChanged = true;
            }
            // !!! не трогать эти строчки !!!

            //Расчет оптовой цены дилера - Слияние прайса производителя и прайса прайсового поставщика
            if (!IsGardelia)
                return;

            // The option is checked after the licence, so unlicensed installations never read the
            // system option.
            if (!UseOptPriceCalc)
                return;

            // A store whose wholesale pricing model id reads as zero has no wholesale model, and
            // the merge is skipped.
            long idPricingModelOptPrice = GetPricingModelOptPrice(IdStore);
            if (idPricingModelOptPrice == 0)
                return;

            if (InNotRevaluateGoodsGroup)
                return;

            // попытка рассчитать
            pricingItem.IsOptPriceCalculationSkipped = false;

            // The remains come from the per-goods cache, which the method below fills from the
            // invoice snapshot or the live table.
            OptPriceItem[] items = GetRemains(((INVOICE_ITEM) pricingItem).ID_GOODS);

            // With no remains the method returns before saving. Otherwise a row is saved for this
            // line even when changed stays empty because the best-before check below failed. That
            // check passes for an unset date (DateTime.MinValue) or one more than four months past
            // today: five months out qualifies, three does not.
            if (items.Length == 0)
                return;

            // пересчитываемая не учавствует в пересчете остатков
            List<OptPriceItem> changed = new List<OptPriceItem>();

            // расчет. старшие цены 
            if ( ((INVOICE_ITEM) pricingItem).BEST_BEFORE.Date > DateTime.Now.Date.AddMonths(4) || ((INVOICE_ITEM) pricingItem).BEST_BEFORE.Date == DateTime.MinValue)
            {
                // Subscribers learn a wholesale run is starting before any progress events arrive.
                OnOptPriceCalcStart(EventArgs.Empty);
                // A fresh wholesale calculator per line; its Progress events are re-raised from
                // this instance as OptPriceProgress.
                var calculator = new PricingCalculatorOptPrice();
                calculator.Progress += OnOptPriceProgress;
                // The calculator works on a deep copy from a binary round trip, so the array held
                // in the per-goods cache stays as loaded for later lines with the same goods.
                items = CloneArray(items);
                // The current line is packed into an OptPriceItem and its reference kept, so it
                // can be recognised by identity in the result.
                OptPriceItem item = CreateOptPriceItem(idPricingModelOptPrice);
                // Calculate returns the items whose prices it changed; these become the remains
                // saved for revaluation.
                changed.AddRange(calculator.Calculate(item, items));
    
    
                // костыль т.сист-ы расчета, он не может вставлять прайс-пересчитываемый в начало списка.
                // если команда рассчитала прайс-пересчитываемый <= лучших цен, его отдают первым в списке,
                // так как этот прайс уникален, мы убираем его из списка на сохранение и синхронизируем цены с текущей строчкой.
                // Из-за такого поведения механизм обновления таблицы остатков не реагирует на первую строчку в БД.
                if (changed.Count > 0 && ReferenceEquals(changed[0], item))
                {
                    // SyncOptPriceItem may instead mark the line skipped when the returned retail
                    // markup is negative, but the item is removed from the save list either way.
                    SyncOptPriceItem(changed[0]);
                    changed.RemoveAt(0);
                }
    
                // The handler is detached after the run so that the next line's calculator starts
                // with its own subscription.
                calculator.Progress -= OnOptPriceProgress;
            }


            // сохранение изменений в таблице остатков
            SaveRemainsForRevaluation(((INVOICE) environment).ID_INVOICE_GLOBAL,
                                         ((INVOICE_ITEM) pricingItem).ID_INVOICE_ITEM_GLOBAL,
                                         changed.ToArray());
        }

        /// <summary>
        /// Returns true when the goods are linked, through an undeleted GOODS_2_GROUP row, to an
        /// undeleted goods group with that exact name; no matching row reads as false through
        /// Utils.GetBool.
        /// </summary>
        private bool CheckIfGoodsInNotRevaluateGoodsGroup(long idGoods)
        {
            return Utils.GetBool(CustomDataService.ExecText(@"select top 1
                      1 
                  from goods_group gg 
                  where gg.date_deleted is null 
                  and gg.name='Не переоценивать' 
                  and exists (select null 
                              from GOODS_2_GROUP g2g 
                              where g2g.id_goods = @id_goods 
                              and g2g.id_goods_group = gg.id_goods_group 
                              and g2g.date_deleted is null)",
                              CustomDataService.CreateSqlParameter("@id_goods", SqlDbType.BigInt, idGoods))
                                                .AsScalar());
        }

        /// <summary>
        /// Deep-copies the remains by binary serialization, so changes made by the wholesale
        /// calculator do not reach the cached originals.
        /// </summary>
        private OptPriceItem[] CloneArray(OptPriceItem[] remains)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(ms, remains);
                ms.Seek(0, SeekOrigin.Begin);
                return (OptPriceItem[]) bf.Deserialize(ms);
            }
        }

        /// <summary>
        /// Replaces the base hook: when Gardelia is licensed, the retail price passed in is
        /// returned untouched and the assortment plan is never applied.
        /// </summary>
        protected override decimal SetRetailPriceByAssortmentPlanPriceSale(IAssortmentPlanPosition ap, bool useAp, PricingEntry price, decimal retailPrice)
        {
            decimal result = retailPrice;

            // !!! ВНИМАНИЕ !!! Логика ассортиментного плана
            // - Если в ассортиментном плане цена реализации заполнена, то цена реализации в процессе расчета
            //   выставляется в цену этой ассортиментной позиции;
            // - Если цена реализации больше, чем «Регистрационная цена поставщика», то цена реализации
            //   зануляется и пересчитывается в соответствии с наценками. При этом расчет наценок выполняется в
            //   соответствии со значением условной цены реализации, выставленной перед пересчетом наценок;
            //
            // Если пересчет выполняется по оптовой цене, то применение АП отменяется
            if (!IsGardelia)
            {
            // The plan price applies only when the caller allows the plan and the entry named
            // ЦПбезНДС is still zero.
            if (useAp && entries.Find("ЦПбезНДС").Value == 0)
            {
                // A nonzero register price below the plan sale price blocks the plan. With
                // register price 100 and PRICE_SAL 120 the incoming retail price is kept; with
                // PRICE_SAL 90, 90 is validated against the entry and written to it.
                bool useRegPrice = pricingItem.REGISTER_PRICE != 0 && (ap).PRICE_SAL > pricingItem.REGISTER_PRICE;
                if (!useRegPrice)
                {
                    result = (ap).PRICE_SAL;
                    entries.validateProc(result, price);
                    price.Value = result;
                }
                }
            }

            return result;
        }

        #region Events

        /// <summary>
        /// OptPriceProgress forwards progress from the wholesale calculator with this instance as
        /// sender; OptPriceCalcStart fires once per line that enters the wholesale run.
        /// </summary>
        public event EventHandler<OptPriceCalcProgressEventArgs> OptPriceProgress;
        public event EventHandler OptPriceCalcStart;

        /// <summary>
        /// Copies the delegate to a local before the null check so that an unsubscribe between the
        /// check and the call cannot leave a null handler.
        /// </summary>
        private void OnOptPriceCalcStart(EventArgs e)
        {
            EventHandler handler = OptPriceCalcStart;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Subscribed to the inner calculator's Progress; replaces the sender with this instance
        /// and keeps the event args.
        /// </summary>
        private void OnOptPriceProgress(object sender, OptPriceCalcProgressEventArgs e)
        {
            EventHandler<OptPriceCalcProgressEventArgs> handler = OptPriceProgress;
            if (handler != null)
                handler(this, e);
        }

        #endregion

        /// <summary>
        /// Removes the invoice-level remains snapshots stored by SaveLoadedRemains, so the next
        /// calculation for this invoice reloads remains from the live table.
        /// </summary>
        public static void OptPriceDeleteCachedInvoiceRemains(Guid idInvoiceGlobal)
        {
            CustomDataService.ExecStoredProc("USP_OPT_PRICE_DELETE_SAVED_INVOICE_GOODS_REMAINS",
                                             CustomDataService.CreateSqlParameter("@id_invoice_global", SqlDbType.UniqueIdentifier, idInvoiceGlobal))
                .AsNonQuery();
        }

        /// <summary>
        /// Reads the system option as XML and returns the enabled attribute of the root element
        /// named value; for example, an option value of &lt;value enabled="true"/&gt; yields true.
        /// </summary>
        private static bool IsGardeliaCreateRevaluationOptPriceOnInvoiceProcEnabled()
        {
            var optValue = SysOption.GetValue("GARDELIA_CREATE_REVALUATION_OPT_PRICE_ON_INVOICE_PROC_2");
            var valueXmlDocument = new XmlDocument();
            valueXmlDocument.LoadXml(optValue);
            var valueXmlNode = valueXmlDocument.SelectSingleNode("value");
            var enabledAttribute = valueXmlNode.Attributes["enabled"];
            return Boolean.Parse(enabledAttribute.Value);
        }

        /// <summary>
        /// Second stage of the merge, run per invoice rather than per line. It repeats the licence
        /// and option checks because it is static and cannot use the instance caches.
        /// </summary>
        public static void OptPriceCreateRevaluationFromInvoiceRemains(Guid idInvoiceGlobal)
        {
            bool licensed =
                ralraRex.MetaData.LicenseChecker.TryModuleLicensed(ralraRex.MetaData.LicensedModules.Gardelia);
            if (!licensed)
                return;

            // With the option off, no stored remains are read and no revaluation documents are
            // created.
            bool priceUpdate = IsGardeliaCreateRevaluationOptPriceOnInvoiceProcEnabled();
            if (!priceUpdate)
                return;

            // The stored procedure returns one row per saved invoice line; the loader turns each
            // row's blob into an array of changed items.
            var loader = new InvoiceRemainsForRevaluationLoader();
            CustomDataService.ExecStoredProc("USP_OPT_PRICE_LOAD_INVOICE_REMAINS_FOR_REVALUATION",
                                             CustomDataService.CreateSqlParameter("@id_invoice_global", SqlDbType.UniqueIdentifier, idInvoiceGlobal))
                .AsCustomDataServiceReader(loader);

            // Flattens the per-line arrays into one list, in reader order, so the procedure
            // receives a single XML document of ITEM elements.
            List<OptPriceItem> changedItemsCollection = new List<OptPriceItem>();
            foreach (var item in loader.Collection)
            {
                foreach (var item1 in item)
                {
                    changedItemsCollection.Add(item1);
                }
            }
            
            // Passes the serialized XML together with the invoice id; the documents themselves are
            // built by the stored procedure.
            CustomDataService.ExecStoredProc("USP_OPT_PRICE_CREATE_REVALUATION_DOCUMENTS",
                                             CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.NText, ObjectXmlSerializer.ToXml(changedItemsCollection, "ITEM").InnerXml),
                                             CustomDataService.CreateSqlParameter("@ID_INVOICE_GLOBAL", SqlDbType.UniqueIdentifier, idInvoiceGlobal)).AsNonQuery();
        }

        /// <summary>
        /// Collects, per result row, the OptPriceItem array that SaveRemainsForRevaluation stored
        /// for one invoice line.
        /// </summary>
        private class InvoiceRemainsForRevaluationLoader : ICustomDataServiceReader
        {
            private readonly List<OptPriceItem[]> _collection = new List<OptPriceItem[]>();

            public List<OptPriceItem[]> Collection
            {
                get { return _collection; }
            }
            #region ICustomDataServiceReader

            /// <summary>
            /// Reads every row of the result and expects the blob in column index 1; each blob is
            /// deserialized with FromBytes.
            /// </summary>
            public void Read(object sender, SqlDataReaderEventArgs e)
            {
                while (e.Reader.Read())
                {
                    byte[] bytes = (byte[]) e.Reader.GetValue(1);
                    OptPriceItem[] array = FromBytes(bytes);
                    _collection.Add(array);
                }
            }

            #endregion
        }

        /// <summary>
        /// Stores this line's changed remains under both the invoice and the invoice-line id, so a
        /// line that is recalculated has its own entry, keyed by that id.
        /// </summary>
        private void SaveRemainsForRevaluation(Guid idInvoiceGlobal, Guid idInvoiceItemGlobal, OptPriceItem[] changed)
        {
            byte[] bytes = ToBytes(changed);
            CustomDataService.ExecStoredProc("USP_OPT_PRICE_SAVE_INVOICE_REMAINS_FOR_REVALUATION",
                                             CustomDataService.CreateSqlParameter("@id_invoice_global",
                                                                                  SqlDbType.UniqueIdentifier,
                                                                                  idInvoiceGlobal),
                                             CustomDataService.CreateSqlParameter("@id_invoice_item_global",
                                                                                  SqlDbType.UniqueIdentifier,
                                                                                  idInvoiceItemGlobal),
                                             CustomDataService.CreateSqlParameter("@remains", SqlDbType.Image,
                                                                                  bytes.Length, bytes)).AsNonQuery();
        }

        /// <summary>
        /// Reverses ToBytes: deserializes a binary-formatted OptPriceItem array and casts the
        /// result to that type.
        /// </summary>
        public static OptPriceItem[] FromBytes(byte[] bytes)
        {
            using (MemoryStream ms = new MemoryStream(bytes))
            {
                BinaryFormatter bf = new BinaryFormatter();
                object res = bf.Deserialize(ms);
                return (OptPriceItem[]) res;
            }
        }

        /// <summary>
        /// Serializes the array with BinaryFormatter and returns the stream's underlying buffer for
        /// storage as an image parameter.
        /// </summary>
        private byte[] ToBytes(OptPriceItem[] remains)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(ms, remains);
                ms.Seek(0, SeekOrigin.Begin);
                return ms.GetBuffer();
            }
        }

        /// <summary>
        /// Reads the remains snapshot saved for this invoice and goods; a null scalar, meaning no
        /// snapshot, comes back as an empty array.
        /// </summary>
        private OptPriceItem[] LoadSavedRemains(Guid idInvoiceGlobal, long idGoods)
        {
            object bytes = CustomDataService.ExecStoredProc("USP_OPT_PRICE_LOAD_SAVED_INVOICE_GOODS_REMAINS",
                                                            CustomDataService.CreateSqlParameter("@id_invoice_global",
                                                                                                 SqlDbType.UniqueIdentifier,
                                                                                                 idInvoiceGlobal),
                                                            CustomDataService.CreateSqlParameter("@id_goods",
                                                                                                 SqlDbType.BigInt,
                                                                                                 idGoods)).AsScalar();
            // An empty array here makes GetRemains fall back to the live remains table.
            if (bytes == null)
                return new OptPriceItem[0];

            return FromBytes((byte[]) bytes);
        }

        /// <summary>
        /// Loads the current remains for the goods from the database through the generic loader,
        /// one OptPriceItem per row.
        /// </summary>
        private OptPriceItem[] LoadRemains(long idGoods)
        {
            return CustomDataService.ExecStoredProc("USP_OPT_PRICE_LOAD_GOODS_REMAINS",
                                                    CustomDataService.CreateSqlParameter("@id_goods", SqlDbType.BigInt,
                                                                                         idGoods))
                .AsCustomDataServiceReader<GenericCollectionDataLoader<OptPriceItem>>().Collection.ToArray();
        }

        /// <summary>
        /// Saves the freshly loaded remains as the invoice snapshot, so later calculations for this
        /// invoice start from the same remains even if the live table changes.
        /// </summary>
        private void SaveLoadedRemains(Guid idInvoiceGlobal, long idGoods, OptPriceItem[] remains)
        {
            byte[] bytes = ToBytes(remains);

            CustomDataService.ExecStoredProc("USP_OPT_PRICE_SAVE_LOADED_INVOICE_GOODS_REMAINS",
                                             CustomDataService.CreateSqlParameter("@id_invoice_global",
                                                                                  SqlDbType.UniqueIdentifier,
                                                                                  idInvoiceGlobal),
                                             CustomDataService.CreateSqlParameter("@id_goods", SqlDbType.BigInt,
                                                                                  idGoods),
                                             CustomDataService.CreateSqlParameter("@remains", SqlDbType.Image,
                                                                                  bytes.Length, bytes)).AsNonQuery();
        }

        /// <summary>
        /// Resolves remains in three tiers: the per-instance cache, then the invoice snapshot, then
        /// the live table, saving the live result as the new snapshot.
        /// </summary>
        private OptPriceItem[] GetRemains(long idGoods)
        {
            // The cache is keyed only by goods id, so two lines with the same goods receive the
            // same array instance; CloneArray keeps the calculator from changing it.
            if (!_optPriceItemRemainsCacheByGoods.ContainsKey(idGoods))
            {
                OptPriceItem[] items = LoadSavedRemains(((INVOICE) environment).ID_INVOICE_GLOBAL, idGoods);
                // An empty live result is still saved and cached, so that goods will not query the
                // live table again on this instance.
                if (items.Length == 0)
                {
                    items = LoadRemains(idGoods);
                    SaveLoadedRemains(((INVOICE) environment).ID_INVOICE_GLOBAL, idGoods, items);
                }
                _optPriceItemRemainsCacheByGoods.Add(idGoods, items);
            }
            return _optPriceItemRemainsCacheByGoods[idGoods];
        }

        /// <summary>
        /// Copies the recalculated prices of the line's own item back onto the invoice line.
        /// </summary>
        private void SyncOptPriceItem(OptPriceItem item)
        {
            var pricingItem = (INVOICE_ITEM) this.pricingItem;
            // A negative retail markup marks the line as skipped and leaves every price unchanged.
            if (item.RetailAdprice < 0)
            {
                pricingItem.IsOptPriceCalculationSkipped = true;
                return;
            }

            // Quantity, supplier, retail, VAT and sum fields are copied back; register price,
            // numerator, denominator and the ids set in CreateOptPriceItem are not.
            pricingItem.QUANTITY = item.Quantity;
            pricingItem.PRODUCER_PRICE = item.ProducerPrice;
            pricingItem.VAT = item.Vat;
            pricingItem.SUPPLIER_ADPRICE = item.SupplierAdprice;
            pricingItem.SUPPLIER_PRICE = item.SupplierPrice;
            pricingItem.SUPPLIER_VAT = item.SupplierVat;
            pricingItem.SUPPLIER_VAT_PER_UNIT = item.SupplierVatPerUnit;
            pricingItem.SUPPLIER_PRICE_VAT = item.SupplierPriceVat;
            pricingItem.SUPPLIER_SUM = item.SupplierSum;
            pricingItem.SUPPLIER_VAT_SUM = item.SupplierVatSum;
            pricingItem.SUPPLIER_SUM_VAT = item.SupplierSumVat;
            pricingItem.RETAIL_ADPRICE = item.RetailAdprice;
            pricingItem.RETAIL_PRICE = item.RetailPrice;
            pricingItem.RETAIL_VAT = item.RetailVat;
            pricingItem.RETAIL_PRICE_VAT = item.RetailPriceVat;
            pricingItem.RETAIL_SUM = item.RetailSum;
            pricingItem.RETAIL_VAT_SUM = item.RetailVatSum;
            pricingItem.RETAIL_SUM_VAT = item.RetailSumVat;
        }

        /// <summary>
        /// Snapshots the current line's quantities, prices, VAT, sums and ratios, plus the pricing
        /// model, wholesale model, goods, store, supplier and contract ids that
        /// PricingCalculatorOptPrice needs.
        /// </summary>
        private OptPriceItem CreateOptPriceItem(long idPricingModelOptPrice)
        {
            var item = new OptPriceItem
                           {
                               Quantity = ((INVOICE_ITEM) pricingItem).QUANTITY,
                               RegisterPrice = ((INVOICE_ITEM) pricingItem).REGISTER_PRICE,
                               ProducerPrice = ((INVOICE_ITEM) pricingItem).PRODUCER_PRICE,
                               Vat = ((INVOICE_ITEM) pricingItem).VAT,
                               SupplierAdprice = ((INVOICE_ITEM) pricingItem).SUPPLIER_ADPRICE,
                               SupplierPrice = ((INVOICE_ITEM) pricingItem).SUPPLIER_PRICE,
                               SupplierVat = ((INVOICE_ITEM) pricingItem).SUPPLIER_VAT,
                               SupplierVatPerUnit = ((INVOICE_ITEM) pricingItem).SUPPLIER_VAT_PER_UNIT,
                               SupplierPriceVat = ((INVOICE_ITEM) pricingItem).SUPPLIER_PRICE_VAT,
                               SupplierSum = ((INVOICE_ITEM) pricingItem).SUPPLIER_SUM,
                               SupplierVatSum = ((INVOICE_ITEM) pricingItem).SUPPLIER_VAT_SUM,
                               SupplierSumVat = ((INVOICE_ITEM) pricingItem).SUPPLIER_SUM_VAT,
                               RetailAdprice = ((INVOICE_ITEM) pricingItem).RETAIL_ADPRICE,
                               RetailPrice = ((INVOICE_ITEM) pricingItem).RETAIL_PRICE,
                               RetailVat = ((INVOICE_ITEM) pricingItem).RETAIL_VAT,
                               RetailPriceVat = ((INVOICE_ITEM) pricingItem).RETAIL_PRICE_VAT,
                               RetailSum = ((INVOICE_ITEM) pricingItem).RETAIL_SUM,
                               RetailVatSum = ((INVOICE_ITEM) pricingItem).RETAIL_VAT_SUM,
                               RetailSumVat = ((INVOICE_ITEM) pricingItem).RETAIL_SUM_VAT,
                               Numerator = ((INVOICE_ITEM) pricingItem).NUMERATOR,
                               Denominator = ((INVOICE_ITEM) pricingItem).DENOMINATOR,
                               MaxPriceSal = ((INVOICE_ITEM) pricingItem).MAX_PRICE_SAL,
                               Important = ((INVOICE_ITEM) pricingItem).IMPORTANT,
                               IdPricingModel = _modelId,
                               IdPricingModelOptPrice = idPricingModelOptPrice,
                               IdGoods = ((INVOICE_ITEM) pricingItem).ID_GOODS,
                               IdStore = ((INVOICE) environment).ID_STORE,
                               IdSupplier = ((INVOICE) environment).ID_CONTRACTOR_SUPPLIER,
                               IdGosContractGoods = ((INVOICE_ITEM) pricingItem).ID_GOS_CONTRACT_GOODS
                           };
            return item;
        }

        /// <summary>
        /// Looks up the wholesale pricing model of a store once per instance and reuses it for
        /// every later line on that store.
        /// </summary>
        private long GetPricingModelOptPrice(long idStore)
        {
            if (!_pricingModelOptPriceCacheByStore.ContainsKey(idStore))
            {
                _pricingModelOptPriceCacheByStore.Add(idStore, LoadPricingModelOptPrice(idStore));
            }
            return _pricingModelOptPriceCacheByStore[idStore];
        }

        /// <summary>
        /// Reads id_pricing_model_opt_price for the store; the value is read through Utils.GetLong,
        /// and a zero result is treated as no wholesale model.
        /// </summary>
        private long LoadPricingModelOptPrice(long idStore)
        {
            return Utils.GetLong(CustomDataService.ExecText(@"select id_pricing_model_opt_price from store where id_store=@id_store",
                              CustomDataService.CreateNullableSqlParameter("@id_store", SqlDbType.BigInt, idStore)).AsScalar());
        }

        /// <summary>
        /// Looks up the assortment plan position through the supplier variant, passing the invoice
        /// supplier as the supplier id.
        /// </summary>
        protected override IAssortmentPlanPosition GetApPos(long id_goods, long id_contractor)
        {
            return base.GetApPosSupplier(id_goods, id_contractor, IdSupplier);
        }
    }

    /// <summary>
    /// Variant that sources the supplier-price percentage, reference retail price and markup from
    /// sample pricing parameters.
    /// </summary>
    public class InvoiceItemCalculatorEx : InvoiceItemCalculator
    {
        public InvoiceItemCalculatorEx(long modelId, ILinkedPricingModels linkedPricingModels)
            : base(modelId, linkedPricingModels)
        {
        }

        /// <summary>
        /// Delegates the percentage lookup for the store, goods and supplier price with VAT to
        /// PRICING_MODEL_SAMPLE_PARAMETERS_BL.
        /// </summary>
        public override decimal? GetPercentPriceSup(long idStore, long idGoods, decimal supplierPriceVat)
        {
            var priceSuplPercentLoader = new PRICING_MODEL_SAMPLE_PARAMETERS_BL();
            return priceSuplPercentLoader.GetPercentPriceSup(idStore, idGoods, supplierPriceVat);
        }

        /// <summary>
        /// Returns PRICE_SAL of the first sample-parameter row for the store and goods, or 0 when
        /// none exist.
        /// </summary>
        public override decimal GetLastRetailPrice(LAST_LOT_INFO lastLotInfo, long idStore, long idGoods)
        {
            lastLotInfo.GetPriceSal();
            var lastSelectedPricingModelInfo = new PRICING_MODEL_SAMPLE_PARAMETERS_BL();
            var sampleParametersObritix = lastSelectedPricingModelInfo.LoadSampleParameters(idStore, idGoods);
            // Covers both a null result and an empty sequence; only the first row is used when
            // several exist.
            if (sampleParametersObritix != null && sampleParametersObritix.Any())
            {
                return sampleParametersObritix.FirstOrDefault().PRICE_SAL;
            }

            return 0;
        }

        /// <summary>
        /// Used when the supplier price falls outside its range: range checking is switched off
        /// and, when sample parameters exist, their markup percent replaces the entry named ПРНац.
        /// </summary>
        public override void CalcByLastPriceSupOutRange(ref string retailPriceChangeReason, ref decimal retailPrice)
        {
            // Set before the lookup, so range checking stays off even when no sample parameters
            // are found and the reason text is left as it was.
            InRange = ERangeType.NoCheck;
            var lastSelectedPricingModelInfo = new PRICING_MODEL_SAMPLE_PARAMETERS_BL();
            var sampleParametersObritix = lastSelectedPricingModelInfo.LoadSampleParameters(IdStore, IdGoods);
            if (sampleParametersObritix != null && sampleParametersObritix.Any())
            {
                var sampleParameters = sampleParametersObritix.FirstOrDefault();
                // The value is written first and then passed to validateProc, so the entries that
                // depend on it are recalculated from the sample markup.
                entries.Find("ПРНац").Value = sampleParameters.ADPRICE_PERCENT;
                // пересчитываем значения в зависимости от поведения реестра
                entries.validateProc(sampleParameters.ADPRICE_PERCENT, entries.Find("ПРНац"));
                retailPriceChangeReason = "Применен коридор по оптовой цене с учетом эталонной наценки";
            }
        }

        /// <summary>
        /// Used when the supplier price is within range: the reference retail price passed in
        /// replaces the computed retail price, and a fixed reason text is recorded.
        /// </summary>
        public override void CalcByLastPriceSupInRange(ref string retailPriceChangeReason, LAST_LOT_INFO lastLotInfo, ref decimal retailPrice, decimal lastRetailPrice)
        {
            InRange = ERangeType.InRange;
            // The lastLotInfo argument is not read here; only lastRetailPrice decides the result.
            retailPrice = lastRetailPrice;

            retailPriceChangeReason = "Использовано значение эталонной розничной цены";
        }
    }
}
