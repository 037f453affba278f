using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using System.Text.RegularExpressions;
using ralraRex.ARMCacheManager;
using ralraRex.ARMCacheManager.Interfaces;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMBusinessLogic.Caches;
using ralraRex.ARMBusinessLogic.Caches.StocksCaches;
using ralraRex.ARMBusinessLogic.RetailRecipe;
using ralraRex.ARMCasherNew.Properties;
using ralraRex.ARMUtils;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.Kiz.Extensions.Caches;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Подбор партии
    /// </summary>
    public class LotSelector
    {
        /// <summary>
        /// Текущий фильтр
        /// </summary>
        public FilterLot FilterLot { set; get; }
        
        // тута у нас наборЧЕКО-ПАРТИЙ - ибо нефиг слать с каждым фильтрованием
        private IEnumerable<STOCK_DETAIL> _list = new List<STOCK_DETAIL>();

        // тута наборЧЕКО-ПАРТИЙ по маске внешнего штрихкода
        private IEnumerable<STOCK_DETAIL> _lotsByExternalBarcodeList = new List<STOCK_DETAIL>();

        private string _mask = String.Empty;
        private string _maskPrev = String.Empty;        
        private bool _internalBarcode;
        private bool _checkFindSub;
        // Показывать все партии товаров с учетом остатков
        private bool _checkShowAllRemains;
        // Показывать только те партии, которые имеют остаток
        private bool _checkShowRemainingOnly = true;
        // дата и время запроса
        private DateTime _stockQueryStart;        
        // запрошенная дата и время получения данных о наборЧЕКО-ПАРТИЙ
        private DateTime _stockQueryEnd;

        // Используемый чек
        private CHEQUE _cheque;

        private readonly ScanningCache _scanningCache = new ScanningCache();

        /// <summary>
        /// Конструктор
        /// </summary>
        public LotSelector()
        {
            FilterLot = new FilterLot(LotType.EAN, false);
        }

        /// <summary>
        /// Номер рецепта на льготу указанным в чеке срок действия рецепта
        /// </summary>
        public string LgotaRecipeSeriaNumber { get; set; }

        /// <summary>
        /// Дата продажи льготного рецепта на льготу указанным в чеке срок действия рецепта
        /// </summary>
        public DateTime LgotaRecipeSaleDate { get; set; }

        /// <summary>
        /// Маска
        /// </summary>
        public string Mask
        {
            get { return _mask; }
            set
            {
                // Any value that differs from MaskPrev clears it, so RefreshList(false) skips the
                // query only while the mask still equals the last searched one and is not empty.
                // Example: after searching "4601", setting "4601" again keeps MaskPrev and the
                // repeat call returns early; setting "460" clears it and forces a query.
                if (_maskPrev != value) _maskPrev = String.Empty;
                _mask = value;
            }
        }

        /// <summary>
        /// Предыдущая маска
        /// </summary>
        public string MaskPrev
        {
            get { return _maskPrev; }
            set { _maskPrev = value; }
        }

        /// <summary>
        /// Установка фильтра от клиента + запрос на перефильтрацию
        /// </summary>
        /// <param name="filter"></param>
        public void SetFilter(string filter, CHEQUE cheque, long? idGoods = null, RetailRecipeSelectLotInfo retailRecipeSelectLotInfo = null)
        {
            Mask = filter;
            _cheque = cheque;
            LgotaRecipeSeriaNumber = _cheque == null ? null : _cheque.LGOTA_RECIPE_SERIA_NUMBER;
            LgotaRecipeSaleDate = _cheque == null ? DateTime.MinValue : _cheque.LgotaRecipeSaleDate;
            RetailRecipeSelectLotInfo = retailRecipeSelectLotInfo;
            // With idGoods only the stock cache is read and RefreshList is not called, so List is
            // not cleared first.
            if (idGoods.HasValue)
                RefreshGoodsDayList(idGoods);
            else
                RefreshList();
        }


        /// <summary>
        /// Флаг внутреннего штрихкода введенной маски
        /// </summary>
        public bool InternalBarcode
        {
            get { return _internalBarcode; }
            set { _internalBarcode = value; }
        }

        /// <summary>
        /// Результат - СПИСОК НАБОР    C   Б  и  П И
        /// </summary>
        public IEnumerable<STOCK_DETAIL> List
        {
            get { return _list; }
            set
            {
                _list = value;
                // Both List and LotsByExternalBarcodeList raise the same ListChanged event,
                // carrying the new value.
                OnListChanged(new ListChangedArgs(value));
            }
        }

        /// <summary>
        ///  Результат - СПИСОК НАБОРОВ  C о б с т в е н но С  Б  и  П  И и Л И
        /// </summary>
        public IEnumerable<STOCK_DETAIL> LotsByExternalBarcodeList
        {
            get { return _lotsByExternalBarcodeList; }
            set
            {
                _lotsByExternalBarcodeList = value;
                OnListChanged(new ListChangedArgs(value));
            }
        }

        /// <summary>
        /// Флаг наличия данных наборЧЕКО-ПАРТИЙ
        /// </summary>
        public bool HasResults
        {
            get
            {
                // Either list counts, so results from the external-barcode search alone make this
                // true.
                return (List != null && List.Any()) || (LotsByExternalBarcodeList != null && LotsByExternalBarcodeList.Any());
            }
        }

        /// <summary>
        /// Результат - С  Б  и  П  И
        /// </summary>
        public STOCK_DETAIL CurrentStockDetail { get; set; }

        /// <summary>
        /// Флаг поиска по подстроке
        /// </summary>
        public bool CheckFindSub
        {
            get { return _checkFindSub; }
            set
            {
                _checkFindSub = value;
            }
        }

        /// <summary>
        /// Показывать все партии
        /// </summary>
        public bool CheckShowAllRemains
        {
            get { return _checkShowAllRemains; }
            // Setting the flag runs a full query at once, even when the value is unchanged.
            set { _checkShowAllRemains = value; RefreshList(); }
        }

        /// <summary> 
        /// Возможность показать только партии с остатком 
        /// </summary>
        public bool CheckShowRemainingOnly
        {
            get { return _checkShowRemainingOnly; }
            // Setting the flag runs a full query at once, even when the value is unchanged.
            set { _checkShowRemainingOnly = value; RefreshList(); }
        }

        /// <summary>
        /// Дата и время запроса
        /// </summary>
        public DateTime StockQueryStart
        {
            get
            {
                return _stockQueryStart;
            }
        }

        /// <summary>
        /// Дата и время ответа
        /// </summary>
        public DateTime StockQueryEnd
        {
            get
            {
                return _stockQueryEnd;
            }
        }

        /// <summary>
        /// Событие обновления спика
        /// </summary>
        public event EventHandler<ListChangedArgs> ListChanged;

        private void OnListChanged(ListChangedArgs e)
        {
            if (ListChanged != null)
                ListChanged(this, e);
        }

        /// <summary>
        /// Фильтрация (пытаемся обновить список перфильтрацией)
        /// </summary>
        public void RefreshList(bool fullRefresh = true)
        {
            // это типа, если мы приняли штрих и не НАДО!!! обновляться
            if (!fullRefresh && MaskPrev == Mask && MaskPrev != string.Empty) return;

            // Both lists are emptied first, so ListChanged fires twice with empty lists before any
            // result arrives. MaskPrev is reset so that a failed or unparsed search never counts
            // as already done.
            List = new List<STOCK_DETAIL>();
            LotsByExternalBarcodeList = new List<STOCK_DETAIL>(); 
            MaskPrev = string.Empty;

            InternalBarcode = false;

            // время начала запроса про наборЧЕКО - ПАРТИЙ
            _stockQueryStart = DateTime.Now;

            // Null Params send null XML instead of an empty parameter set.
            string xmlParams = Params == null ? null : Params.ToXml().InnerXml;

            // определияем по установленному ТТ в запрошенных ранее наборЧЕКО - ПАРТИЙ(жесткая привязка)
            int selectedIdStore = _cheque == null ? 0 : _cheque.CHEQUE_ITEMS.Select(ci => ci.ID_STORE).FirstOrDefault();

            // selectedIdStore is the store of the first cheque line, or 0 when there is no cheque
            // or it has no lines.
            var bl = new STOCK_DETAIL_BL();

            RetailRecipeSelectLotInfo retailRecipeSelectLotInfo = RetailRecipeSelectLotInfo;

            switch (StringTypeDetector.GetStringType(Mask))
            {
                case StringType.Numeric://если штриход...
                    {
                        // "*" and "?" become "%" and "_", and CheckFindSub adds a leading "%", so
                        // "46*1?" becomes "%46%1_". The barcode query below swaps only "*".
                        string goodsNameMask = (CheckFindSub ? "%" : "") + Mask.Replace("*", "%").Replace("?", "_");
                        // With EAN-128 on and a non-blank mask, the barcode match is tried first
                        // and the name match only as a fallback; otherwise only the name is
                        // searched.
                        if (AppConfigurator.UseEAN128 && !string.IsNullOrEmpty(Mask.Trim()))
                        {
                            // сначала по маске штрихкода ищем наборЧЕКО - ПАРТИЙ
                            List = bl.List(null, 0, Mask.Replace("*", "%"),null,
                                LgotaRecipeSeriaNumber, LgotaRecipeSaleDate, retailRecipeSelectLotInfo, CheckShowAllRemains, xmlParams, selectedIdStore, CheckShowRemainingOnly);
                            // MaskPrev is set after the barcode query and before the name
                            // fallback, so a repeat of the same mask with fullRefresh false runs
                            // neither query.
                            MaskPrev = Mask;

                            // если не нашли - по маске названия ищем
                            if (!List.Any())
                            {
                                ArmSecurityManager.OperationPermitionValidation(ArmSecurityOperation.DebugMode);

                                List = bl.List(goodsNameMask, 0, null, null,
                                    LgotaRecipeSeriaNumber, LgotaRecipeSaleDate, retailRecipeSelectLotInfo, CheckShowAllRemains, xmlParams, selectedIdStore, CheckShowRemainingOnly);
                            }
                        }
                        else
                        {
                            // если не учитывать штрихкодов вообще - ищем только по маске названия
                            
                            ArmSecurityManager.OperationPermitionValidation(ArmSecurityOperation.DebugMode);

                            List = bl.List(goodsNameMask, 0, null, null,
                                LgotaRecipeSeriaNumber, LgotaRecipeSaleDate,
                                retailRecipeSelectLotInfo, CheckShowAllRemains, xmlParams, selectedIdStore, CheckShowRemainingOnly);
                            MaskPrev = Mask;
                        }

                        //If code is barcode serch by cache
                        if (!List.Any())
                        {
                            // This is the last resort, and it does nothing unless stock caching is
                            // enabled.
                            ArticleCacheSelector(bl, Mask, xmlParams);
                        }
                    }
                    break;
                case StringType.Text://если наименование
                    {
                        // Text goes through the goods name mask argument, and
                        // CheckShowAllRemains is not applied here.
                        List = bl.List(Mask.Replace("*", "%").Replace("?", "_"), 0, null, null, LgotaRecipeSeriaNumber,
                            LgotaRecipeSaleDate, retailRecipeSelectLotInfo, false, xmlParams, selectedIdStore, CheckShowRemainingOnly);
                        MaskPrev = Mask;

                        //если нет вхождения по наименованию, то ищем по штриху и если нашли подставляем в название
                        if (List.Any())
                        {
                            // InternalBarcode ends true only when every found lot's
                            // INTERNAL_BARCODE matches the strict pattern for the mask; the first
                            // mismatch ends the check.
                            var guidMask = StringTypeDetector.GetHardSearchPattern(Mask);
                            var hardTestBarcode = new Regex(guidMask);
                            InternalBarcode = true;
                           
                            foreach (var stockDetail in List)
                            {
                                if (!hardTestBarcode.IsMatch(stockDetail.INTERNAL_BARCODE))
                                {
                                    InternalBarcode = false;
                                    break;
                                }
                            }
                        }
                        else if (!List.Any())
                        {
                            //Поиск производится строго по штрихкоду
                            if (!LotsByExternalBarcodeList.Any())
                                    //если пусто то обновляем список штрихкодов
                                    LotsByExternalBarcodeList = bl.List(null, 0, Mask, null,
                                        LgotaRecipeSeriaNumber, LgotaRecipeSaleDate,
                                        retailRecipeSelectLotInfo, 1, false, Guid.Empty, xmlParams, selectedIdStore,
                                        CheckShowRemainingOnly, true);

                            //If code is barcode serch by cache
                            if (!LotsByExternalBarcodeList.Any())
                            {
                                // The cache result lands in List, not in
                                // LotsByExternalBarcodeList.
                                ArticleCacheSelector(bl, Mask, xmlParams);
                            }
                            MaskPrev = Mask;
                        }
                    }
                    break;
                case StringType.Number://если число т.е. по коду товара
                    {
                        ArmSecurityManager.OperationPermitionValidation(ArmSecurityOperation.SearchByGoodsCode);

                        string decSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                        // Both "." and "," become the current culture's decimal separator, so
                        // "12.5" and "12,5" parse alike. If parsing fails, List stays empty and
                        // MaskPrev stays cleared.
                        string maskWithCultureInfoUsed = Mask.Replace(".", decSeparator).Replace(",", decSeparator);
                        decimal idGoods;
                        if (Decimal.TryParse(maskWithCultureInfoUsed, out idGoods))
                        {
                            List = bl.List(null, idGoods, null, null, LgotaRecipeSeriaNumber, LgotaRecipeSaleDate, retailRecipeSelectLotInfo,
                                CheckShowAllRemains, xmlParams, selectedIdStore, CheckShowRemainingOnly);
                            MaskPrev = Mask;
                        }
                    }
                    break;

                // Every "~" is stripped before the lookup. Results go to
                // LotsByExternalBarcodeList, and List stays empty.
                case StringType.ExBarcode://Если спец. штрихкод от торг. средств

                    //Поиск производится строго по своему штрихкоду
                    if (!LotsByExternalBarcodeList.Any())
                        //если пусто то обновляем список штрихкодов
                        LotsByExternalBarcodeList = bl.List(null, 0, null, Mask.Replace("~", ""),
                            LgotaRecipeSeriaNumber, LgotaRecipeSaleDate,
                            retailRecipeSelectLotInfo, false, xmlParams, selectedIdStore, CheckShowRemainingOnly);
                    MaskPrev = Mask;
                    break;
                    
                case StringType.BoxBarcode:
                {
                    List = bl.List(null, 0, null, null, LgotaRecipeSeriaNumber, LgotaRecipeSaleDate,
                        retailRecipeSelectLotInfo, CheckShowAllRemains, xmlParams, selectedIdStore, CheckShowRemainingOnly);
                    MaskPrev = Mask;
                    break;
                }
                case StringType.KiZ: 
                {
                    // The corrected mark is replaced by its GTIN_SGTIN when the scanning cache
                    // resolves it; otherwise the corrected mark itself is searched.
                    string scannedMark = GTINUtilsEx.KizCorrect(Kz.UI, Mask);
                    KizItem kizItem = _scanningCache.ResolveKiz(scannedMark);
                    scannedMark = kizItem == null ? scannedMark : kizItem.GTIN_SGTIN;
                        
                    //По Гтин и Маске находим на остатках одну дату с лучшим сроком хранения
                    
                    //2 - Только для обмена
                    List = bl.List(null, 0, scannedMark, null, LgotaRecipeSeriaNumber, LgotaRecipeSaleDate,
                        retailRecipeSelectLotInfo, 2, CheckShowAllRemains,
                        Guid.Empty, xmlParams, selectedIdStore, CheckShowRemainingOnly, true);
                    MaskPrev = Mask;
                    break;
                }
            }

            // This is set only after the queries return. If one throws, StockQueryEnd keeps its
            // previous value while StockQueryStart is already new.
            _stockQueryEnd = DateTime.Now;
        }
        /// <summary>
        /// Составление списка лотов товара на текущий день с помощью кэшированной информации по остаткам
        /// </summary>
        public void RefreshGoodsDayList(long? idGoods)
        {
            Dictionary<Guid, STOCK_DETAIL> stockCacheDictionary = new StocksCache(new MemoryCacheManager(MemoryCache.Default)).GetCache();
            // When the cache holds no lot of this goods, or idGoods is null, List keeps its old
            // content. The check accepts any lot of the goods, but only lots with ACCESSIBLE above
            // zero are kept, so List can end up empty.
            if (stockCacheDictionary.Any(x => x.Value.ID_GOODS == idGoods && idGoods.HasValue))
            {
                // List holds an unevaluated LINQ query, so each enumeration filters the dictionary
                // again.
                List = stockCacheDictionary.Where(x => x.Value.ID_GOODS == idGoods && idGoods.HasValue && x.Value.ACCESSIBLE > 0).Select(x => x.Value);
            }
        }

        private void ArticleCacheSelector(STOCK_DETAIL_BL stockBl, string mask, string xmlParams)
        {
            if (AppConfigurator.EnableStockCaching == false) return;

            // определияем по установленному ТТ в запрошенных ранее наборЧЕКО - ПАРТИЙ(жесткая привязка)
            int selectedIdStore = _cheque == null ? 0 : _cheque.CHEQUE_ITEMS.Select(ci => ci.ID_STORE).FirstOrDefault();

            // The mask goes where the extra-barcode search passes its stripped code, and
            // CheckShowAllRemains is ignored. The result overwrites List.
            List = stockBl.List(null, 0, null, mask, LgotaRecipeSeriaNumber, LgotaRecipeSaleDate,
                RetailRecipeSelectLotInfo, false, xmlParams, selectedIdStore, CheckShowRemainingOnly);
        }

        /// <summary>
        /// Текущий открытый продаваемый рецепт
        /// </summary>
        public RetailRecipeSelectLotInfo RetailRecipeSelectLotInfo { get; set; }

        /// <summary>
        /// Проверка на включение в торгуемый ассортимент данного товара в данном подразделении 
        /// Если отказано, выводит сообщение
        /// </summary>
        /// <param name="stockDetail"></param>
        /// <returns></returns>
        public static bool CheckOnlyView(STOCK_DETAIL stockDetail)
        {
            // Returns true when the lot is view-only, after telling the cashier; a null lot gives
            // false.
            if (stockDetail != null && stockDetail.ONLY_VIEW)
            {
                UtilsArm.ShowMessageInformationOK(
                    String.Format(
                        Properties.Resources.MoveGoodOnOtherStore,
                        stockDetail.GOODS_NAME));
                return true;
            }
            return false;
        }
        
        public static bool IsGoodsChooseOnlyByKiz(STOCK_DETAIL stockDetail)
        {
            return false;
        }

        /// <summary>
        /// Очистка такди маски фильтра
        /// </summary>
        public void ClearMask()
        {
            Mask = String.Empty;
            MaskPrev = String.Empty;
        }

        /// <summary>
        /// Дополнительные параметры фильтра
        /// </summary>
        public LotSelectorParams Params { get; set; }
    }
}
