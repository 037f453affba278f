/*
 * Handles electronic recipes at the cashier: it searches recipes, records sales against stock
 * lots, cancels sales, fetches internet-order info and completes pickup orders through the lazily
 * built API manager. Outgoing requests go through SetInfoBaseRequest, which adds client, pharmacy
 * and software data and, for Emias, a fresh RequestId. Manual sales run
 * UpsertRetailRecipeSaleForChequeItems, then UpsertRetailRecipeSale, then RetailRecipeSale. Recipe
 * links are parked on the cheque in RetailRecipeApply and RecipeOrderInfo and cleared in finally
 * blocks. Each sale or order is saved to the local server first, then marked Released, Error or
 * Canceled by what the API returned. ValidResponse turns an error block into a bool and also shows
 * the message to the user.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMBusinessLogic.Caches.StocksCaches;
using ralraRex.ARMBusinessLogic.RetailRecipe;
using ralraRex.ARMCacheManager;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMUtils;
using ralraRex.Client;
using ralraRex.CommonEx;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.RecipeAPI.Common.Enums;
using ralraRex.RecipeAPI.Server;
using ralraRex.RecipeAPI.Server.Entities;
using ralraRex.RecipeAPI.Server.Enums;
using ralraRex.RecipeAPI.Server.Settings;
using ralraRex.RecipeAPI.Transport;
using ralraRex.RecipeManagerAPI;
using ralraRex.SyvoVex.Interfaces.Entities;
using ralraRex.SyvoVex.Interfaces.Enums;
using ralraRex.SyvoVex.Interfaces.Interfaces;
using ralraRex.SyvoVex.Interfaces.Requests;
using ralraRex.SyvoVex.Interfaces.Responses;
using ralraRex.SyvoVexAPI.Common.Enums;
using ralraRex.SyvoVexAPI.Common.Responses;

namespace ralraRex.ARMCasherNew.RetailRecipe
{
    /// <summary>
    /// All members are static, so the cached settings, the API manager and the cheque dictionary
    /// are shared by every caller in the process.
    /// </summary>
    public class RetailRecipeManager
    {
        /// <summary>
        /// Shown by IsRecipeShow as a warning when a cheque item that belongs to a recipe would
        /// otherwise be edited.
        /// </summary>
        public const string MessageEdit = "Нельзя редактировать позицию чека, относящуюся к рецепту за полную стоимость.\nОткройте, пожалуйста, окно рецепта для подбора партий (CTRL-E).";

        /// <summary>
        /// Filled on the first read of Settings. Nothing in this class resets it, so later changes
        /// to the stored settings do not reach this cache.
        /// </summary>
        private static RetailRecipeSettings _settings;

        /// <summary>
        /// Built on the first read of ApiManager from the current Settings and kept from then on.
        /// </summary>
        private static RecipeManagerApi _apiManager;

        /// <summary>
        /// Настройки
        /// </summary>
        /// <returns></returns>
        public static RetailRecipeSettings Settings
        {
            get
            {
                // Load runs only while the cache is null. If Load returns null, the next read of
                // Settings calls it again.
                if (_settings == null)
                {
                    var retailRecipeSettingsController = new RetailRecipeSettingsObjectController();
                    _settings = retailRecipeSettingsController.Load();
                }
                return _settings;
            }
        }
        /// <summary>
        /// Reading Settings here may trigger the settings load, so the first API call also loads
        /// the settings.
        /// </summary>
        public static RecipeManagerApi ApiManager => _apiManager ?? (_apiManager = new RecipeManagerApi(Settings));

        /// <summary>
        /// Копия чека для синхронизации эл. рецептов
        /// </summary>
        public static ConcurrentDictionary<Guid, CHEQUE> ChequeDictionary { get; set; } = new ConcurrentDictionary<Guid, CHEQUE>();

        /// <summary>
        /// Создать копию чека и кладем в очередь на обменс сервером 
        /// </summary>
        public static void RetailRecipeEnqueue(CHEQUE cheque)
        {
            // The as-cast gives null when Clone returns something other than a CHEQUE. That case
            // is turned into an exception, so a null copy never reaches the dictionary.
            var chequeCloned = cheque.Clone() as CHEQUE;
            if (chequeCloned == null)
            {
                throw new Exception("Не удалось создать копию чека для синхронизации эл.рецептов.");
            }

            var chequeGlobalID = chequeCloned.ID_CHEQUE_GLOBAL;

            // Keyed by the cheque's global ID. Enqueuing the same cheque again replaces the stored
            // copy, so only the latest snapshot is kept. Nothing in this class removes entries.
            ChequeDictionary.AddOrUpdate(chequeGlobalID, chequeCloned, (key, oldValue) => chequeCloned);
        }

        /// <summary>
        /// Очистка рецептов в чеке
        /// </summary>
        public static void ClearRecipes(CHEQUE cheque)
        {
            // Clearing these two fields makes IsRecipe and later sale calls treat the cheque as
            // having no pending recipe or order. UpsertRetailRecipeSaleForChequeItems calls this
            // from its finally block.
            cheque.RetailRecipeApply = null;
            cheque.RecipeOrderInfo = null;

            // Iterates over an array copy of the items, so the cheque's collection is not
            // enumerated while items are changed.
            var chequeItems = cheque.CHEQUE_ITEMS.ToArray();
            foreach (var chequeItem in chequeItems)
            {
                // Unlinks the item from its recipe. UpsertRetailRecipeSaleForChequeItems selects
                // only items with a RecipeAndItemPair, so cleared items are skipped there from now
                // on.
                chequeItem.RecipeAndItemPair = null;
                chequeItem.INTERNET_ORDER_RECIPE_SOURCE = chequeItem.INTERNET_ORDER_RECIPE_SOURCE;
            }
        }

        /// <summary>
        /// Сервер обмена розничными рецептами установлен?
        /// </summary>
        public static bool IsRetailRecipeServiceInstalled()
        {
            // Reading Settings may load the settings from storage on the first call.
            var settings = Settings;
            return settings.IsServiceInstalled;
        }

        /// <summary>
        /// Проверка:\n1)Сервер обмена розничными рецептами установлен?\n
        /// </summary>
        public static void ValidateRetailRecipeServiceInstalled()
        {
            // Throws instead of returning a flag, for callers that must stop when the exchange is
            // not configured.
            if (!IsRetailRecipeServiceInstalled())
            {
                throw new Exception("Обмен розничными рецептами не настроен");
            }
        }

        /// <summary>
        /// Информация о Аптеке и ПО для передачи в call
        /// </summary>
        private static void SetInfoBaseRequest(IERecipeBaseRequest request)
        {
            // Fills the fields that every request type shares. Requests built here get the same
            // client ID, pharmacy data and software version.
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            // ClientId is copied even when it is blank. The blank case only changes the pharmacy
            // Id below.
            var clientId = Settings.ClientId;
            request.ClientId = clientId;

            var contractorSelf = DataSyncBL.Instance.ContractorSelf;
            // PharmacyInfo is set only when a self contractor is known. Otherwise the request
            // keeps whatever PharmacyInfo it already had.
            if (contractorSelf != null)
            {
                var pharmacyInfo = new PharmacyInfo();
                var id = clientId;
                // A blank ClientId falls back to the contractor's A_COD code. For example, a
                // ClientId of "  " and an A_COD of 123 give a pharmacy Id of "123".
                if (string.IsNullOrWhiteSpace(id))
                {
                    id = contractorSelf.A_COD.ToString();
                }
                pharmacyInfo.Id = id;
                pharmacyInfo.Name = contractorSelf.NAME;
                pharmacyInfo.Ogrn = contractorSelf.FO_OGRN;

                request.PharmacyInfo = pharmacyInfo;
            }

            // GetDbVersion may return null. Software info is attached only when a non-blank
            // version number is found.
            var dbVersion = DbVersionUtils.GetDbVersion();
            var versionNumber = dbVersion?.VersionNumber;
            if (!string.IsNullOrWhiteSpace(versionNumber))
            {
                var softwareInfo = new SoftwareInfo
                {
                    Version = versionNumber,
                    Name = "F3Tail"
                };

                request.SoftwareInfo = softwareInfo;
            }
        }

        /// <summary>
        /// Adds the recipe source to the shared fields. All network requests in this class are
        /// built through this overload.
        /// </summary>
        private static void SetInfoBaseRequest(IERecipeBaseRequest request, ERecipeSource recipeSource)
        {
            SetInfoBaseRequest(request);
            request.RecipeSource = recipeSource;

            // Only the Emias source gets a new GUID as RequestId, so each Emias request carries
            // its own ID. Other sources keep the RequestId the request type already holds.
            // RetailRecipeSale and RetailRecipeOrderComplete copy this value into the locally
            // saved records.
            switch (recipeSource)
            {
                case ERecipeSource.Emias:
                    request.RequestId = Guid.NewGuid().ToString();
                    break;
            }
        }

        /// <summary>
        /// Получить список эл. рецептов - опрос (PCasher - СR)
        /// </summary>
        /// <param name="patientParam">Передаем параметры для отбора рецептов</param>
        /// <returns></returns>
        public static IERecipeResponse RetailRecipePatient(RetailRecipePatientParam patientParam)
        {
            // The filters are tried in a fixed order, and the first non-blank one wins: IdPatient,
            // Snils, Credential, a non-empty RecipeGuid, then QRCode. For example, a parameter
            // with both Snils and QRCode searches by Snils. If none is set, Query and FilterType
            // keep their defaults and the request is still sent.
            var request = new ERecipeRequest();

            if (!string.IsNullOrWhiteSpace(patientParam.IdPatient))
            {
                request.Query = patientParam.IdPatient;
                request.FilterType = EFilterType.IdPatient.ToString();
            } else if (!string.IsNullOrWhiteSpace(patientParam.Snils))
            {
                request.Query = patientParam.Snils;
                request.FilterType = EFilterType.Snils.ToString();
            } else if (!string.IsNullOrWhiteSpace(patientParam.Credential))
            {
                request.Query = patientParam.Credential;
                request.FilterType = EFilterType.Credential.ToString();
            } else if (patientParam.RecipeGuid != Guid.Empty)
            {
                request.Query = patientParam.RecipeGuid.ToString();
                request.FilterType = EFilterType.Guid.ToString();
            } else if (!string.IsNullOrWhiteSpace(patientParam.QRCode))
            {
                request.Query = patientParam.QRCode;
                request.FilterType = EFilterType.QrCode.ToString();
            }

            // The source is applied after the filter is chosen. A null patientParam fails with
            // NullReferenceException at its first member access, before this point.
            SetInfoBaseRequest(request, patientParam.RecipeSource);
            return ApiManager.GetRecipes(request);
        }

        /// <summary>
        /// Информация о Фио фармацевте для передачи в call
        /// </summary>
        public static string GetPharmacistFullName()
        {
            // Returns fixed labels instead of null: one text when nobody is logged in, and another
            // when a session has no resolvable user.
            if (!SecurityContextEx.IsLogin())
            {
                return "Неавторизованный";
            }
            var context = SecurityContextEx.Context;
            var user = context.TryUser;
            if (user == null)
            {
                return "Неизвестный";
            }
            return user.Full_name;
        }

        /// <summary>
        /// Получить ERecipeContractorSelf
        /// </summary>
        public static ERecipeContractorSelf GetERecipeContractorSelf(ContractorSelf contractorSelf)
        {
            // Only NAME and A_COD are copied. A null contractorSelf throws NullReferenceException
            // here.
            var eRecipeContractorSelf = new ERecipeContractorSelf
            {
                NAME = contractorSelf.NAME,
                A_COD = contractorSelf.A_COD
            };
            return eRecipeContractorSelf;
        }

        /// <summary>
        /// Формируем строку продажи из товаров по рецепту с партией
        /// </summary>
        private static void GetERetailChequeItemWithLotTake(CHEQUE_ITEM chequeItem, RetailRecipeLotTakeEventArgs lotTake, KizItem kizItem, IDictionary<Guid, Guid> goods2ES, out ERecipeChequeItem recipeChequeItem, out ERecipeLotTake recipeLotTake, out Guid? idExtContractorGlobal)
        {
            // Builds one sale line and one lot-take entry for a cheque item, optionally tied to a
            // single marking item. idExtContractorGlobal stays null unless an Emias free recipe
            // finds a goods code record.
            idExtContractorGlobal = null;

            var recipe = lotTake.RetailRecipe;
            var retailRecipeIssue = lotTake.RetailRecipeIssue;
            var stockDetail = lotTake.StockDetail;

            /* ERecipeChequeItem */
            var idLotGlobal = stockDetail.ID_LOT_GLOBAL;
            var quantity = chequeItem.QUANTITY;
            // The lot price is the unit price taken from the item total. For example, SUMM 300
            // with QUANTITY 2 gives LOT_PRICE_VAT 150. The price stays the same when QUANTITY is
            // later forced to 1 for a marked item.
            recipeChequeItem = new ERecipeChequeItem
            {
                ID_LOT_GLOBAL = idLotGlobal,
                IS_RECIPE_ISSUE = true,
                QUANTITY = quantity,
                LOT_PRICE_VAT = chequeItem.SUMM / quantity
            };

            /* ERecipeLotTake */
            recipeLotTake = new ERecipeLotTake();
            // Lot, goods and denominator come from the stock detail chosen for the recipe, not
            // from the cheque item.
            recipeLotTake.IdLotGlobal = idLotGlobal;
            recipeLotTake.IdGoodsGlobal= stockDetail.ID_GOODS_GLOBAL;
            recipeLotTake.Denominator = stockDetail.DENOMINATOR;

            // A code of 0 means no code. It stays 0 when no source yields a numeric code, and then
            // Code is not set.
            long code = 0;
            string goodsPackageQuantity = null;

            // Emias recipes take the code only from the goods-code record, and only for Free
            // recipes. Emias recipes of other types get no code and fall back to the stock package
            // size. Recipes from other sources parse CODE from the stock detail.
            if (recipe.RecipeSource == ERecipeSource.Emias)
            {
                if (recipe.RecipeType == ERecipeType.Free)
                {
                    // Получаем из MV_GOODS_CODE, потому что FT3 2.2.62+ пересылает документы на сервер, когда рецепт уже пробит.
                    var mvGoodsCode = new MV_GOODS_CODE_BL().GetGoodsCodeForEmias(chequeItem.ID_GOODS);
                    if (mvGoodsCode != null)
                    {
                        // TryParse leaves code at 0 for a non-numeric or null CODE, so no code is
                        // sent instead of an exception being thrown.
                        long.TryParse(mvGoodsCode.CODE, out code);
                        // A null PACKAGE_SIZE leaves goodsPackageQuantity null, so the
                        // stock-detail value below is used instead.
                        goodsPackageQuantity = mvGoodsCode.PACKAGE_SIZE?.ToString();
                        idExtContractorGlobal = mvGoodsCode.ID_CONTRACTOR_GLOBAL;
                    }
                }
            }
            else
            {
                long.TryParse(stockDetail.CODE, out code);
            }

            // Fallback package quantity from the stock detail. It applies to every source when no
            // goods-code record supplied one.
            if (goodsPackageQuantity == null)
            {
                goodsPackageQuantity = stockDetail.GOODS_N_FV.ToString();
            }

            // Only non-zero codes are written, so a failed parse leaves Code at its default
            // instead of "0".
            if (code != 0)
            {
                recipeLotTake.Code = code.ToString();
            }
            recipeLotTake.GoodsPackageQuantity = goodsPackageQuantity;
            recipeLotTake.GoodsName = stockDetail.GOODS_NAME;
            recipeLotTake.RetailRecipeIssueItemGuid = retailRecipeIssue.ItemGuid;

            string gtin;
            string sgtin;
            string kiz;

            // When a marking item is given, each line stands for exactly one pack, so QUANTITY is
            // forced to 1. RetailRecipeSale calls this once per marking entry. A cheque item of
            // quantity 3 with three entries becomes three lines of quantity 1.
            if (kizItem != null)
            {
                gtin = kizItem.GTIN;
                sgtin = kizItem.SGTIN;
                kiz = kizItem.KIZ;

                recipeChequeItem.QUANTITY = 1;
            }
            else
            {
                // Unmarked items get empty strings, not null, in the three marking fields.
                gtin = string.Empty;
                sgtin = string.Empty;
                kiz = string.Empty;
            }
            recipeLotTake.GTIN = gtin;
            recipeLotTake.SGTIN = sgtin;
            recipeLotTake.KIZ = kiz;


            string productGuid;
            string productProvider;

            // goods2ES maps a goods global ID to a GUID. A hit sends that GUID with provider
            // Emias. A miss sends an empty GUID with provider Pharmacy.
            if (goods2ES.ContainsKey(chequeItem.ID_GOODS_GLOBAL))
            {
                productGuid = goods2ES[chequeItem.ID_GOODS_GLOBAL].ToString();
                productProvider = EProvider.Emias.ToString();
            }
            else
            {
                productGuid = string.Empty;
                productProvider = EProvider.Pharmacy.ToString();
            }

            recipeLotTake.ProductGuid = productGuid;
            recipeLotTake.ProductProvider = productProvider;
        }

        /// <summary>
        /// Обеспечение одного рецепта
        /// </summary>
        private static bool RetailRecipeSale(RetailRecipeApplyEventArgs retailRecipeApply, bool needSaveRecipe, CHEQUE_ITEM[] chequeItems)
        {
            // Sends one recipe's sale for the given cheque items and returns whether the server
            // accepted it. When the sale argument exists, the local record is then marked Released
            // or Error. Exceptions propagate after logging. A plain false means the response was
            // null or carried a critical error.
            if (retailRecipeApply == null)
            {
                throw new ArgumentNullException(nameof(retailRecipeApply));
            }
            if (chequeItems == null)
            {
                throw new ArgumentNullException(nameof(chequeItems));
            }

            // Three working collections: cheque item to its lot take; the matched items, used for
            // the goods2ES lookup; and recipe item GUID to its cheque item GUIDs, saved locally.
            var chequeItemLotTakeDictionary = new Dictionary<CHEQUE_ITEM, RetailRecipeLotTakeEventArgs>();
            var chequeItemCollection = new List<CHEQUE_ITEM>();

            var recipeSale2Items = new Dictionary<string, List<Guid>>();

            // Stays null until the save argument is built. The finally block writes a status only
            // when it is non-null, so failures before that point leave no status change.
            RetailRecipeSaleSaveArgument argument = null;
            var retailRecipeSale = true;
            string errorException = null;
            try
            {
                foreach (var chequeItem in chequeItems)
                {
                    // The predicate is built once per cheque item and captures that item's lot ID.
                    // Items are matched to lot takes only by ID_LOT_GLOBAL.
                    Predicate<RetailRecipeLotTakeEventArgs> match = null;

                    foreach (var pair in retailRecipeApply.RecipeItem2StockDetail)
                    {
                        var lotTakeCollection = pair.Value;

                        if (match == null)
                        {
                            match = item => item.StockDetail != null && item.StockDetail.ID_LOT_GLOBAL == chequeItem.ID_LOT_GLOBAL;
                        }
                        // Find returns the first lot take in this recipe item's list whose stock
                        // detail has the same lot as the cheque item.
                        var lotTake = lotTakeCollection.Find(match);

                        if (lotTake != null)
                        {
                            // Dictionary.Add throws ArgumentException if one cheque item matches
                            // lot takes under two recipe items. The general catch logs that
                            // exception and rethrows it.
                            chequeItemLotTakeDictionary.Add(chequeItem, lotTake);
                            chequeItemCollection.Add(chequeItem);


                            // A recipe item with a null key still sends its lines but adds no
                            // mapping for the local save.
                            if (pair.Key != null)
                            {
                                // The duplicate checks keep each cheque item GUID once per recipe
                                // item, even if the same item is seen again.
                                if (!recipeSale2Items.ContainsKey(pair.Key.ItemGuid))
                                {
                                    recipeSale2Items.Add(pair.Key.ItemGuid, new List<Guid> { chequeItem.ID_CHEQUE_ITEM_GLOBAL });
                                }
                                else if (!recipeSale2Items[pair.Key.ItemGuid].Contains(chequeItem.ID_CHEQUE_ITEM_GLOBAL))
                                {
                                    recipeSale2Items[pair.Key.ItemGuid].Add(chequeItem.ID_CHEQUE_ITEM_GLOBAL);
                                }
                            }
                        }
                    }
                }

                // ERecipeChequeItem
                var recipeCheque = new ERecipeCheque();
                // Sale lines are added to the collection exposed by the new ERecipeCheque, so the
                // request sends whatever ends up in it.
                var recipeChequeItems = recipeCheque.CHEQUE_ITEMS;

                // ERecipeLotTake
                var recipeLotTakes = new List<ERecipeLotTake>();

                // ERecipeContractorSelf
                var contractorSelf = DataSyncBL.Instance.ContractorSelf;
                // A null ContractorSelf makes GetERecipeContractorSelf throw. The general catch
                // logs that and rethrows it, and no status is written.
                var recipeContractorSelf = GetERecipeContractorSelf(contractorSelf);

                // PharmacistInfo
                var pharmacistFullName = GetPharmacistFullName() ?? string.Empty;

                var pharmacistInfo = new PharmacistInfo { FullName = pharmacistFullName };

                // Эл. рецепт
                var recipe = retailRecipeApply.Recipe;
                var recipeSource = recipe.RecipeSource;

                // A Gosuslugi recipe that is not a course is always marked closed. Other recipes
                // keep the IsClosed value set by the caller, which for course recipes is the
                // dialog answer.
                if (!recipe.IsCourse && recipeSource == ERecipeSource.Gosuslugi)
                {
                    retailRecipeApply.IsClosed = true;
                }

                // RetailRecipeInfo
                var recipeGuid = recipe.RecipeGuid;
                // Completed is read after the override above, so a non-course Gosuslugi recipe is
                // always sent as completed.
                var retailRecipeInfo = new RetailRecipeUpsertSaleInfo
                {
                    RetailRecipeGuid = recipeGuid,
                    QRCode = recipe.QRCode,
                    PrescribingGuid = recipe.PrescribingGuid,
                    PrescribingType = recipe.PrescribingType,
                    ExtData = recipe.ExtData,
                    Completed = retailRecipeApply.IsClosed
                };

                // Looks up goods2ES only for items that matched a lot take. Unmatched input items
                // are not sent at all.
                var goods2ES = new CHEQUE_BL().GetGoods2ES(chequeItemCollection);
                ARMLogger.Trace($"Получили goods2ES.Count = {goods2ES.Count}");

                Guid? idExtContractorGlobal = null;

                // Each matched item becomes either one line per marking entry or a single line
                // when it has no markings.
                foreach (var chequeItemLotTake in chequeItemLotTakeDictionary)
                {
                    var chequeItem = chequeItemLotTake.Key;
                    var lotTake = chequeItemLotTake.Value;
                    var kizs = chequeItem.Kiz;

                    // The Kiz collection must be non-null. An empty collection means the item is
                    // unmarked.
                    var isKiz = kizs.Count != 0;
                    Guid? idExtContractorGlobalNew = null;

                    if (isKiz)
                    {
                        foreach (var kiz in kizs)
                        {
                            GetERetailChequeItemWithLotTake(chequeItem, lotTake, kiz,
                                goods2ES,
                                out var recipeChequeItem, out var recipeLotTake,
                                out var idExtContractorGlobalItem);

                            recipeChequeItems.Add(recipeChequeItem);
                            recipeLotTakes.Add(recipeLotTake);

                            // Within one item, only the last marking's external contractor ID is
                            // kept.
                            idExtContractorGlobalNew = idExtContractorGlobalItem;
                        }
                    }
                    else
                    {
                        GetERetailChequeItemWithLotTake(chequeItem, lotTake, null,
                            goods2ES,
                            out var recipeChequeItem, out var recipeLotTake,
                            out var idExtContractorGlobalItem);

                        recipeChequeItems.Add(recipeChequeItem);
                        recipeLotTakes.Add(recipeLotTake);

                        idExtContractorGlobalNew = idExtContractorGlobalItem;
                    }

                    // Across items, the first non-null contractor ID wins. For example, items
                    // yielding null, X and Y give X.
                    if (idExtContractorGlobalNew != null)
                    {
                        if (idExtContractorGlobal == null)
                        {
                            idExtContractorGlobal = idExtContractorGlobalNew;
                        }
                    }
                }

                /* RetailRecipeSaleRequest */
                var retailRecipeSaleRequest = new ERecipeSaleRequest
                {
                    Cheque = recipeCheque,
                    ContractorSelf = recipeContractorSelf,
                    LotTakes = recipeLotTakes,
                    RetailRecipeInfo = retailRecipeInfo,
                    PharmacistInfo = pharmacistInfo
                };

                // Base info is set after the request is built. The RequestId read for the save
                // argument below is the one this call assigns, which for Emias is new every time.
                SetInfoBaseRequest(retailRecipeSaleRequest, recipeSource);


                /* RetailRecipeSaleSave */
                var recipeType = recipe.RecipeType == ERecipeType.Free ? RetailRecipeType.Free : RetailRecipeType.Provision;

                var idContractorGlobal = contractorSelf.ID_CONTRACTOR_GLOBAL;

                argument = new RetailRecipeSaleSaveArgument
                {
                    RequestId = retailRecipeSaleRequest.RequestId,
                    RetailRecipe = recipe,
                    RecipeSale2ChequeItems = recipeSale2Items,
                    IsPCExported = true,
                    RecipeType = recipeType,
                    IdContractorGlobal = idContractorGlobal,
                    IdExtContractorGlobal = idExtContractorGlobal,
                    RecipeReleaseType = RetailRecipeReleaseType.Manual
                };
                // With needSaveRecipe false, as in a repeated sale, nothing is saved and the
                // finally block updates the existing local record. A failed save nulls the
                // argument, so no status is written, but the request is still sent.
                if (needSaveRecipe && !RetailRecipeSaleSave(argument))
                {
                    argument = null;
                }

                ARMLogger.Trace("Начинаем отправку запроса RetailRecipeSale");

                // A null response counts as a failed sale, the same as an invalid one.
                var retailRecipeSaleResponse = ApiManager.RecipeSale(retailRecipeSaleRequest);
                if (retailRecipeSaleResponse != null
                    && ValidResponse(retailRecipeSaleResponse, out errorException))
                {
                    // After an accepted sale, a completed Gosuslugi recipe needs a second call to
                    // move its state to Completed. If that call fails, the whole sale is reported
                    // as failed, with the error text from this second check.
                    if (recipeSource == ERecipeSource.Gosuslugi
                        && retailRecipeInfo.Completed)
                    {
                        /* RecipeCloseCourseSaleRequest */
                        var retailRecipeCloseCourseSaleRequest = new ERecipeCloseCourseSaleRequest
                        {
                            RetailRecipeInfo = new RetailRecipeCloseCourseSaleInfo
                            {
                                RetailRecipeGuid = recipeGuid,
                                State = ERecipeState.Completed.ToString()
                            }
                        };

                        SetInfoBaseRequest(retailRecipeCloseCourseSaleRequest, recipeSource);

                        var retailRecipeCloseCourseSaleResponse = ApiManager.RecipeStateChange(retailRecipeCloseCourseSaleRequest);
                        if (retailRecipeCloseCourseSaleResponse == null
                            || !ValidResponse(retailRecipeCloseCourseSaleResponse, out errorException))
                        {
                            retailRecipeSale = false;
                        }
                    }
                }
                else
                {
                    retailRecipeSale = false;
                }
            }
            catch (SyvoVexApiException ex)
            {
                // API exceptions log the message and the response body, then rethrow as a plain
                // Exception with the ToMessage text. The finally block first marks the record
                // Error with the original message.
                retailRecipeSale = false;
                errorException = ex.Message;

                ARMLogger.ErrorException(errorException, ex);

                var content = ex.ResponseBody;
                if (!string.IsNullOrWhiteSpace(content))
                {
                    ARMLogger.Error(content);
                }

                throw new Exception(ex.ToMessage());
            }
            catch (Exception ex)
            {
                // Other exceptions are logged and rethrown unchanged. If the save argument was
                // already built, the record is still marked Error.
                retailRecipeSale = false;
                errorException = ex.Message;

                ARMLogger.ErrorException(errorException, ex);
                throw;
            }
            finally
            {
                // Runs on success, on failure and on exception alike. The status reflects
                // retailRecipeSale, which every failure path sets to false.
                if (argument != null)
                {
                    if (retailRecipeSale)
                    {
                        SetRetailRecipeStatusReleased(argument);
                    }
                    else
                    {
                        SetRetailRecipeStatusError(argument, errorException);
                    }
                }
            }

            // Only a null or invalid response produces false here. Every other failure leaves as
            // an exception.
            return retailRecipeSale;
        }

        /// <summary>
        /// Обеспечение одного рецепта для позиций в чеке
        /// </summary>
        public static bool UpsertRetailRecipeSale(CHEQUE cheque, bool needSaveRecipe = true, CHEQUE_ITEM[] chequeItems = null)
        {
            // Needs RetailRecipeApply already set on the cheque, as
            // UpsertRetailRecipeSaleForChequeItems does. Without it, the method returns false and
            // sends nothing.
            var retailRecipeApply = cheque.RetailRecipeApply;
            if (retailRecipeApply == null)
            {
                return false;
            }
            if (chequeItems == null)
            {
                // By default, only items marked WillBeSold and flagged as recipe issues are sent.
                chequeItems = cheque.CHEQUE_ITEMS
                    .Where(c =>
                                c.RecipeState == RetailRecipeState.WillBeSold
                                && c.IS_RECIPE_ISSUE)
                    .ToArray();
            }
            // The early returns happen before the try, so RetailRecipeApply is left on the cheque
            // in those cases.
            if (chequeItems.Length == 0)
            {
                return false;
            }
            try
            {
                return RetailRecipeSale(retailRecipeApply, needSaveRecipe, chequeItems);
            }
            catch (Exception ex)
            {
                ARMLogger.ErrorException("Ошибка при выполнении метода RetailRecipeManager.UpsertRetailRecipeSale.", ex);
                throw;
            }
            finally
            {
                // Once the try is entered, the apply object is removed on every path, so each one
                // drives exactly one sale call.
                cheque.RetailRecipeApply = null;
            }
        }

        /// <summary>
        /// Обеспечение одного рецепта для позиций в чеке
        /// </summary>
        public static bool UpsertRetailRecipeSaleForChequeItems(CHEQUE cheque, bool needSaveRecipe = true, CHEQUE_ITEM[] chequeItems = null)
        {
            // Sends a recipe sale for each recipe found among the cheque items, using lots from
            // the stock cache. The result is false if any recipe failed. After all groups are
            // tried, the first error is rethrown.
            if (chequeItems == null)
            {
                chequeItems = cheque.CHEQUE_ITEMS.ToArray();
            }

            // Only items still linked to a recipe take part. Items cleared by an earlier
            // ClearRecipes are skipped.
            chequeItems = chequeItems.Where(c => c.RecipeAndItemPair != null).ToArray();
            if (chequeItems.Length == 0)
            {
                return false;
            }

            var result = true;
            // The stock cache is read once per call and keyed by lot global ID. It supplies the
            // stock detail for each item's lot.
            var stocks = new StocksCache(MemoryCacheManager.Create()).GetCache();
            try
            {
                var errors = new List<Exception>();

                // Items are grouped by recipe series number. Each group is sold as a separate
                // recipe, described by the first item's recipe.
                var recipeSeriaNumberChequeItemsCollection = chequeItems
                    .GroupBy(i => i.RecipeAndItemPair.Recipe.SeriaNumber, i => i)
                    .Select(pair => new { SeriaNumber = pair.Key, ChequeItems = pair.ToArray() })
                    .ToArray();

                foreach (var pair in recipeSeriaNumberChequeItemsCollection)
                {
                    var recipeSeriaNumber = pair.SeriaNumber;
                    var recipeChequeItems = pair.ChequeItems;

                    // A failure in one group sets the result to false and is collected, but the
                    // remaining groups are still processed.
                    try
                    {
                        var recipe = recipeChequeItems.First().RecipeAndItemPair.Recipe;
                        var recipeItem2StockDetail = new Dictionary<SyvoVex.Interfaces.Interfaces.IERecipeItem, List<RetailRecipeLotTakeEventArgs>>();

                        foreach (var chequeItem in recipeChequeItems)
                        {
                            // Готово к продаже

                            var goodsName = chequeItem.GOODS_NAME;
                            var chequeItemGuid = chequeItem.ID_CHEQUE_ITEM_GLOBAL;
                            var recipeAndItemPair = chequeItem.RecipeAndItemPair;
                            var recipeItem = recipeAndItemPair.RecipeItem;

                            var retailRecipeLotTake = new List<RetailRecipeLotTakeEventArgs>();

                            var idLotGlobal = chequeItem.ID_LOT_GLOBAL;

                            // Every item's lot must be in the stock cache. A missing lot shows an
                            // error and aborts the group before any server call.
                            if (stocks.ContainsKey(idLotGlobal))
                            {
                                var lotTake = new RetailRecipeLotTakeEventArgs
                                {
                                    RetailRecipe = recipe,
                                    RetailRecipeIssue = recipeItem,
                                    Quantity = chequeItem.QUANTITY,
                                    StockDetail = stocks[idLotGlobal]
                                };

                                retailRecipeLotTake.Add(lotTake);

                                // Помечаем, что компонент рецепта продается. Отправляем его в метод RetailRecipeManager.UpsertRetailRecipeSale.
                                chequeItem.IS_RECIPE_ISSUE = true;

                                // Keyed by recipe item. Two cheque items pointing at the same
                                // recipe item in one group throw ArgumentException, and that group
                                // fails.
                                recipeItem2StockDetail.Add(recipeItem, retailRecipeLotTake);
                            }
                            else
                            {
                                var error = $"Не был подобран товар (партия) по рецепту для позиции чека \"{goodsName}\" [{chequeItemGuid}].\nРецепт '{recipeSeriaNumber}' не может быть отпущен.";
                                UtilsArm.ShowMessageErrorOK(error);
                                throw new Exception(error);
                            }
                        }

                        // Закрываем ли курс рецепта
                        var isClosed = false;

                        // Only course recipes ask the user. OK closes the course, and any other
                        // answer keeps it open.
                        if (recipe.IsCourse)
                        {
                            using (var dialog = new FrmCloseIsCourseRetailRecipe(recipe))
                            {
                                if (dialog.ShowDialog() == DialogResult.OK)
                                {
                                    isClosed = true;
                                }
                            }
                        }

                        // Закрываем
                        var chequeGlobalId = cheque.ID_CHEQUE_GLOBAL;
                        // This apply object is read by UpsertRetailRecipeSale and IsRecipe, then
                        // cleared by UpsertRetailRecipeSale.
                        cheque.RetailRecipeApply = new RetailRecipeApplyEventArgs(
                            recipe,
                            recipeItem2StockDetail,
                            isClosed,
                            chequeGlobalId);

                        // The group's items are passed explicitly, so the default WillBeSold
                        // filter is not used. The &= keeps the result false once any group fails;
                        // for example true, false, true gives false.
                        result &= UpsertRetailRecipeSale(cheque, needSaveRecipe, recipeChequeItems);
                    }
                    catch (Exception ex)
                    {
                        result = false;
                        var error = $"Ошибка при выполнении метода RetailRecipeManager.UpsertRetailRecipeSaleForChequeItems для рецепта '{recipeSeriaNumber}'.";
                        ARMLogger.ErrorException(error, ex);
                        errors.Add(ex);
                    }
                }

                // Only the first collected error is rethrown. The others are logged only.
                if (errors.Count != 0)
                {
                    throw errors[0];
                }
            }
            catch (Exception ex)
            {
                ARMLogger.ErrorException("Ошибка при выполнении метода RetailRecipeManager.UpsertRetailRecipeSaleForChequeItems.", ex);
                throw;
            }
            finally
            {
                // Always runs, so every item loses its recipe link even after a failure. A repeat
                // call on the same cheque without linking the items again finds nothing to send.
                ClearRecipes(cheque);
            }

            return result;
        }

        /// <summary>
        /// Повторное обеспечение рецепта.
        /// </summary>
        public static bool RetailRecipeSaleAgain(RetailRecipeSaled retailRecipeSaled)
        {
            // Sends the sale again without a new local save. RetailRecipeSale then updates the
            // status of the record already stored.
            if (retailRecipeSaled == null)
            {
                throw new ArgumentNullException(nameof(retailRecipeSaled));
            }

            var cheque = retailRecipeSaled.Cheque;
            var chequeItems = retailRecipeSaled.ChequeItems.ToArray();

            bool result;
            try
            {
                // Exceptions are logged and rethrown, so the messages below appear only when the
                // call returns normally.
                result = UpsertRetailRecipeSaleForChequeItems(cheque, false, chequeItems);
            }
            catch (Exception ex)
            {
                result = false;
                ARMLogger.ErrorException("Ошибка при выполнении метода RetailRecipeManager.RetailRecipeSaleAgain.", ex);
                throw;
            }

            var retailRecipe = retailRecipeSaled.RetailRecipe;
            var number = retailRecipe.Number;
            // A false result covers both a rejected response and a cheque with no linked items.
            if (result)
            {
                UtilsArm.ShowMessageInformationOK($"Повторное обеспечения для рецепта {number} произведено успешно.");
            }
            else
            {
                UtilsArm.ShowMessageErrorOK($"Ошибка повторного обеспечения рецепта {number}.");
            }

            return result;
        }

        /// <summary>
        /// Отмена ранее обеспеченого рецепта
        /// </summary>
        public static void RetailRecipeSaledCancel(RetailRecipeSaled retailRecipeSaled)
        {
            // Sends a cancel for an earlier sale, marks the local record Canceled or Error, and
            // tells the user the outcome.
            if (retailRecipeSaled == null)
            {
                throw new ArgumentNullException(nameof(retailRecipeSaled));
            }

            // The request's recipe GUID is taken from the saved sale's RequestId. The local status
            // below is keyed by the recipe's RecipeGuid.
            var request = new ERecipeCancelRequest
            {
                RetailRecipeInfo = new RetailRecipeInfo
                {
                    RetailRecipeGuid = retailRecipeSaled.RequestId
                }
            };

            var retailRecipe = retailRecipeSaled.RetailRecipe;
            var recipeGuid = retailRecipe.RecipeGuid;
            // Parsed before any network call. A malformed RecipeGuid throws FormatException, and
            // nothing is sent or marked.
            var recipeGuidValue = Guid.Parse(recipeGuid);

            SetInfoBaseRequest(request, retailRecipe.RecipeSource);

            var result = true;
            string error = null;
            try
            {
                var response = ApiManager.RecipeSaledCancel(request);
                if (response == null
                    || !ValidResponse(response, out error))
                {
                    result = false;
                }
            }
            catch (SyvoVexApiException ex)
            {
                result = false;
                error = ex.Message;

                ARMLogger.ErrorException(error, ex);

                var content = ex.ResponseBody;
                if (!string.IsNullOrWhiteSpace(content))
                {
                    ARMLogger.Error(content);
                }

                throw new Exception(ex.ToMessage());
            }
            catch (Exception ex)
            {
                result = false;
                error = ex.Message;

                ARMLogger.ErrorException("Ошибка при выполнении метода RetailRecipeManager.RetailRecipeSaledCancel.", ex);
                throw;
            }
            finally
            {
                // Runs even when an exception propagates, so the local record is marked Error
                // before the exception leaves.
                if (result)
                {
                    SetRetailRecipeStatusCanceled(recipeGuidValue);
                }
                else
                {
                    SetRetailRecipeStatusError(recipeGuidValue, error);
                }
            }

            // Reached only after normal completion. Exceptions skip these messages.
            var number = retailRecipe.Number;
            if (result)
            {
                UtilsArm.ShowMessageInformationOK($"Отмена обеспечения для рецепта {number} произведена успешно.");
            }
            else
            {
                UtilsArm.ShowMessageErrorOK($"Ошибка отмены рецепта {number}.");
            }
        }

        /// <summary>
        /// Получить информацию о заказе по QR-коду
        /// </summary>
        public static ERecipeOrderInfo RetailRecipeOrderInfo(string orderQrCode, ERecipeSource recipeSource)
        {
            // Returns null when the response is null or has a critical error, and informs the user
            // in that case. ValidResponse may already have shown its own message.
            ERecipeOrderInfo recipeOrderInfo = null;

            /* RecipeOrderInfoRequest */
            var recipeOrderInfoRequest = new ERecipeOrderInfoRequest
            {
                OrderQrCode = orderQrCode // QR-код заказа
            };

            SetInfoBaseRequest(recipeOrderInfoRequest, recipeSource);

            try
            {
                ARMLogger.Trace("Начинаем отправку запроса RetailRecipeOrderInfo.");

                var recipeOrderInfoResponse = ApiManager.RetailRecipeOrderInfo(recipeOrderInfoRequest);
                if (recipeOrderInfoResponse != null && ValidResponse(recipeOrderInfoResponse))
                {
                    recipeOrderInfo = recipeOrderInfoResponse.RecipeOrderInfo; // Информация о заказе. Если не важна, то можно не получать.
                }
                else
                {
                    UtilsArm.ShowMessageInformationOK($"Ошибка получения информации о заказе по QR-коду: {orderQrCode}.");
                }
            }
            catch (SyvoVexApiException ex)
            {
                ARMLogger.ErrorException(ex.Message, ex);

                var content = ex.ResponseBody;
                if (!string.IsNullOrWhiteSpace(content))
                {
                    ARMLogger.Error(content);
                }

                throw new Exception(ex.ToMessage());
            }
            catch (Exception ex)
            {
                ARMLogger.ErrorException("Ошибка при выполнении метода RetailRecipeManager.RetailRecipeOrderInfo.", ex);
                throw;
            }
            return recipeOrderInfo;
        }

        /// <summary>
        /// Получить информацию о заказе по QR-коду
        /// </summary>
        public static ERecipeOrderInfo RetailRecipeOrderInfo(RetailRecipePatientParam param)
        {
            // Takes the QR code and source from the search parameters and delegates to the
            // overload above.
            if (param == null)
            {
                throw new ArgumentNullException(nameof(param));
            }

            var orderQrCode = param.OrderQrCode;
            var recipeSource = param.RecipeSource;
            return RetailRecipeOrderInfo(orderQrCode, recipeSource);
        }

        /// <summary>
        /// Сохранение Интернет-заказа, который самовывозом и ExchangeState = 3 (Готов к выдаче/отпустить)
        /// </summary>
        public static List<RetailRecipeSaleSaveArgument> RetailRecipeSaleSaveForPickup(CHEQUE cheque, string requestId)
        {
            // Creates and saves a local recipe for each recipe number on a pickup cheque. Returns
            // only the arguments whose save succeeded.
            var saveArguments = new List<RetailRecipeSaleSaveArgument>();

            // Из позиций чека формируем рецепты для сохранения в Call (только с ExchangeState = 3 Готов к выдаче/отпустить).
            var chequeItems = cheque.CHEQUE_ITEMS.Where(c => c.RecipeState == RetailRecipeState.ReadyToRelease).ToArray();
            if (chequeItems.Length == 0)
            {
                return saveArguments;
            }

            var contractorSelf = DataSyncBL.Instance.ContractorSelf;
            var idContractorGlobal = contractorSelf.ID_CONTRACTOR_GLOBAL;

            // Items are grouped by internet-order recipe number. Each group becomes a new recipe
            // with a fresh GUID, because none comes from a server.
            var recipeSeriaNumberChequeItemsCollection = chequeItems
                .GroupBy(i => i.INTERNET_ORDER_RECIPE_NUMBER, i => i)
                .Select(pair => new { SeriaNumber = pair.Key, ChequeItems = pair.ToArray() })
                .ToArray();
            foreach (var pair in recipeSeriaNumberChequeItemsCollection)
            {
                var recipeSeriaNumber = pair.SeriaNumber;
                var recipeChequeItems = pair.ChequeItems;

                // A failure in one group is logged and that group is left out of the result. Other
                // groups continue.
                try
                {
                    var recipeSale2Items = new Dictionary<string, List<Guid>>();
                    var additionInfoFromInternetOrder = new Dictionary<string, AdditionInfoFromInternetOrder>();

                    // Создаем эл. рецепт
                    var recipe = new ERecipe
                    {
                        RecipeGuid = Guid.NewGuid().ToString()
                    };

                    // The first item in the group supplies the source, type and date for the whole
                    // recipe.
                    var chequeItem = recipeChequeItems.First();

                    var recipeSource = chequeItem.InternetOrderRecipeSource;
                    var recipeType = chequeItem.InternetOrderRecipeType;
                    var recipeDate = chequeItem.INTERNET_ORDER_RECIPE_DATE;

                    // Free stays Free, and every other type becomes Provision. Only Provision
                    // recipes are flagged as a course.
                    var recipeRetailRecipeType = recipeType == RetailRecipeType.Free ? ERecipeType.Free : ERecipeType.Provision;
                    var isCourse = recipeRetailRecipeType == ERecipeType.Provision;

                    recipe.RecipeSource = recipeSource;
                    recipe.Number = recipeSeriaNumber;
                    // Without a date, IssueDate keeps its default value.
                    if (recipeDate != null)
                    {
                        recipe.IssueDate = recipeDate.Value;
                    }
                    recipe.IsCourse = isCourse;

                    recipe.RecipeType = recipeRetailRecipeType;

                    // Создаем препараты в рецепте
                    var recipeItems = new List<ERecipeItem>();
                    // Within a recipe, items are grouped by recipe item name. Each name becomes
                    // one recipe item with a new GUID.
                    var chequeItemGroup = recipeChequeItems.GroupBy(i => i.INTERNET_ORDER_RECIPE_NAME, i => i).Select(p => new { RecipeItemName = p.Key, ChequeItems = p.ToArray() }).ToList();
                    foreach (var pair2 in chequeItemGroup)
                    {
                        var recipeItemName = pair2.RecipeItemName;
                        var productChequeItems = pair2.ChequeItems;

                        var itemGuid = Guid.NewGuid();
                        var itemGuidString = itemGuid.ToString();
                        var recipeItem = new ERecipeItem
                        {
                            ItemGuid = itemGuidString
                        };
                        var productChequeItem = productChequeItems.First();
                        recipeItem.MnnName = productChequeItem.INTERNET_ORDER_RECIPE_MNN;
                        recipeItem.ProductName = recipeItemName;
                        recipeItem.Dosage = productChequeItem.INTERNET_ORDER_RECIPE_DOSAGE;

                        // QuantityAtom is packing times the summed quantity, truncated to int. For
                        // example, packing 10 with quantities 1 and 0.5 gives 15, and packing 3
                        // with 0.5 gives 1.5, stored as 1. A null packing counts as 1.
                        var packing = productChequeItem.INTERNET_ORDER_RECIPE_PACKING ?? 1;
                        var quantity = productChequeItems.Sum(c => c.QUANTITY);
                        var quantityValue = (decimal)packing * quantity;
                        recipeItem.QuantityAtom = (int)quantityValue;
                        recipeItem.BenefitPrice = productChequeItem.INTERNET_ORDER_RECIPE_BENEFIT_PRICE;

                        recipeItems.Add(recipeItem);

                        var guids = productChequeItems.Select(c => c.ID_CHEQUE_ITEM_GLOBAL).ToList();
                        // Keys are fresh GUIDs, so Add cannot collide here. This links the recipe
                        // item to every cheque item in its group.
                        recipeSale2Items.Add(itemGuidString, guids);

                        var additionInfo = new AdditionInfoFromInternetOrder
                        {
                            RECIPE_BENEFIT_ID = productChequeItem.INTERNET_ORDER_RECIPE_BENEFIT_ID,
                            RECIPE_PACKING = productChequeItem.INTERNET_ORDER_RECIPE_PACKING,
                            RECIPE_BENEFIT_AMOUNT = productChequeItem.INTERNET_ORDER_RECIPE_BENEFIT_AMOUNT
                        };
                        // Extra internet-order data is keyed by the same item GUID as the cheque
                        // item links.
                        additionInfoFromInternetOrder.Add(itemGuidString, additionInfo);
                    }

                    recipe.Items = recipeItems;

                    // Создаем параметры запроса RetailRecipeSaleSaveArgument
                    var retailRecipeSaleSaveArgument = new RetailRecipeSaleSaveArgument
                    {
                        RequestId = requestId,
                        RetailRecipe = recipe,
                        RecipeSale2ChequeItems = recipeSale2Items, // привязка позиций чека и компонентов рецепта
                        IsPCExported = true,
                        RecipeType = recipeType, // Тип рецепта - платный по цене со скидкой, платный по полной стоимости или бесплатный
                        IdContractorGlobal = idContractorGlobal,
                        IdExtContractorGlobal = null,
                        RecipeReleaseType = RetailRecipeReleaseType.Internet, // Способ отпуска рецепта - вручную, при выгрузке TXT (или при запросе по рецептам), при выдаче интернет-заказа
                        RecipeSaleInfoFromInternetOrder = additionInfoFromInternetOrder
                    };
                    // Only saved arguments are returned, so later status updates touch only
                    // records that exist locally.
                    if (RetailRecipeSaleSave(retailRecipeSaleSaveArgument))
                    {
                        saveArguments.Add(retailRecipeSaleSaveArgument);
                    }
                }
                catch (Exception ex)
                {
                    var error = $"Ошибка при выполнении метода RetailRecipeManager.RetailRecipeSaleSaveForPickup для рецепта '{recipeSeriaNumber}'";
                    ARMLogger.ErrorException(error, ex);
                }
            }
            return saveArguments;
        }

        /// <summary>
        /// Фиксирование отпуска Интернет-заказа (в случае Самовывоза) в ЛЛО
        /// </summary>
        public static void RetailRecipeOrderComplete(CHEQUE cheque)
        {
            // Reports a pickup order as handed out. The order's recipes are saved locally first,
            // then marked Released or Error by the completion result.
            var recipeOrderInfo = cheque.RecipeOrderInfo;
            var recipeSource = cheque.RecipeSource;

            var completeRequest = new ERecipeOrderCompleteRequest
            {
                RecipeOrderInfo = recipeOrderInfo
            };

            // Set before the local saves, so the saved records carry this request's RequestId.
            SetInfoBaseRequest(completeRequest, recipeSource);

            List<RetailRecipeSaleSaveArgument> saveArguments = null;
            var saleResult = true; string error = null;
            try
            {
                ARMLogger.Trace("Начинаем сохранение рецептов по заказу.");

                // Local saves happen before the server call. If completion then fails or throws,
                // those saved records are marked Error.
                saveArguments = RetailRecipeSaleSaveForPickup(cheque, completeRequest.RequestId);

                ARMLogger.Trace("Начинаем отправку запроса RetailRecipeOrderComplete.");

                var completeResponse = ApiManager.RetailRecipeOrderComplete(completeRequest);
                if (completeResponse == null
                    || !ValidResponse(completeResponse, out error))
                {
                    // Needs RecipeOrderInfo to be non-null to read QrCode. ValidResponse may
                    // already have shown its own message.
                    UtilsArm.ShowMessageInformationOK($"Ошибка фиксирования отпуска Интернет-заказа в ЛЛО. QR-код заказа: {recipeOrderInfo.QrCode}");

                    saleResult = false;
                }
            }
            catch (SyvoVexApiException ex)
            {
                saleResult = false;
                error = ex.Message;

                ARMLogger.ErrorException(error, ex);

                var content = ex.ResponseBody;
                if (!string.IsNullOrWhiteSpace(content))
                {
                    ARMLogger.Error(content);
                }

                throw new Exception(ex.ToMessage());
            }
            catch (Exception ex)
            {
                saleResult = false;
                error = ex.Message;

                ARMLogger.ErrorException("Ошибка при выполнении метода RetailRecipeManager.RetailRecipeOrderComplete.", ex);
                throw;
            }
            finally
            {
                // saveArguments is null only when RetailRecipeSaleSaveForPickup itself threw. In
                // that case there are no records to mark.
                if (saveArguments != null)
                {
                    if (saleResult)
                    {
                        SetRetailRecipeStatusReleased(saveArguments);
                    }
                    else
                    {
                        SetRetailRecipeStatusError(saveArguments, error);
                    }
                }
            }
        }

        /// <summary>
        /// Сохранить информацию об обеспечении по рецепту
        /// </summary>
        public static bool RetailRecipeSaleSave(RetailRecipeSaleSaveArgument argument)
        {
            // Saves the sale on the local server. Save errors are logged and returned as false,
            // and only invalid arguments throw.
            if (argument == null)
            {
                throw new ArgumentNullException(nameof(argument));
            }

            var recipe = argument.RetailRecipe;
            if (recipe == null)
            {
                throw new ArgumentNullException(nameof(argument));
            }

            var recipeGuid = argument.RetailRecipe.RecipeGuid;

            try
            {
                ARMLogger.Trace($"Начинаем сохранение эл. рецепта [RECIPE_GUID = {recipeGuid}].");
                // Writes to ServerType.Local. Server exchange happens in the callers' API calls.
                new RecipeAPI_BL().RetailRecipeSaleSave(argument, ServerType.Local);
                ARMLogger.Trace($"Эл. рецепт сохранен [RECIPE_GUID = {recipeGuid}].");
                return true;
            }
            catch (Exception ex)
            {
                string error = $"Ошибка при сохранении эл. рецепта [RECIPE_GUID = {recipeGuid}].";
                ARMLogger.ErrorException(error, ex);
                return false;
            }
        }

        /// <summary>
        /// Изменить статус отпуска рецепта
        /// </summary>
        public static bool SetRetailRecipeReleaseStatus(Guid recipeGuid, RetailRecipeReleaseStatusInfo recipeReleaseStatusInfo)
        {
            // Writes the status on the local server. Failures are logged and returned as false
            // instead of thrown.
            if (recipeReleaseStatusInfo == null)
            {
                throw new ArgumentNullException(nameof(recipeReleaseStatusInfo));
            }

            try
            {
                ARMLogger.Trace($"Начинаем изменение статуса отпуска эл. рецепта [RECIPE_GUID = {recipeGuid}]: STATUS_INFO = {recipeReleaseStatusInfo}.");
                new RecipeAPI_BL().SetRetailRecipeReleaseStatus(recipeGuid, recipeReleaseStatusInfo, ServerType.Local);
                ARMLogger.Trace($"Статус отпуска эл. рецепта изменен [RECIPE_GUID = {recipeGuid}].");
                return true;
            }
            catch (Exception ex)
            {
                string error = $"Ошибка при изменении статуса отпуска эл. рецепта [RECIPE_GUID = {recipeGuid}].";
                ARMLogger.ErrorException(error, ex);
                return false;
            }
        }

        /// <summary>
        /// Изменить статус отпуска рецепта
        /// </summary>
        public static void SetRetailRecipeReleaseStatus(RetailRecipeSaleSaveArgument argument, RetailRecipeReleaseStatusInfo recipeReleaseStatusInfo)
        {
            if (argument == null)
            {
                throw new ArgumentNullException(nameof(argument));
            }
            if (recipeReleaseStatusInfo == null)
            {
                throw new ArgumentNullException(nameof(recipeReleaseStatusInfo));
            }

            // The recipe GUID string must parse. A malformed value throws FormatException, and the
            // result of the status write is discarded.
            var recipeGuid = argument.RetailRecipe.RecipeGuid;
            var recipeGuidValue = Guid.Parse(recipeGuid);
            SetRetailRecipeReleaseStatus(recipeGuidValue, recipeReleaseStatusInfo);
        }

        /// <summary>
        /// Изменить статус отпуска рецепта
        /// </summary>
        public static void SetRetailRecipeReleaseStatus(IList<RetailRecipeSaleSaveArgument> arguments, RetailRecipeReleaseStatusInfo recipeReleaseStatusInfo)
        {
            if (arguments == null)
            {
                throw new ArgumentNullException(nameof(arguments));
            }
            if (recipeReleaseStatusInfo == null)
            {
                throw new ArgumentNullException(nameof(recipeReleaseStatusInfo));
            }

            // Each argument is updated separately. A failed write is only logged and does not stop
            // the loop, but a FormatException does.
            foreach (var argument in arguments)
            {
                SetRetailRecipeReleaseStatus(argument, recipeReleaseStatusInfo);
            }
        }

        /// <summary>
        /// Установить статус рецепта - Отпущен
        /// </summary>
        public static void SetRetailRecipeStatusReleased(Guid recipeGuid)
        {
            // Released carries no error text. Each Released, Error and Canceled helper builds the
            // status info and delegates to SetRetailRecipeReleaseStatus.
            var recipeReleaseStatusInfo = new RetailRecipeReleaseStatusInfo(RetailRecipeReleaseStatus.Released, null);
            SetRetailRecipeReleaseStatus(recipeGuid, recipeReleaseStatusInfo);
        }

        /// <summary>
        /// Установить статус рецепта - Отпущен
        /// </summary>
        public static void SetRetailRecipeStatusReleased(RetailRecipeSaleSaveArgument argument)
        {
            if (argument == null)
            {
                throw new ArgumentNullException(nameof(argument));
            }

            var recipeReleaseStatusInfo = new RetailRecipeReleaseStatusInfo(RetailRecipeReleaseStatus.Released, null);
            SetRetailRecipeReleaseStatus(argument, recipeReleaseStatusInfo);
        }

        /// <summary>
        /// Установить статус рецепта - Отпущен
        /// </summary>
        public static void SetRetailRecipeStatusReleased(IList<RetailRecipeSaleSaveArgument> arguments)
        {
            if (arguments == null)
            {
                throw new ArgumentNullException(nameof(arguments));
            }

            var recipeReleaseStatusInfo = new RetailRecipeReleaseStatusInfo(RetailRecipeReleaseStatus.Released, null);
            SetRetailRecipeReleaseStatus(arguments, recipeReleaseStatusInfo);
        }

        /// <summary>
        /// Установить статус рецепта - Ошибка при отпуске
        /// </summary>
        public static void SetRetailRecipeStatusError(Guid recipeGuid, string error)
        {
            // The error text may be null, for example when a response had no error block but a
            // later step failed.
            var recipeReleaseStatusInfo = new RetailRecipeReleaseStatusInfo(RetailRecipeReleaseStatus.Error, error);
            SetRetailRecipeReleaseStatus(recipeGuid, recipeReleaseStatusInfo);
        }

        /// <summary>
        /// Установить статус рецепта - Ошибка при отпуске
        /// </summary>
        public static void SetRetailRecipeStatusError(RetailRecipeSaleSaveArgument argument, string error)
        {
            if (argument == null)
            {
                throw new ArgumentNullException(nameof(argument));
            }

            var recipeReleaseStatusInfo = new RetailRecipeReleaseStatusInfo(RetailRecipeReleaseStatus.Error, error);
            SetRetailRecipeReleaseStatus(argument, recipeReleaseStatusInfo);
        }

        /// <summary>
        /// Установить статус рецепта - Ошибка при отпуске
        /// </summary>
        public static void SetRetailRecipeStatusError(IList<RetailRecipeSaleSaveArgument> arguments, string error)
        {
            if (arguments == null)
            {
                throw new ArgumentNullException(nameof(arguments));
            }

            var recipeReleaseStatusInfo = new RetailRecipeReleaseStatusInfo(RetailRecipeReleaseStatus.Error, error);
            SetRetailRecipeReleaseStatus(arguments, recipeReleaseStatusInfo);
        }

        /// <summary>
        /// Установить статус рецепта - Отменен
        /// </summary>
        public static void SetRetailRecipeStatusCanceled(Guid recipeGuid)
        {
            // Used after a successful cancel request. The argument and list overloads below apply
            // the same status.
            var recipeReleaseStatusInfo = new RetailRecipeReleaseStatusInfo(RetailRecipeReleaseStatus.Canceled, null);
            SetRetailRecipeReleaseStatus(recipeGuid, recipeReleaseStatusInfo);
        }

        /// <summary>
        /// Установить статус рецепта - Отменен
        /// </summary>
        public static void SetRetailRecipeStatusCanceled(RetailRecipeSaleSaveArgument argument)
        {
            if (argument == null)
            {
                throw new ArgumentNullException(nameof(argument));
            }

            var recipeReleaseStatusInfo = new RetailRecipeReleaseStatusInfo(RetailRecipeReleaseStatus.Canceled, null);
            SetRetailRecipeReleaseStatus(argument, recipeReleaseStatusInfo);
        }

        /// <summary>
        /// Установить статус рецепта - Отменен
        /// </summary>
        public static void SetRetailRecipeStatusCanceled(IList<RetailRecipeSaleSaveArgument> arguments)
        {
            if (arguments == null)
            {
                throw new ArgumentNullException(nameof(arguments));
            }

            var recipeReleaseStatusInfo = new RetailRecipeReleaseStatusInfo(RetailRecipeReleaseStatus.Canceled, null);
            SetRetailRecipeReleaseStatus(arguments, recipeReleaseStatusInfo);
        }

        /// <summary>
        /// Проверка кода (значения) ошибки в ответе
        /// </summary>
        public static bool ValidResponse(IERecipeErrorResponse response)
        {
            // For callers that need only the verdict, not the error text.
            return ValidResponse(response, out _);
        }

        /// <summary>
        /// Проверка кода (значения) ошибки в ответе.
        /// </summary>
        /// <param name="response">Ответ с сервера.</param>
        /// <param name="errorText">Текст ошибки</param>
        public static bool ValidResponse(IERecipeErrorResponse response, out string errorText)
        {
            // The response must be non-null, and callers check this first. No error block means
            // valid with no text. A critical error is logged, shown and returns false. A
            // non-critical error with text is shown as a warning and returns true. A blank
            // non-critical error returns true silently.
            var error = response.ErrorBloc;
            if (error == null)
            {
                errorText = null;
                return true;
            }

            var isCritical = error.IsCritical;
            var errorMessage = error.ErrText;

            // The text is returned even for non-critical errors, so callers may record it while
            // still treating the response as valid.
            errorText = errorMessage;

            if (isCritical)
            {
                ARMLogger.Error(errorMessage);
                UtilsArm.ShowMessageErrorOK(errorMessage);
            }
            else if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                ARMLogger.Info(errorMessage);
                UtilsArm.ShowMessageExclamationOK(errorMessage, "Ошибка");
            }

            return !isCritical;
        }

        /// <summary>
        /// Позиция чека относится к рецепту? Если да, показать сообщение о запрете редактирования.
        /// </summary>
        public static bool IsRecipeShow(CHEQUE_ITEM chequeItem)
        {
            // Shows MessageEdit only when the item is part of a recipe, then returns the same
            // verdict as IsRecipe.
            var isRecipe = IsRecipe(chequeItem);
            if (isRecipe)
            {
                UtilsArm.ShowMessageExclamationOK(MessageEdit, "Ошибка");
            }
            return isRecipe;
        }

        /// <summary>
        /// Позиция чека относится к рецепту?
        /// </summary>
        public static bool IsRecipe(CHEQUE_ITEM chequeItem)
        {
            // Items from an internet-order recipe count as recipe items. Otherwise the cheque's
            // pending apply object is checked, and chequeItem.Cheque must be non-null.
            var isRecipe = chequeItem.InternetOrderRecipeSource != ERecipeSource.Undefined;

            if (!isRecipe)
            {
                var retailRecipeApply = chequeItem.Cheque.RetailRecipeApply;
                if (retailRecipeApply != null && retailRecipeApply.RecipeItem2StockDetail != null)
                {
                    // An item counts when any lot take, under any recipe item, has a stock detail
                    // with the same lot ID.
                    isRecipe = retailRecipeApply.RecipeItem2StockDetail
                        .Any(pair => pair.Value != null && pair.Value.Any(lotTake => lotTake.StockDetail != null && lotTake.StockDetail.ID_LOT_GLOBAL == chequeItem.ID_LOT_GLOBAL));
                }
                else
                {
                    isRecipe = false;
                }
            }

            return isRecipe;
        }

        /// <summary>
        /// Проверка список найденных рецепов на null или empty.
        /// </summary>
        public static bool IsEmptyRecipes(IERecipeResponse response)
        {
            // True for a null response, null Items or an empty list, so callers need only one
            // check before using the results.
            var result = true;
            if (response != null)
            {
                var recipeCollection = response.Items;
                if (recipeCollection != null && recipeCollection.Count() != 0)
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Рецепт имеет ошибки?
        /// </summary>
        public static bool IsRecipeError(IERecipe recipe)
        {
            // A recipe counts as erroneous only when ErrorMessage has non-blank text. The recipe
            // itself must be non-null.
            return !string.IsNullOrWhiteSpace(recipe.ErrorMessage);
        }

        /// <summary>
        /// Проверка наличия лицензии на функционал
        /// </summary>
        public static bool AllowByLicense(bool showMessage)
        {
            // Either the electronic-recipe module licence or the IsGardeliaLic setting is enough.
            if (!LicenseChecker.TryModuleLicensed(LicensedModules.ModuleElectronicRecipe)
                && !AppConfigurator.IsGardeliaLic)
            {
                // The message is optional, but false is returned either way. Callers that show
                // their own text pass false.
                if (showMessage)
                {
                    UtilsArm.ShowMessageInformationOK("Операция невозможна. \nНеобходима лицензия с модулем \"Электронный рецепт\".");
                }
                return false;
            }

            // Reached when either licence check passes.
            return true;
        }
    }
}
