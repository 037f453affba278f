/*
 * Routes retail recipe operations to a gateway client or to a direct client, depending on the
 * UseGateway setting, which is checked on every call. Both clients are built lazily from the same
 * settings on first use and then reused. On the direct path, each method turns its request into
 * the direct API's request types and sends it. It then wraps the reply's messages and error flag
 * in an error block. Listing, sale and state change work on either path, while cancellation and
 * order info or completion return null unless the gateway is enabled.
 */
using ralraRex.RecipeAPI.Server.Settings;
using ralraRex.RecipeGatewayAPI;
using ralraRex.SyvoVex.Interfaces.Entities;
using ralraRex.SyvoVex.Interfaces.Requests;
using ralraRex.SyvoVex.Interfaces.Responses;
using ralraRex.SyvoVexAPI;
using ralraRex.SyvoVexAPI.Common.Entities;
using ralraRex.SyvoVexAPI.Common.Requests;
using ralraRex.SyvoVexAPI.Common.Responses;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ralraRex.RecipeManagerAPI
{
    public class RecipeManagerApi
    {
        private readonly RetailRecipeSettings _settings;

        private RecipeGatewayApi _recipeGatewayApi;
        private SyvoVexManagerApi _syvoVexApi;

        public RecipeManagerApi(RetailRecipeSettings settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// Built on first access and kept in the backing field, so later calls reuse the same
        /// instance.
        /// </summary>
        private SyvoVexManagerApi SyvoVexApi
            => _syvoVexApi ?? (_syvoVexApi = new SyvoVexManagerApi(_settings));

        private RecipeGatewayApi RecipeGatewayApi
            => _recipeGatewayApi ?? (_recipeGatewayApi = new RecipeGatewayApi(_settings));

        /// <summary>
        /// Returns true when GetResponseMessages reports no error; message receives the collected
        /// text in both cases.
        /// </summary>
        private bool ValidResponse(SyvoVexApiResult response, out string message)
        {
            message = SyvoVexApiResult.GetResponseMessages(response, out bool error);
            return !error;
        }

        /// <summary>
        /// Получение списка рецептов
        /// </summary>
        public ERecipeResponse GetRecipes(ERecipeRequest request)
        {
            if (_settings.UseGateway)
                return RecipeGatewayApi.GetListRetailRecipe(request);

            // Combines the caller's query and filter type with the configured client id.
            ListRetailRecipeRequest r = new ListRetailRecipeRequest(request.Query, request.FilterType, _settings.ClientId);
            ListRetailRecipeResponse rsp = SyvoVexApi.GetListRetailRecipe(r);

            bool isError = !ValidResponse(rsp, out string Message);
            // Addition is initialised only for a successful, non-null response.
            if (!isError && rsp != null)
                rsp.Addition?.InitData();

            // Null recipes are skipped, and a null response or recipe list yields an empty list,
            // so Payload is never null.
            List<ERecipe> list = rsp?.Recipes?.Where(recipe => recipe != null).Select(recipe => new ERecipe(recipe)).ToList() ?? new List<ERecipe>();
            list.ForEach(i => i.RecipeSource = ralraRex.RecipeAPI.Common.Enums.ERecipeSource.RalraRexSync);
            // The message is passed on even when isError is false.
            return new ERecipeResponse { Payload = list, ErrorBloc = new ERecipeResponseError(Message, isError) };
        }

        /// <summary>
        /// Продажа рецепта
        /// </summary>
        public ERecipeSaleResponse RecipeSale(ERecipeSaleRequest request)
        {
            if (_settings.UseGateway)
                return RecipeGatewayApi.RetailRecipeSale(request);

            RetailRecipeSaleRequest r = new RetailRecipeSaleRequest { Recipes = new List<RecipeSale>() };

            var info = request.RetailRecipeInfo;

            // Null lot takes are dropped before matching.
            var lotTakes = request.LotTakes.Where(l => l != null).ToArray();

            var ContractorSelf = request.ContractorSelf;
            var Cheque = request.Cheque;

            Dictionary<ERecipeChequeItem, ERecipeLotTake> dict = new Dictionary<ERecipeChequeItem, ERecipeLotTake>();
            // Keeps only cheque items flagged as recipe issues; null items fail the comparison and
            // are skipped.
            var f = Cheque.CHEQUE_ITEMS.Where(item => item?.IS_RECIPE_ISSUE == true).ToArray();

            var groups = f.GroupBy(i => i.ID_LOT_GLOBAL, i => i, (id, items) => new { IdLotGlobal = id, ChequeItems = items.ToArray() }).ToList();
            foreach (var group in groups)
            {
                var idLotGlobal = group.IdLotGlobal;

                var chq = group.ChequeItems;
                var lt = lotTakes.Where(l => l.IdLotGlobal == idLotGlobal).ToArray();
                // Pairs cheque items and lot takes by position within one lot. For example, 3
                // cheque items and 2 lot takes pair items 1–2 with takes 1–2, and the third cheque
                // item is not reported. Surplus lot takes are ignored the same way.
                int count = Math.Min(chq.Length, lt.Length);

                for (int i = 0; i < count; i++)
                {
                    var itemChecq = chq[i];
                    var itemLotTake = lt[i];
                    dict.Add(itemChecq, itemLotTake);
                }
            }

            foreach (var kvp in dict)
            {
                var itemChecq = kvp.Key;
                var itemLotTake = kvp.Value;

                var idLotGlobal = itemLotTake.IdLotGlobal;

                // QUANTITY is truncated by the int cast, so 1.5 becomes 1. SaleDate is the local
                // current time.
                RecipeSale recipe = new RecipeSale()
                {
                    RecipeGuid = info.RetailRecipeGuid,
                    SaleDate = DateTime.Now,
                    Quantity = (int)itemChecq.QUANTITY,
                    Price = itemChecq.LOT_PRICE_VAT,
                    ItemGuid = itemLotTake.RetailRecipeIssueItemGuid,
                    Denominator = itemLotTake.Denominator
                };

                Drugstore drugstore = new Drugstore();
                // If ClientId does not parse, TryParse leaves the drugstore id at 0.
                long.TryParse(_settings.ClientId, out long DrugstoreId);
                drugstore.Id = DrugstoreId;
                drugstore.Name = ContractorSelf.NAME;
                drugstore.Code = ContractorSelf.A_COD.ToString();
                recipe.Drugstore = drugstore;

                Product product = new Product();
                // An unparseable lot take code likewise gives product code 0.
                long.TryParse(itemLotTake.Code, out long code);
                product.Code = code;
                product.Name = itemLotTake.GoodsName;
                product.IdLotGlobal = idLotGlobal;
                product.IdGoodsGlobal = itemLotTake.IdGoodsGlobal;
                product.Guid = itemLotTake.ProductGuid;
                product.Provider = itemLotTake.ProductProvider;
                recipe.Product = product;

                r.Recipes.Add(recipe);
            }

            // Sent even when no pairs were produced, in which case Recipes is empty.
            var rsp = SyvoVexApi.RetailRecipeSale(r);

            bool isError = !ValidResponse(rsp, out string Message);

            return new ERecipeSaleResponse { ErrorBloc = new ERecipeResponseError(Message, isError) };
        }

        /// <summary>
        /// Завершение лечения или отмена рецепта
        /// </summary>
        public ERecipeCloseCourseSaleResponse RecipeStateChange(ERecipeCloseCourseSaleRequest request)
        {
            if (_settings.UseGateway)
                return RecipeGatewayApi.RetailRecipeStateChange(request);

            // Wraps a single recipe together with the configured client id.
            RetailRecipeStateChangeRequest req = new RetailRecipeStateChangeRequest { СlientId = _settings.ClientId };

            var r = request.RetailRecipeInfo;
            RetailRecipeStateChange recipe = new RetailRecipeStateChange { RecipeGuid = r.RetailRecipeGuid };
            // The target state code is copied unchanged from the request.
            RetailRecipeDocumentState state = new RetailRecipeDocumentState { Code = r.State };
            recipe.RetailRecipeDocumentState = state;
            req.Recipes = new List<RetailRecipeStateChange> { recipe };
            RetailRecipeStateChangeResponse rsp = SyvoVexApi.RetailRecipeStateChange(req);

            bool isError = !ValidResponse(rsp, out string Message);

            return new ERecipeCloseCourseSaleResponse { ErrorBloc = new ERecipeResponseError(Message, isError) };
        }

        /// <summary>
        /// Удаление изменений по продаже рецепта по чеку
        /// </summary>
        public ERecipeCancelResponse RecipeSaledCancel(ERecipeCancelRequest request)
        {
            // Stays null when the gateway is disabled, so callers must handle a null result.
            ERecipeCancelResponse response = null;
            if (_settings.UseGateway)
                response = RecipeGatewayApi.RetailRecipeSaledCancel(request);
            return response;
        }

        public ERecipeOrderInfoResponse RetailRecipeOrderInfo(ERecipeOrderInfoRequest request)
        {
            // Same gateway-only pattern: null is returned without the gateway.
            ERecipeOrderInfoResponse response = null;
            if (_settings.UseGateway)
                response = RecipeGatewayApi.RetailRecipeOrderInfo(request);
            return response;
        }

        public ERecipeOrderCompleteResponse RetailRecipeOrderComplete(ERecipeOrderCompleteRequest request)
        {
            // Gateway-only as well; with UseGateway off, null is returned.
            ERecipeOrderCompleteResponse response = null;
            if (_settings.UseGateway)
                response = RecipeGatewayApi.RetailRecipeOrderComplete(request);
            return response;
        }
    }
}
