/*
 * Static entry points for serving preferential prescriptions at the till. Input text is
 * classified, either as a "=="-prefixed seria number or as a barcode matched by a BarcodeDecoder
 * format, and turned into a BarcodeRecipe. ProcessRecipeStatus then combines the status from the
 * remote recipe service with the cheque already linked to the recipe in the central database. It
 * either loads that cheque or disassembles and reserves available lots into a new one. Remote
 * calls go through a proxy built from the update host's address and throw, or return a None
 * status, when the host isn't connected. Database work runs stored procedures on the central
 * server.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Caching;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMBusinessLogic.Caches.BarcodesCaches;
using ralraRex.ARMBusinessLogic.Caches.StocksCaches;
using ralraRex.ARMCacheManager;
using ralraRex.ARMCacheManager.Interfaces;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Log;
using ralraRex.CommonEx;
using ralraRex.Hosts;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using Dapper;
using Environment = System.Environment;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Класс для работы со сценариями обмена с льготой
    /// </summary>
    public class LgotaRecipeManager
    {
        /// <summary>
        /// Проверяет является ли текст серийным номером рецепта
        /// </summary>
        /// <param name="text">Текст</param>
        public static bool IsRecipeSeriaNumber(string text)
        {
            // Only the "==" marker is tested. The length check rejects the bare marker, so "=="
            // alone is not a seria number.
            return !string.IsNullOrEmpty(text) && text.StartsWith("==") && text.Length > 2;  // Добавлена проверка в связи с задачей 156 1109, иначе программа принимала любой текст не содержащий евроцифр.
        }

        /// <summary>
        /// Определяет является ли текст штрихкодом рецепта
        /// </summary>
        /// <param name="text">Текст</param>
        /// <returns>Объект, который умеет декодировать штрихкод или null если штрихкод не является штрихкодом рецепта</returns>
        public static BarcodeDecoder IsRecipeBarcode(string text)
        {
            // Decoders are created anew on each call and tried in this order, and the first whose
            // CheckFormat passes wins. For codes starting with "p", the first entry always
            // refuses, and the numbered formats are separated by their version byte. Null or blank
            // text matches none and yields null.
            var decoders = new[]
                {
                    BarcodeDecoder.CreateEvvavo1Decoder(),
                    BarcodeDecoder.CreateFormat8Decoder(),
                    BarcodeDecoder.CreateFormat6Decoder(),
                    BarcodeDecoder.CreateFormat4Decoder(),
                };
            return decoders.FirstOrDefault(d => d.CheckFormat(text));
        }

        /// <summary>
        /// Декодирует текст в виде штрихкода в объект рецепта
        /// </summary>
        /// <param name="text">Текст штрихкода</param>
        /// <param name="decoder">Правило декодирования</param>
        /// <returns>Объект рецепта</returns>
        public static BarcodeRecipe GetRecipeFromBarcode(string text, BarcodeDecoder decoder)
        {
            // Разбиение на подстроки
            var parts = decoder.Decode(text);
            // Получение названий полей из decoder для создания фьюча по умолчанию, дабы решить задачу 156 1189
            var fieldnames = (new List<BarcodeField>(decoder.Fields))
                             .ConvertAll(f => f.Name).ToArray(); 
            // Decode above has already thrown ArgumentException if the code is unrecognised or too
            // short. The field names are passed in the same order as parts.
            switch (decoder.Format)
            {
                case DecoderFormat.Evvavo1:
                    return BarcodeRecipe.CreateEvvavo1Recipe(parts, new BarcodeRecipeFieldMap(fieldnames));
                case DecoderFormat.Format6:
                    return BarcodeRecipe.CreateFormat6Recipe(parts, new BarcodeRecipeFieldMap(fieldnames));
                case DecoderFormat.Format4:
                    return BarcodeRecipe.CreateFormat4Recipe(parts, new BarcodeRecipeFieldMap(fieldnames));
                case DecoderFormat.Format8:
                    return BarcodeRecipe.CreateFormat8Recipe(parts, new BarcodeRecipeFieldMap(fieldnames));
                default:
                    // Every DecoderFormat value has a case, so this branch is reached only by a
                    // value outside the enum.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Декодирует текст в виде серийного номера в объект рецепта
        /// </summary>
        /// <param name="text">Текст</param>
        /// <returns>Объект рецепта</returns>
        public static BarcodeRecipe GetRecipeFromFilter(string text)
        {
            // Text without the marker throws before any splitting.
            if(!IsRecipeSeriaNumber(text))
                throw new ArgumentException("Введенный текст не является штрихкодом рецепта");
            // Removes the two-character "==" marker before splitting; parts[0] and parts[1] go to
            // BarcodeRecipe in that order.
            string number = text.Remove(0, 2);
            string[] parts = LgotaRecipeServiceUtils.SplitSeriaNumber(number);
            return new BarcodeRecipe(parts[0], parts[1]);
        }

        /// <summary>
        /// Определяет является ли фильтр или буфер на клавиатурном сканере рецептом
        /// </summary>
        /// <param name="filter">Фильтр</param>
        /// <param name="keyboardScannerBuffer">Буфер на клавиатурном сканере</param>
        public static LgotaRecipeInputDescription IsLgotaRecipeInput(string filter, string keyboardScannerBuffer)
        {
            // проверка текста на формат серийного номера рецепта
            if (IsRecipeSeriaNumber(filter))
                return new LgotaRecipeInputDescription(LgotaRecipeInput.FilterIsSeriaNumber, null);
            // проверка текста на формат штрихкода рецепта
            var decoder = IsRecipeBarcode(filter);
            // The filter is tried first as a seria number and then as a barcode, and only after
            // that is the scanner buffer tried. A match in the filter wins even when the buffer
            // also holds a recipe barcode.
            if (decoder != null)
                return new LgotaRecipeInputDescription(LgotaRecipeInput.FilterIsRecipeBarcode, decoder);
            // проверка буфера на клавиатурном сканере на формат штрихкода рецепта
            decoder = IsRecipeBarcode(keyboardScannerBuffer);
            if (decoder != null)
                return new LgotaRecipeInputDescription(LgotaRecipeInput.KeyboardScannerBufferIsRecipeBarcode, decoder);
            // LgotaRecipeInput.None means neither text is a recipe, and GetLgotaRecipeFromInput
            // throws for it.
            return new LgotaRecipeInputDescription(LgotaRecipeInput.None, null);
        }

        /// <summary>
        /// Преобразовывает фильтр или буфер на клавиатурном сканере или серийный номер рецепта в объект рецепта
        /// </summary>
        /// <param name="input">Вид ввода</param>
        /// <param name="filter">Фильтр</param>
        /// <param name="keyboardScannerBuffer">Буфер на клавиатурном сканере</param>
        public static BarcodeRecipe GetLgotaRecipeFromInput(LgotaRecipeInputDescription input, string filter, string keyboardScannerBuffer)
        {
            // Dispatches on the kind found by IsLgotaRecipeInput and reuses the decoder it picked,
            // so the caller must pass the same filter and buffer that were classified.
            switch (input.InputType)
            {
                case LgotaRecipeInput.FilterIsSeriaNumber:
                    return GetRecipeFromFilter(filter);
                case LgotaRecipeInput.FilterIsRecipeBarcode:
                    return GetRecipeFromBarcode(filter, input.Decoder);
                case LgotaRecipeInput.KeyboardScannerBufferIsRecipeBarcode:
                    return GetRecipeFromBarcode(keyboardScannerBuffer, input.Decoder);
                default:
                    throw new ArgumentOutOfRangeException("Введенный текст не является рецептом");
            }
        }

        /// <summary>
        /// Загрузить забронированный чек по серийному номеру рецепта
        /// </summary>
        /// <param name="seriaNumber">Серийный номер рецепта</param>
        /// <param name="saleDate"></param>
        /// <param name="idChequeGlobal">Глобальный Id чека, если чека нет или рецепт не хранит его Id, поле будет равно Guid.Empty</param>
        /// <param name="chequeDate"></param>
        /// <returns>Статус рецепта</returns>
        public static LgotaRecipeStatus FindDepositedCheque(string seriaNumber, DateTime saleDate, out Guid idChequeGlobal, out DateTime chequeDate)
        {
            // QueryChequeLocal runs first and sets both out values on every path.
            LgotaRecipeStatus status = QueryChequeLocal(seriaNumber, saleDate, out idChequeGlobal, out chequeDate);
            // The cheque date from the database is kept only when a cheque was found and the
            // status isn't DepositOk; otherwise the caller gets saleDate. Example: with no linked
            // cheque, idChequeGlobal is Guid.Empty and chequeDate equals saleDate.
            if (idChequeGlobal == Guid.Empty ||
                status.Code == LgotaRecipeStatusCode.DepositOk)
            {
                chequeDate = saleDate;
            }
            return status;
        }

        /// <summary>
        /// Проверяет установлен ли сервис для обмена с льготой 
        /// </summary>
        public static bool IsLgotaRecipeServiceInstalled()
        {
            // GetLgotaRecipeServiceSettings throws when the host is not connected; true requires
            // both flags to be set.
            LgotaRecipeServiceSettings settings = GetLgotaRecipeServiceSettings();
            return settings.IsServiceInstalled && settings.RecipeExchange;
        }

        /// <summary>
        /// Обработать статус рецепта
        /// </summary>
        /// <param name="recipe"></param>
        /// <param name="idCashRegister"></param>
        /// <param name="saleDate"></param>
        /// <param name="idModifier"></param>
        /// <returns>Инициализированный чек для выдачи</returns>
        public static CHEQUE ProcessRecipeStatus(BarcodeRecipe recipe, long idCashRegister, DateTime saleDate, Guid idModifier)
        {
            // The remote status is fetched before the local cheque lookup and kept as statusCore.
            // It decides the outcome only when no cheque is linked, and CheckErrCode may still
            // replace it.
            var statusCore = QueryRecipe(recipe.SeriaNumber, saleDate);
            Guid idChequeGlobal;
            DateTime chequeDate;
            LgotaRecipeStatus status = FindDepositedCheque(recipe.SeriaNumber, saleDate, out idChequeGlobal, out chequeDate);
            // From here on, the seria number reported by the local status is used rather than the
            // one read from the recipe.
            string seriaNumber = status.SeriaNumber;
            
            ARMLogger.Debug(string.Format("ProcessRecipeStatus: seriaNumber = {0}, lgotaRecipeStatusCode = {1}, idChequeGlobal = {2}",
                    seriaNumber, status.Code, idChequeGlobal));
            
            // For a recipe reserved at another pharmacy, CheckErrCode asks the cashier. A refusal
            // ends processing with the remote status; agreement replaces statusCore with the
            // status returned after import.
            if (CheckErrCode(ref statusCore, saleDate))
                throw new QueryRecipeException(statusCore); // статус рецепта не обслуживается и пользователь нашей аптекой решил не обслуживать

            // A cheque is already deposited for the recipe. The recipe is checked again, and if
            // the service returns a blocking message the reservation is released before throwing;
            // otherwise the stored cheque is loaded.
            if (status.Code == LgotaRecipeStatusCode.DepositOk)
            {
                status = RecipeCheck(seriaNumber, saleDate);
                if (status != null)  // рецепт за последнее время стал в состояние препятствующее выдачи - нельзя обслужить
                {
                    UnReserve(seriaNumber);
                    throw new QueryRecipeException(status);
                }
                return LoadCheque(idChequeGlobal, idCashRegister, saleDate); // загружаем чек для выдачи
            }

            // With no linked cheque, the remote status takes over. If it reports the same and the
            // barcode carried a full recipe, the recipe is created in the system and its status
            // queried again, which can lead to ReserveOk below.
            if (status.Code == LgotaRecipeStatusCode.ChequeNotLinkedToRecipe)
            {
                status = statusCore;
                if (status.Code == LgotaRecipeStatusCode.ChequeNotLinkedToRecipe && recipe.IsFull)
                {
                    CreateRecipe(recipe);
                    status = QueryRecipe(seriaNumber, saleDate);
                }
            }
            // ReserveOk is the only status that goes on to a cheque here; any other status
            // reaching the end throws QueryRecipeException.
            if (status.Code == LgotaRecipeStatusCode.ReserveOk)
            {
                status = RecipeCheck(seriaNumber, saleDate);
                if(status != null)  // рецепт за последнее время стал в состояние препятствующее выдачи - нельзя обслужить
                  throw new QueryRecipeException(status);

                // уже загружен чек, значит резервировать ничего не нужно, просто отобразить что есть
                if (idChequeGlobal != Guid.Empty)
                  return LoadCheque(idChequeGlobal, idCashRegister, saleDate); // загружаем чек для выдачи

                // чека (кусков других чеков) с товарами, которые должны быть выданы по этому рецепту нет
                // будем резервировать по партиям
                LgotaRecipeAvailable a = GetAvailable(seriaNumber, saleDate, idCashRegister); 
                ARMLogger.Trace(string.Format("GetAvailable() result: Qty={0}, Available={1}",
                  a.Qty, a.Available));
                // Example: Qty 2 with Available 1.5 throws the shortage message, while Qty 0
                // throws the message that no goods could be matched.
                if (a.Qty == 0 || a.Qty > a.Available)
                {
                  throw new NotEnoughQtyException(a, a.Qty == 0
                    ? "Невозможно подобрать товар"
                    : "Недостаточно товара на дату продажи");
                }
                return CreateChequeFromAvailable(seriaNumber, saleDate, idModifier, a, idCashRegister); // получить количество доступного и создать чек для выдачи
            }
            throw new QueryRecipeException(status);
        }
        
        ///  <summary>
        /// Функция проверяет на количество сканаций одного ШК для одного лота рецепта. 
        /// </summary>
        public static bool CanProcessCheckQuantity(string barcode, IList<CHEQUE_ITEM> items, out Guid idLot)
        {
            // idLot stays Guid.Empty on every throw. The method returns true or throws, and never
            // returns false.
            idLot = Guid.Empty;
            var cacheManager = new MemoryCacheManager(MemoryCache.Default);
            var cache = new StocksCache(cacheManager).GetCache();
            // Получаем список idGoods по ШК
            var getWayBL = new ExternalBarcodesCache(cacheManager);
            var barcodesCache = getWayBL.GetCache();
            List<long> idGoodsList;
            // The external barcode cache maps a barcode to goods ids. An unknown barcode, or an
            // empty list for it, throws at once.
            barcodesCache.TryGetValue(barcode, out idGoodsList);
            if (idGoodsList == null || !idGoodsList.Any())
            {
                throw new Exception("Товара с данным ШК не найдено.");
            }

            // Cheque items whose goods are any of the goods sold under this barcode.
            var count = items.Where(x => idGoodsList.Contains(x.ID_GOODS)).ToList();
            
            // Takes the first item in ID_LOT_GLOBAL order that still has unchecked units (QUANTITY
            // above LgotaCheckedQuantity), so repeated scans fill lots in a stable order. Example:
            // items with quantities 2 and 1 and checked counts 2 and 0 give the second item.
            var newCheckPos = count.OrderBy(x => x.ID_LOT_GLOBAL).FirstOrDefault(x => x.QUANTITY > x.LgotaCheckedQuantity);
            // No matching item: the message names the stock entry of the first goods id, or
            // reports that no goods were found when the stock cache has none.
            if (!count.Any())
            {
                var stock = cache.Values.FirstOrDefault(c => c.ID_GOODS == idGoodsList[0]);
                if (stock == null)
                {
                    throw new Exception("Товара с данным ШК не найдено.");
                }

                throw new Exception($"ШК товара, которого нет в рецепте - ЛС {stock.GOODS_NAME} отсутствует в рецепте .");

            } 
            // Every matching item is fully checked, so this scan is one pack too many.
            if (newCheckPos == null)
            {
                throw new Exception($"{count[0].GOODS_NAME}: отсканирована лишняя упаковка.");
            }
            idLot = newCheckPos.ID_LOT_GLOBAL;
            return true;
        }

         /// <summary>
        /// Функция проверяет на на прошли ли все товары проверку, 
        /// </summary>
        public static bool CanProcessPrintChequeAfterCheck(IList<CHEQUE_ITEM> items)
        {
            // When all items come from one store and that store is a FAP, no check is made.
            var stores = items.Select(x => x.ID_STORE).Distinct().ToArray();
            if (stores.Length == 1 && StoreIsFap(stores[0])) // ФАПы чеки на контроль не выводят
                return true;

            // Items marked IS_KIZ are left out. Every other item must have LgotaCheckedQuantity
            // equal to QUANTITY, and an empty item list passes.
            var newCheckPos = items.Where(x => !x.IS_KIZ && (x.QUANTITY != x.LgotaCheckedQuantity)).ToArray();
            if (newCheckPos.Length != 0)
                throw new Exception("Не все товары из рецепта прошли проверку.");

            return true;
        }

        /// <summary>
        /// Получить настройки сервиса обмена с льготой
        /// </summary>
        private static LgotaRecipeServiceSettings GetLgotaRecipeServiceSettings()
        {
            // Settings come from the exchange service on the update host. An unconnected host
            // throws instead of returning defaults.
            ARMCasherLicensedUpdateHostClient2 host = ARMCasherLicensedUpdateHostClient2.Instance;
            if (!host.Connected)
                throw new Exception("Не удалось соединиться с сервисом для получения настроек обмена с льготой");
            string url = LgotaRecipeServiceUtils.GetLocalLgotaExchangeService(host.UpdateHost, host.UpdatePort);
            // Activator.GetObject only builds a .NET Remoting proxy for the URL; the server is
            // first contacted by GetSettings.
            var service = (ILgotaExchangeService)Activator.GetObject(typeof(ILgotaRecipeService), url);
            return service.GetSettings();
        }

        /// <summary>
        /// Создать чек из найденных по запросу рецепта партий
        /// </summary>
        public static CHEQUE CreateChequeFromAvailable(string seriaNumber, DateTime saleDate, Guid idModifier,
            LgotaRecipeAvailable available, long idCashRegister)
        {
            // An Available of zero is refused before any database change.
            if (available.Available == 0)
                throw new ArgumentException("available");
            // Disassembly must come first: it replaces available.Disassemble with the lots the
            // procedure produced, and CreateCheque reserves those.
            Disassemble(available, saleDate, idModifier);
            return CreateCheque(seriaNumber, saleDate, available, idCashRegister);
        }

        /// <summary>
        /// Разукомплектовать партии
        /// </summary>
        private static void Disassemble(LgotaRecipeAvailable available, DateTime saleDate, Guid idModifier)
        {
            // Nothing to split: no database call is made, and the lists stay as GetAvailable
            // returned them.
            if (available.Disassemble.Count == 0)
                return;
            // The whole list is sent as one XML parameter with root DISASSEMBLE, together with the
            // sale date and the modifier.
            SqlCommand cmd = CustomDataService.CreateCommandStoredProc("lgota_recipe_disassemble_lots",
                CustomDataService.CreateSqlParameter("@xmlparams", SqlDbType.Xml,
                                                     ObjectXmlSerializer.ToXml(available.Disassemble, "DISASSEMBLE").InnerXml),
                CustomDataService.CreateSqlParameter("@date", SqlDbType.DateTime, saleDate),
                CustomDataService.CreateSqlParameter("@id_modifier", SqlDbType.UniqueIdentifier, idModifier));
            DataSet disassembled = MultiServerBL.RunSqlCommand(ref cmd, ServerType.Central);
            // The input entries are replaced by the rows of the first result table, so from here
            // on the same object describes the lots the procedure produced.
            available.Disassemble.Clear();
            available.Disassemble.AddRange(new SqlLoader<DisassembleLot>().GetList(disassembled.Tables[0]));
        }

        private static CHEQUE CreateCheque(string seriaNumber, DateTime saleDate, LgotaRecipeAvailable available, long idCashRegister)
        {
            var stbl = new STOCK_DETAIL_BL();
            // Works on a copy, so available.Reserve is left unchanged. Disassembled lots are
            // appended as reserve lots of their ID_LOT_GLOBAL_DISASSEMBLED with their QTY.
            var reserve = new List<ReserveLot>(available.Reserve);
            reserve.AddRange(
                available.Disassemble.ConvertAll(d => new ReserveLot { ID_LOT_GLOBAL = d.ID_LOT_GLOBAL_DISASSEMBLED, QTY = d.QTY }));
            var cheque = ChequeManager.CreateCheque(ChequeType.Sale);
            // The cheque is linked to the recipe on the central server before any lot is reserved
            // against it.
            LinkCheque2Recipe(seriaNumber, cheque.ID_CHEQUE_GLOBAL);
            cheque.LgotaRecipeSaleDate = saleDate;
            cheque.LGOTA_RECIPE_SERIA_NUMBER = seriaNumber;
            cheque.LGOTA_RECIPE_CREDIT = available.Credit;
            cheque.CUSTOMER_NAME = available.CustomerName;
            // With a credit of 100, the cheque gets the register's cash session found for the sale
            // date.
            if (cheque.LGOTA_RECIPE_CREDIT == 100)
                cheque.ID_CASH_SESSION_GLOBAL = FindCashSessionOnSaleDate(idCashRegister, saleDate);
            foreach (ReserveLot l in reserve)
            {
                // The lot is looked up first with the flag false and then with true. If both fail,
                // stock details are synced and the lookup is retried once with true before giving
                // up.
                STOCK_DETAIL stock = stbl.Load(l.ID_LOT_GLOBAL, seriaNumber, false) ?? 
                    stbl.Load(l.ID_LOT_GLOBAL, seriaNumber, true);
                if (stock == null)
                {
                    DataSyncBL.Instance.SyncStockDetail(null);
                    stock = stbl.Load(l.ID_LOT_GLOBAL, seriaNumber, true);
                }
                if (stock == null)
                    throw new InvalidOperationException(string.Format(string.Format("Не удалось найти партию. ID_LOT_GLOBAL = {0}", l.ID_LOT_GLOBAL)));
                
                CHEQUE_ITEM item = ChequeManager.CreateChequeItemByStockDetail(stock);
                // Each item takes the lot's QTY, and that quantity is reserved under the new
                // cheque's id. KIZ markings are then set across the cheque's items.
                item.QUANTITY = l.QTY;
                stbl.Reserve(item.ID_LOT_GLOBAL, item.QUANTITY, cheque.ID_CHEQUE_GLOBAL);
                cheque.CHEQUE_ITEMS.Add(item);
                // Пометить КИЗы в ТЧ Кол-во КИИЗ, СтКИИЗ, ID_KIZ
                ChequeManager.SetKizItems(cheque.CHEQUE_ITEMS, item);
            }
            // Totals are calculated once, after all items are added.
            cheque.CalculateFields();
            return cheque;
        }

        private static Guid FindCashSessionOnSaleDate(long idCashRegister, DateTime saleDate)
        {
            // Looks up the register's cash session for the sale date. CreateCheque and LoadCheque
            // use it for cheques with a credit of 100.
            object idCashSessionValue = CustomDataService.ExecStoredProc("lgota_recipe_get_cash_session_on_sale_date",
                                                        CustomDataService.CreateSqlParameter("@id_cash_register",SqlDbType.BigInt, idCashRegister),
                                                        CustomDataService.CreateSqlParameter("@sale_date", SqlDbType.DateTime, saleDate)).AsScalar();
            return Utils.GetGuid(idCashSessionValue);
        }

        /// <summary>
        /// Привязать рецепт с серийным номером к чеку
        /// </summary>
        /// <param name="seriaNumber">Серийный номер рецепта</param>
        /// <param name="idChequeGlobal">Глобальный идентификатор чека</param>
        public static void LinkCheque2Recipe(string seriaNumber, Guid idChequeGlobal)
        {
            // Runs on the central server. The two log lines surround the call, so a missing second
            // line marks a link that failed.
            SqlCommand querySql = CustomDataService.CreateCommandStoredProc("lgota_recipe_link_cheque",
                                                                            CustomDataService.CreateSqlParameter("@seria_number", SqlDbType.VarChar, seriaNumber),
                                                                            CustomDataService.CreateSqlParameter("@id_cheque_global", SqlDbType.UniqueIdentifier, idChequeGlobal));
            ARMLogger.Debug(string.Format("Попытка привязать рецепт к чеку. seriaNumber = {0}, idChequeGlobal = {1}", seriaNumber, idChequeGlobal));
            MultiServerBL.RunSqlCommand(ref querySql, ServerType.Central);
            ARMLogger.Debug(string.Format("Рецепт успешно привязан к чеку. seriaNumber = {0}, idChequeGlobal = {1}", seriaNumber, idChequeGlobal));
        }

        /// <summary>
        /// Валидация количества позиций чека, которые разрешается добавлять по рецепту
        /// </summary>
        /// <param name="seriaNumber">Серийный номер рецепта</param>
        /// <param name="goodsId">ID_GOODS позиции чека</param>
        /// <param name="quantity">количество товаров в позиции чека</param>
        public static string ValidateQtyChequeRecipe(string seriaNumber, long goodsId, decimal quantity)
        {
            // The procedure's scalar result is converted with Utils.GetString and handed straight
            // to the caller.
            object val = CustomDataService.ExecStoredProc("lgota_recipe_validate_qty_cheque",
                                                                            CustomDataService.CreateSqlParameter("@seria_number", SqlDbType.VarChar, seriaNumber),
                                                                            CustomDataService.CreateSqlParameter("@id_goods", SqlDbType.BigInt, goodsId),
                                                                            CustomDataService.CreateSqlParameter("@qty", SqlDbType.Money, quantity)).AsScalar();
            return Utils.GetString(val);
        }

       

        /// <summary>
        /// Отвязать рецепт с серийным номером от чека
        /// </summary>
        /// <param name="seriaNumber">Серийный номер рецепта</param>
        /// <param name="idChequeGlobal">Глобальный идентификатор чека</param>
        public static void DeleteLinkCheque2Recipe(string seriaNumber, Guid idChequeGlobal)
        {
            // Deletes the link only while no cheque with that id exists, so the link to a saved
            // cheque stays. Both the seria number and the cheque id must match.
            string sqlUnlink = @"delete from lgota_recipe_2_cheque 
where not exists(select top 1 1 from cheque where id_cheque_global = @id_cheque_global) and seria_number = @seria_number and id_cheque_global = @id_cheque_global";
            SqlCommand querySql = CustomDataService.CreateCommandText(sqlUnlink,
                CustomDataService.CreateSqlParameter("@seria_number", SqlDbType.VarChar, seriaNumber),
                CustomDataService.CreateSqlParameter("@id_cheque_global", SqlDbType.UniqueIdentifier, idChequeGlobal));
            ARMLogger.Debug(string.Format("Отвязываем рецепт от чека. seriaNumber = {0}, idChequeGlobal = {1}", seriaNumber, idChequeGlobal));
            MultiServerBL.RunSqlCommand(ref querySql, ServerType.Central);
            ARMLogger.Debug(string.Format("Рецепт успешно отвязан от чека. seriaNumber = {0}, idChequeGlobal = {1}", seriaNumber, idChequeGlobal));
        }
        
        /// <summary>
        /// Поставить рецепт на отсроченное обслуживание
        /// </summary>
        /// <param name="seriaNumber"></param>
        /// <param name="date"></param>
        /// <param name="contact"></param>
        public static void DelayRecipe(string seriaNumber, DateTime date, string contact)
        {
            // Throws when the host isn't connected; otherwise the seria number, date and contact
            // go to the recipe service unchanged.
            ARMCasherLicensedUpdateHostClient2 host = ARMCasherLicensedUpdateHostClient2.Instance;
            if (!host.Connected)
                throw new Exception("Не удалось соединиться с сервисом для постановки рецепта на отсроченное обслуживание");
            string url = LgotaRecipeServiceUtils.GetLocalLgotaRecipeService(host.UpdateHost, host.UpdatePort);
            var service = (ILgotaRecipeService)Activator.GetObject(typeof(ILgotaRecipeService), url);
            service.DelayRecipe(seriaNumber, date, contact);
        }

        /// <summary>
        /// Можно ли модифицировать рецепт
        /// </summary>
        public static bool CanModifyRecipe(string seriaNumber)
        {
            // Throws when the host isn't connected; otherwise the recipe service's answer is
            // returned as is.
            ARMCasherLicensedUpdateHostClient2 host = ARMCasherLicensedUpdateHostClient2.Instance;
            if (!host.Connected)
                throw new Exception("Не удалось соединиться с сервисом для получения статуса рецепта");
            string url = LgotaRecipeServiceUtils.GetLocalLgotaRecipeService(host.UpdateHost, host.UpdatePort);
            var service = (ILgotaRecipeService)Activator.GetObject(typeof(ILgotaRecipeService), url);
            return service.CanModifyRecipe(seriaNumber);
        }

        /// <summary>
        /// Получить статус рецепта по заранее загруженному чеку
        /// </summary>
        /// <param name="seriaNumber">Серийный номер рецепта</param>
        /// <param name="saleDate">Дата продажи</param>
        /// <param name="idChequeGlobal">Глобальный идентификатор найденного чека, Guid.Empty - если чек не найден</param>
        /// <param name="chequeDate"></param>
        private static LgotaRecipeStatus QueryChequeLocal(string seriaNumber, DateTime saleDate, out Guid idChequeGlobal, out DateTime chequeDate)
        {
            // Both out values are set before the query, so the early returns report Guid.Empty and
            // DateTime.MinValue.
            idChequeGlobal = Guid.Empty;
            chequeDate = DateTime.MinValue;
            SqlCommand querySql = CustomDataService.CreateCommandStoredProc("lgota_recipe_query_cheque",
                CustomDataService.CreateNullableSqlParameter("@seria_number", SqlDbType.VarChar, seriaNumber),
                CustomDataService.CreateNullableSqlParameter("@date", SqlDbType.DateTime, saleDate));
            DataSet data = MultiServerBL.RunSqlCommand(ref querySql, ServerType.Central);
            // Exactly one row is expected. No rows, several rows or no table at all are reported
            // as ChequeNotLinkedToRecipe.
            if (data.Tables.Count == 0 || data.Tables[0].Rows.Count != 1)
                return LgotaRecipeStatus.Create(seriaNumber, LgotaRecipeStatusCode.ChequeNotLinkedToRecipe);
            // Column 0 holds the cheque id, column 1 the status name and column 2 the cheque date.
            idChequeGlobal = Utils.GetGuid(data.Tables[0].Rows[0][0]);
            chequeDate = Utils.GetDate(data.Tables[0].Rows[0][2]);
            try
            {
                // The status text must name an LgotaRecipeStatusCode member. Otherwise the error
                // is logged and a None status with the message is returned, while the cheque id
                // and date read above stay set.
                return LgotaRecipeStatus.Create(seriaNumber,
                    (LgotaRecipeStatusCode)Enum.Parse(typeof(LgotaRecipeStatusCode), Utils.GetString(data.Tables[0].Rows[0][1])));
            }
            catch (Exception ex)
            {
                ARMLogger.Error(ex.Message);
                ARMLogger.Error(ex.ToString());
                return LgotaRecipeStatus.Create(seriaNumber, LgotaRecipeStatusCode.None, ex.Message);
            }
        }

        /// <summary>
        /// Создать рецепт в системе
        /// </summary>
        /// <param name="recipe">Рецепт</param>
        public static void CreateRecipe(BarcodeRecipe recipe)
        {
            ARMCasherLicensedUpdateHostClient2 host = ARMCasherLicensedUpdateHostClient2.Instance;
            if (!host.Connected)
                throw new Exception("Не удалось соединиться с сервисом для создания рецепта");
            string url = LgotaRecipeServiceUtils.GetLocalLgotaRecipeService(host.UpdateHost, host.UpdatePort);
            var service = (ILgotaRecipeService)Activator.GetObject(typeof(ILgotaRecipeService), url);
            try
            {
                service.CreateRecipe(recipe);
            }
            catch (RemoteLgotaServiceException ex)
            {
                // An LgotaRecipeWasNotUploadedException wrapped in the remote exception is
                // rethrown on its own, so callers can catch it by type. Any other remote error is
                // rethrown unchanged.
                var inner = ex.InnerException as LgotaRecipeWasNotUploadedException;
                if (inner != null)
                    throw inner;
                throw;
            }
        }
        
        /// <summary>
        /// Получить информацию о рецепте по его серийному номеру
        /// </summary>
        /// <param name="patientParam">Параметр фильтрации информации о рецепте</param>
        /// <returns>Информация о рецепте</returns>
        public static LgotaRecipe[] LgotaRecipePatient(LgotaRecipePatientParam patientParam)
        {
            var host = ARMCasherLicensedUpdateHostClient2.Instance;
            if (!host.Connected)
                throw new Exception("Не удалось соединиться с сервисом для получения рецептов");
            string url = LgotaRecipeServiceUtils.GetLocalLgotaRecipeService(host.UpdateHost, host.UpdatePort);
            var service = (ILgotaRecipeService)Activator.GetObject(typeof(ILgotaRecipeService), url);
            return service.RecipePatientRequest(patientParam);
        }
        
        /// <summary>
        /// Импортировать рецепт в формате xml
        /// </summary>
        /// <param name="lgotaRecipe">Данные о рецепте</param>
        public static void LgotaRecipeImport(LgotaRecipe lgotaRecipe)
        {
            var host = ARMCasherLicensedUpdateHostClient2.Instance;
            if (!host.Connected)
                throw new Exception("Не удалось соединиться с сервисом для получения рецептов");
            string url = LgotaRecipeServiceUtils.GetLocalLgotaRecipeService(host.UpdateHost, host.UpdatePort);
            var service = (ILgotaRecipeService)Activator.GetObject(typeof(ILgotaRecipeService), url);
            // The service takes one combined seria number built from the recipe's seria and
            // number.
            var seriaNumber = LgotaRecipeServiceUtils.ConcatSeriaNumber(lgotaRecipe.Seria, lgotaRecipe.Number);
            service.Import(seriaNumber, lgotaRecipe.RecipeXml);
        }

        /// <summary>
        /// Запрос статуса рецепта по его серийному номер
        /// </summary>
        /// <param name="seriaNumber">Серийный номер рецепта</param>
        /// <param name="saleDate">Дата операции</param>
        private static LgotaRecipeStatus QueryRecipe(string seriaNumber, DateTime saleDate)
        {
            // Unlike most service calls here, a lost connection doesn't throw; it yields a None
            // status with a note. That note has no RES_ANOTHER_AP part, so CheckErrCode returns
            // false for it.
            ARMCasherLicensedUpdateHostClient2 host = ARMCasherLicensedUpdateHostClient2.Instance;
            if (!host.Connected)
                return LgotaRecipeStatus.Create(seriaNumber, LgotaRecipeStatusCode.None,
                    "Не удалось соединиться с сервисом для получения рецепта");
            string url = LgotaRecipeServiceUtils.GetLocalLgotaRecipeService(host.UpdateHost, host.UpdatePort);
            var service = (ILgotaRecipeService)Activator.GetObject(typeof(ILgotaRecipeService), url);
            return service.QueryRecipe(seriaNumber, saleDate);
        }

        /// <summary>
        /// Проверка статуса рецепта
        /// </summary>
        private static bool CheckErrCode(ref LgotaRecipeStatus recipeStatus, DateTime saleDate)
        {
            // A status without a note is never treated as an error here.
            if (string.IsNullOrEmpty(recipeStatus.Note))
                return false;
            string seriaNumber = recipeStatus.SeriaNumber;
            // Only the text before the first '|' is compared, trimmed. Example: a note
            // "RES_ANOTHER_AP | text" gives "RES_ANOTHER_AP".
            string status = recipeStatus.Note.Split(new[] {'|'}).First().Trim();
            switch (status)
            {
                case "RES_ANOTHER_AP":
                    // The cashier sees the full note and is asked whether to issue anyway. Yes
                    // imports the recipe and replaces the caller's status through ref, returning
                    // false. No returns true, which makes ProcessRecipeStatus throw.
                    if (MessageBoxEx.ShowSolve(recipeStatus.Note + "\nОтпустить товар по рецепту?"))
                    {
                        recipeStatus = ImportWithGetRecipeStatus(seriaNumber, saleDate);
                        return false;
                    }
                    return true;
                default:
                    // Every other code, including the note left by a failed connection, lets
                    // processing continue.
                    return false;
            }
        }

        /// <summary>
        /// Импортировать рецепт и получить статус рецепта
        /// </summary>
        /// <param name="seriaNumber">Серийный номер рецепта</param>
        /// <param name="saleDate"></param>
        /// <returns>статус рецепта</returns>
        private static LgotaRecipeStatus ImportWithGetRecipeStatus(string seriaNumber, DateTime saleDate)
        {
            // A lost connection is handled as in QueryRecipe: a None status with a note instead of
            // an exception.
            ARMCasherLicensedUpdateHostClient2 host = ARMCasherLicensedUpdateHostClient2.Instance;
            if (!host.Connected)
                return LgotaRecipeStatus.Create(seriaNumber, LgotaRecipeStatusCode.None,
                    "Не удалось соединиться с сервисом для получения рецепта");
            string url = LgotaRecipeServiceUtils.GetLocalLgotaRecipeService(host.UpdateHost, host.UpdatePort);
            var service = (ILgotaRecipeService)Activator.GetObject(typeof(ILgotaRecipeService), url);
            return service.ImportWithGetRecipeStatus(seriaNumber, saleDate);
        }
        
        /// <summary>
        /// Снять рецепт с резерва
        /// </summary>
        private static void UnReserve(string seriaNumber)
        {
            // Unlike QueryRecipe, a lost connection throws here, so the caller never reports the
            // recipe as released when it wasn't.
            ARMCasherLicensedUpdateHostClient2 host = ARMCasherLicensedUpdateHostClient2.Instance;
            if (!host.Connected)
                throw new Exception("Не удалось соединиться с сервисом для снятия рецепта с резерва");
            string url = LgotaRecipeServiceUtils.GetLocalLgotaRecipeService(host.UpdateHost, host.UpdatePort);
            var service = (ILgotaRecipeService)Activator.GetObject(typeof(ILgotaRecipeService), url);
            service.UnReserve(seriaNumber);
        }

        /// <summary>
        /// Выполнить проверку рецепта
        /// </summary>
        private static LgotaRecipeStatus RecipeCheck(string seriaNumber, DateTime saleDate)
        {
            ARMCasherLicensedUpdateHostClient2 host = ARMCasherLicensedUpdateHostClient2.Instance;
            if (!host.Connected)
                throw new Exception("Не удалось соединиться с сервисом для проверки рецепта");
            string url = LgotaRecipeServiceUtils.GetLocalLgotaRecipeService(host.UpdateHost, host.UpdatePort);
            var service = (ILgotaRecipeService)Activator.GetObject(typeof(ILgotaRecipeService), url);
            // A null or empty message means nothing blocks the recipe, and null is returned. Any
            // text becomes a None status carrying it, which ProcessRecipeStatus throws.
            string message = service.RecipeCheck(seriaNumber, saleDate);
            if (string.IsNullOrEmpty(message))
                return null;
            return LgotaRecipeStatus.Create(seriaNumber, LgotaRecipeStatusCode.None, message);
        }

        /// <summary>
        /// Загрузить чек
        /// </summary>
        private static CHEQUE LoadCheque(Guid idChequeGlobal, long idCashRegister, DateTime saleDate)
        {
            var chequeBL = new CHEQUE_BL();
            var chequePaymentBL = new CHEQUE_PAYMENT_BL();
            // The deposited cheque is loaded from the central server, and a missing cheque throws.
            var cheque = chequeBL.LoadDepositCheque(idChequeGlobal, ServerType.Central, false);
            if (cheque == null)
                throw new Exception("Не удалось загрузить чек по рецепту");
            cheque.LgotaRecipeSaleDate = saleDate;
            if (cheque.LGOTA_RECIPE_CREDIT == 100)
                cheque.ID_CASH_SESSION_GLOBAL = FindCashSessionOnSaleDate(idCashRegister, saleDate);
            var kkmStores = GetKKMStores(idCashRegister);
            var items = chequeBL.ListChequeItem(cheque.ID_CHEQUE_GLOBAL, ServerType.Central);
            // Every item must come from a store attached to this register. Otherwise the exception
            // lists, one per line, the goods on other stores.
            if (!items.All(q => kkmStores.Contains(q.ID_STORE)))
            {
                var goodsNames = items.Where(q => !kkmStores.Contains(q.ID_STORE)).Select(q => q.GOODS_NAME).ToArray();
                throw new Exception("Следующие товары находятся на складах не подключенных к ККМ: "+ Environment.NewLine + string.Join(Environment.NewLine, goodsNames));
            }

            cheque.CHEQUE_ITEMS.AddRange(items);
            // Payments are selected with a text filter on the cheque id, and totals are calculated
            // only after items and payments are attached.
            cheque.SetChequePayments(chequePaymentBL.List(string.Format("ID_CHEQUE_GLOBAL = '{0}'", cheque.ID_CHEQUE_GLOBAL), ServerType.Central));                                      
            cheque.CalculateFields();            
            return cheque;
        }

        private static List<long> GetKKMStores(long idCashRegister)
        {
            using (var conn = new SqlConnection(MultiServerBL.ClientConnectionString))
            {
                conn.Open();
                // Dapper maps the anonymous object's property to a parameter named idCashRegister.
                // Each row's single column becomes a store id.
                var result = conn.Query<long>(
                        "USP_GET_CASH_REGISTER_STORES",
                        new { idCashRegister },
                        commandType: CommandType.StoredProcedure).ToList();
                conn.Close();
                return result;
            }
        }

        /// <summary>
        /// Получить доступные товары возможные к выдаче по рецепту
        /// </summary>
        /// <param name="seriaNumber">Серийный номер рецепта</param>
        /// <param name="saleDate">Дата продажи</param>
        /// <param name="idCashRegister">касса</param>
        /// <param name="idLotGlobal">Id лота, если параметр задан - запрос выполняется только по указанному лоту</param>
        public static LgotaRecipeAvailable GetAvailable(string seriaNumber, DateTime saleDate, long idCashRegister, Guid? idLotGlobal = null)
        {
            // A null idLotGlobal is sent as DBNull.Value.
            SqlCommand querySql = CustomDataService.CreateCommandStoredProc("lgota_recipe_get_available",
                CustomDataService.CreateSqlParameter("@seria_number", SqlDbType.VarChar, seriaNumber),
                CustomDataService.CreateSqlParameter("@date", SqlDbType.DateTime, saleDate),
                CustomDataService.CreateSqlParameter("@id_cash_register", SqlDbType.BigInt, idCashRegister),
                CustomDataService.CreateSqlParameter("@id_lot_global", SqlDbType.UniqueIdentifier, idLotGlobal.HasValue ? (object)idLotGlobal : DBNull.Value));
            DataSet data = MultiServerBL.RunSqlCommand(ref querySql, ServerType.Central);
            // The procedure returns three tables. The first is one summary row with requested qty,
            // available qty, credit, customer name and contact in columns 0 to 4. An empty first
            // table makes Rows[0] throw. The credit is cast to byte.
            var r = new LgotaRecipeAvailable
            {
                Qty = Utils.GetDecimal(data.Tables[0].Rows[0][0]),
                Available = Utils.GetDecimal(data.Tables[0].Rows[0][1]),
                Credit = (byte)Utils.GetInt(data.Tables[0].Rows[0][2]),
                CustomerName = Utils.GetString(data.Tables[0].Rows[0][3]),
                Contact = Utils.GetString(data.Tables[0].Rows[0][4])
            };
            // Table 1 holds the lots to reserve and table 2 the lots to disassemble. Both lists
            // are fixed, get-only instances, so AddRange is how they are filled.
            r.Reserve.AddRange(new SqlLoader<ReserveLot>().GetList(data.Tables[1]));
            r.Disassemble.AddRange(new SqlLoader<DisassembleLot>().GetList(data.Tables[2]));
            return r;
        }
        
        /// <summary>
        /// Отменить выдачу по серийному номеру рецепта
        /// </summary>
        /// <param name="idChequeGlobal">глобальный идентификатор чека</param>
        /// <param name="idModifier"></param>
        public static void UnProcessCheque(Guid idChequeGlobal, Guid idModifier)
        {
            // The session id is read before USP_CHEQUE_UNPROC runs, and USP_CASH_SESSION_UPDATE is
            // called for that session afterwards.
            Guid idCashSessionGlobal = GetCashSessionByCheque(idChequeGlobal);
            SqlCommand unProcessCommand = CustomDataService.CreateCommandStoredProc("USP_CHEQUE_UNPROC",
                CustomDataService.CreateSqlParameter("@id_cheque_global", SqlDbType.UniqueIdentifier, idChequeGlobal),
                CustomDataService.CreateSqlParameter("@id_modifier", SqlDbType.UniqueIdentifier, idModifier));
            MultiServerBL.RunSqlCommand(ref unProcessCommand, ServerType.Central);
            SqlCommand cashSessionUpdateCommand = CustomDataService.CreateCommandStoredProc("USP_CASH_SESSION_UPDATE",
                CustomDataService.CreateSqlParameter("@idCashSessionGlobal", SqlDbType.UniqueIdentifier, idCashSessionGlobal));
            MultiServerBL.RunSqlCommand(ref cashSessionUpdateCommand, ServerType.Central);
        }

        private static Guid GetCashSessionByCheque(Guid idChequeGlobal)
        {
            SqlCommand querySql = CustomDataService.CreateCommandText(@"select id_cash_session_global from cheque where id_cheque_global = @id",
                CustomDataService.CreateSqlParameter("@id", SqlDbType.UniqueIdentifier, idChequeGlobal));
            DataSet data = MultiServerBL.RunSqlCommand(ref querySql, ServerType.Central);
            // A cheque id with no row makes Rows[0] throw.
            return Utils.GetGuid(data.Tables[0].Rows[0][0]);
        }

        public static List<Guid> GetGosContractGoods(string seriaNumber, DateTime saleDate)
        {
            SqlCommand querySql = CustomDataService.CreateCommandStoredProc("lgota_recipe_get_gos_contract_goods",
                CustomDataService.CreateSqlParameter("@seria_number", SqlDbType.VarChar, seriaNumber),
                CustomDataService.CreateNullableSqlParameter("@date", SqlDbType.DateTime, saleDate));
            DataSet data = MultiServerBL.RunSqlCommand(ref querySql, ServerType.Central);
            List<Guid> list = new List<Guid>();
            foreach (DataRow row in data.Tables[0].Rows)
            {
                Guid idGoodsInt = Utils.GetGuid(row[0]);
                // Rows with an empty id are skipped.
                if (idGoodsInt != Guid.Empty)
                    list.Add(idGoodsInt);
            }
            return list;
        }

        public static List<long> GetLgotaStores()
        {
            SqlCommand querySql = CustomDataService.CreateCommandStoredProc("lgota_recipe_get_stores");
            DataSet data = MultiServerBL.RunSqlCommand(ref querySql, ServerType.Central);
            List<long> list = new List<long>();
            foreach (DataRow row in data.Tables[0].Rows)
            {
                long idStore = Utils.GetLong(row[0]);
                // Only positive store ids are kept.
                if (idStore > 0)
                    list.Add(idStore);
            }
            return list;
        }

        public static List<ARMBusinessLogic.LgotaRecipeGoods> GetLgotaRecipeGoods(string xml, long idCashRegister)
        {
            SqlCommand querySql = CustomDataService.CreateCommandStoredProc("lgota_recipe_get_goods",
                                                                            CustomDataService.CreateNullableSqlParameter("@xmlparams", SqlDbType.Xml, xml),
                                                                             CustomDataService.CreateNullableSqlParameter("@id_cash_register", SqlDbType.BigInt, idCashRegister));
            DataSet data = MultiServerBL.RunSqlCommand(ref querySql, ServerType.Central);
            // The XML text is passed as given, along with the register id. Rows of the first table
            // become LgotaRecipeGoods.
            return new SqlLoader<ARMBusinessLogic.LgotaRecipeGoods>().GetList(data.Tables[0]);
        }
        
        private static bool StoreIsFap(long idStore)
        {
            // A store counts as a FAP when its external contractor belongs to a contractor group
            // with mnemocode 'FAP' and neither the group nor the membership is marked deleted.
            SqlCommand querySql = CustomDataService.CreateCommandText(@"
SELECT 1
FROM dbo.STORE s
    JOIN dbo.CONTRACTOR_2_CONTRACTOR_GROUP ccg ON ccg.ID_CONTRACTOR = s.ID_EXTERNAL_CONTRACTOR
    JOIN dbo.CONTRACTOR_GROUP AS cg ON cg.ID_CONTRACTOR_GROUP = ccg.ID_CONTRACTOR_GROUP 
WHERE s.ID_STORE = @IdStore AND
    cg.MNEMOCODE = 'FAP' AND
    cg.DATE_DELETED IS NULL AND
    ccg.DATE_DELETED IS NULL", CustomDataService.CreateSqlParameter("@IdStore", SqlDbType.BigInt, idStore));
            DataSet data = MultiServerBL.RunSqlCommand(ref querySql, ServerType.Central);
            return data.Tables[0].Rows.Count > 0;
        }

        public static void CopyChequeLgota(CHEQUE fr, CHEQUE to)
        {
            // Does nothing when either cheque is null. Only the seria number, credit and sale date
            // are copied.
            if (fr == null || to == null)
                return;
            to.LGOTA_RECIPE_SERIA_NUMBER = fr.LGOTA_RECIPE_SERIA_NUMBER;
            to.LGOTA_RECIPE_CREDIT = fr.LGOTA_RECIPE_CREDIT;
            to.LgotaRecipeSaleDate = fr.LgotaRecipeSaleDate;
        }
    }
}
