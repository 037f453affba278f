/*
 * Builds and sends JSON POST calls to the retail recipe web service, with one public method per
 * endpoint. Each public method gets its URL from EvvavoWebApiUrl using the base Url in the
 * settings and passes the body to ExecCommand. ExecCommand builds the request through
 * GetSimpleRequest and sends it through the inherited GetResultV2. The settings object is held by
 * reference, so a Token written into it from outside is used in the next request's Authorization
 * header. Login is the one call sent without a bearer token; the others send whatever Token the
 * settings hold at that moment.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using Newtonsoft.Json;
using ralraRex.RecipeAPI.Transport;
using ralraRex.RecipeAPI.Common;
using ralraRex.RecipeAPI.Common.Entities.Transport;
using ralraRex.RecipeAPI.Server.Settings;
using ralraRex.SyvoVexAPI.Common;
using ralraRex.SyvoVexAPI.Common.Entities;
using ralraRex.SyvoVexAPI.Common.Responses;
using ralraRex.SyvoVex.Interfaces;
using ralraRex.SyvoVex.Interfaces.Requests;
using ralraRex.SyvoVexAPI.Common.Requests;

namespace ralraRex.SyvoVexAPI
{
    public class SyvoVexApi : RestApi
    {
        /// <summary>
        /// GetSimpleRequest compares actionName against this value to leave out the Authorization
        /// header, so Login must pass exactly this name.
        /// </summary>
        private const string LoginActionName = "Login";

        private readonly RetailRecipeSettings _settings;

        public SyvoVexApi(RetailRecipeSettings settings)
        {
            // Fails at construction because Url, Token, the credentials and the timeout are all
            // read from these settings on later calls.
            if (settings == null)
                throw new ArgumentNullException("settings");

            this._settings = settings;
        }

        public string Url
        {
            get { return this._settings.Url; }
        }

        private SimpleRequest GetSimpleRequest(string actionName, string url, Object bodyObject)
        {
            // Left empty; every endpoint here takes its input in the JSON body.
            NameValueCollection queryParams = new NameValueCollection();
            NameValueCollection headers = new NameValueCollection();
            if (actionName != LoginActionName)
            {
                // Token is read when the request is built, not at construction, so a token
                // refreshed in the shared settings applies to the next request.
                headers.Add("Authorization", string.Format("Bearer {0}", this._settings.Token));
            }

            // Null properties of the body object are left out of the JSON instead of being sent as
            // null.
            JsonSerializerSettings serializeSettings = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore
            };

            string body = JsonConvert.SerializeObject(bodyObject, serializeSettings);
            // Name is a label such as "RetailRecipe Login"; every call is a POST that sends and
            // accepts JSON.
            SimpleRequest request = new SimpleRequest()
            {
                Name = string.Format("RetailRecipe {0}", actionName),
                Url = url,
                Headers = headers,
                Method = "POST",
                ContentType = "application/json",
                Accept = "application/json",
                QueryParams = queryParams,
                ConnectionTimeout = this._settings.ConnectionTimeout,
                Body = body
            };

            return request;
        }

        private T ExecCommand<T>(string actionName, string url, Object bodyObject)
            where T : SyvoVexApiResult
        {
            SimpleRequest request = GetSimpleRequest(actionName, url, bodyObject);
            T response = GetResultV2<T>(request);

            // Attaches the sent request to the result so callers can see what produced it; a null
            // result is returned as is.
            if (response != null)
                response.Request = request;

            return response;
        }

        public LoginResponse Login()
        {
            string url = EvvavoWebApiUrl.GetPatientLoginUrl(Url);
            // Credentials come from the settings, and this body goes out without a bearer header
            // because the action is LoginActionName.
            Authentication bodyObject = new Authentication()
            {
                Login = _settings.Login,
                Password = _settings.Password
            };

            LoginResponse response = ExecCommand<LoginResponse>(LoginActionName, url, bodyObject);

            return response;
        }

        public ListRetailRecipeResponse GetListRetailRecipe(ERecipeRequest request)
        {
            string url = EvvavoWebApiUrl.GetListRetailRecipeUrl(Url);
            // Here the action name only labels the request; any name other than LoginActionName
            // gets the bearer header.
            ListRetailRecipeResponse response = ExecCommand<ListRetailRecipeResponse>("GetListRetailRecipe", url, request);

            return response;
        }

        public RetailRecipeSaleResponse RetailRecipeSale(RetailRecipeSaleRequest request)
        {
            string url = EvvavoWebApiUrl.GetRetailRecipeSaleUrl(Url);
            RetailRecipeSaleResponse response = ExecCommand<RetailRecipeSaleResponse>("RetailRecipeSale", url, request);

            return response;
        }

        public RetailRecipeStateChangeResponse RetailRecipeStateChange(RetailRecipeStateChangeRequest request)
        {
            string url = EvvavoWebApiUrl.GetRetailRecipeStateChangeUrl(Url);
            RetailRecipeStateChangeResponse response = ExecCommand<RetailRecipeStateChangeResponse>("RetailRecipeStateChange", url, request);

            return response;
        }
    }
}
