/*
 * Sends retail recipe operations to the gateway as JSON POST requests and returns typed responses.
 * Each public operation gets its endpoint from GatewayApiUrl using the configured gateway base
 * address. It then passes an action label, that address and the request object to ExecCommand,
 * which builds the request through GetSimpleRequest and hands it to the inherited GetResultV2. The
 * constructor's settings supply the base address and the connection timeout, and both are read
 * again on every call.
 */
using System;
using System.Collections.Specialized;
using ralraRex.RecipeAPI.Server.Settings;
using ralraRex.RecipeAPI.Transport;
using ralraRex.RecipeAPI.Common.Entities.Transport;
using ralraRex.SyvoVex.Interfaces.Requests;
using ralraRex.SyvoVex.Interfaces.Responses;
using Newtonsoft.Json;

namespace ralraRex.RecipeGatewayAPI;

public class RecipeGatewayApi : RestApi
{
    private readonly RetailRecipeSettings _settings;

    public RecipeGatewayApi(RetailRecipeSettings settings)
    {
        // Settings must not be null, because Url and GetSimpleRequest dereference them on every
        // operation.
        if (settings == null)
            throw new ArgumentNullException("settings");
        _settings = settings;
        _connectionData = new ConnectionData {UseGateway = true};
    }

    /// <summary>
    /// Reads the settings on each access instead of caching, so every operation uses the current
    /// UrlGateway value.
    /// </summary>
    public string Url => _settings.UrlGateway;

    private SimpleRequest GetSimpleRequest(string actionName, string url, object bodyObject)
    {
        // Query parameters and headers are passed as empty collections rather than null.
        NameValueCollection queryParams = new NameValueCollection();
        NameValueCollection headers = new NameValueCollection();
        // Null properties are left out of the body rather than sent as JSON null, so only the
        // fields the caller set are serialized.
        JsonSerializerSettings jsonSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore
        };
        var bodyObjectString = JsonConvert.SerializeObject(bodyObject, jsonSettings);
        var connectionTimeout = _settings.ConnectionTimeout;
        var simpleRequest = new SimpleRequest
        {
            Name = $"RetailRecipe {actionName}",
            Url = url,
            Headers = headers,
            Method = "POST",
            ContentType = "application/json",
            Accept = "application/json",
            QueryParams = queryParams,
            ConnectionTimeout = connectionTimeout,
            Body = bodyObjectString,
        };
        return simpleRequest;
    }

    /// <summary>
    /// The constraint limits results to ERecipeBaseResponse types, so every operation shares one
    /// base response shape.
    /// </summary>
    private T ExecCommand<T>(string actionName, string url, object bodyObject) where T : ERecipeBaseResponse
    {
        var simpleRequest = GetSimpleRequest(actionName, url, bodyObject);
        T response = base.GetResultV2<T>(simpleRequest);
        return response;
    }

    public ERecipeResponse GetListRetailRecipe(ERecipeRequest request)
    {
        var url = GatewayApiUrl.GetRetailRecipesUrl(Url);
        var response = ExecCommand<ERecipeResponse>("Search", url, request);
        return response;
    }

    public ERecipeSaleResponse RetailRecipeSale(ERecipeSaleRequest request)
    {
        var url = GatewayApiUrl.GetRetailRecipeSaleUrl(Url);
        var response = ExecCommand<ERecipeSaleResponse>("Upsert", url, request);
        return response;
    }

    /// <summary>
    /// A state change is sent to the Close endpoint under the "Close" label.
    /// </summary>
    public ERecipeCloseCourseSaleResponse RetailRecipeStateChange(ERecipeCloseCourseSaleRequest request)
    {
        var url = GatewayApiUrl.GetRetailRecipeStateChangeUrl(Url);
        var response = ExecCommand<ERecipeCloseCourseSaleResponse>("Close", url, request);
        return response;
    }

    public ERecipeCancelResponse RetailRecipeSaledCancel(ERecipeCancelRequest request)
    {
        var url = GatewayApiUrl.GetRetailRecipeCancelSaleUrl(Url);
        var response = ExecCommand<ERecipeCancelResponse>("Cancel", url, request);
        return response;
    }

    public ERecipeOrderInfoResponse RetailRecipeOrderInfo(ERecipeOrderInfoRequest request)
    {
        var url = GatewayApiUrl.GetRetailRecipeOrderInfoUrl(Url);
        var response = ExecCommand<ERecipeOrderInfoResponse>("OrderInfo", url, request);
        return response;
    }

    /// <summary>
    /// Like the other operations, this returns whatever GetResultV2 yields for this response type,
    /// without further checks here.
    /// </summary>
    public ERecipeOrderCompleteResponse RetailRecipeOrderComplete(ERecipeOrderCompleteRequest request)
    {
        var url = GatewayApiUrl.GetRetailRecipeOrderCompleteUrl(Url);
        var response = ExecCommand<ERecipeOrderCompleteResponse>("OrderComplete", url, request);
        return response;
    }
}
