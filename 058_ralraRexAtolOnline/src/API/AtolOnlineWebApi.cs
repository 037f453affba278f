/*
 * Wraps the remote fiscal receipt web API. Login posts the configured credentials as JSON and
 * keeps the returned token. RegistrationDocument posts a serialized cheque for a chosen operation,
 * and GetFiscalDocument fetches the result for a document uuid. Each of these builds a
 * SimpleRequest and hands it to GetResultV2, which sends it through one lazily created
 * ConnectionManager and has ProcessResponse turn the reply into an object or an exception. Token
 * is shared state that both registration and lookup URLs are built from, so Login must succeed
 * first unless Settings already carried a token.
 */
using ralraRex.AtolOnline.Transport;
using ralraRex.AtolOnline.BusinessLogic;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Collections.Specialized;

namespace ralraRex.AtolOnline.API
{
    using ConnectionManager = ralraRex.AtolOnline.Transport.ConnectionManager;

    public class AtolOnlineWebApi
    {
        private const string _POST = "POST";
        private const string _GET = "GET";

        private Settings _settings;
        private ConnectionManager _connectionManager;
        /// <summary>
        /// Created on first access and then reused for every request of this instance; the allowed
        /// protocols are TLS 1.2, 1.1 and 1.0 combined as flags.
        /// </summary>
        private ConnectionManager connectionManager
        {
            get
            {
                if (_connectionManager == null)
                {                    
                    _connectionManager = new ConnectionManager(SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls);
                }
                return _connectionManager;
            }
        }

        /// <summary>
        /// Null until Login sets it or the constructor copies a non-null token from settings; it is
        /// public, so callers can read or replace it between calls.
        /// </summary>
        public string Token;

        public AtolOnlineWebApi(Settings settings)
        {
            _settings = settings;
            // A null token in settings leaves Token unset, so Login has to be called before the
            // registration or lookup requests.
            if (settings.Token != null)
            {
                Token = settings.Token;
            }
        }
        /// <summary>
        /// Вызвать метод идентификации/Получения токена
        /// </summary>
        public bool Login()
        {
            var url = WebApiUrl.GetTokenUrl(_settings.Url, _settings.Login, _settings.Password);
            NameValueCollection queryParams = new NameValueCollection();
            NameValueCollection headers = new NameValueCollection();

            // Properties left null are dropped from the JSON instead of being written as null
            // values.
            JsonSerializerSettings settings = new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore };

            var auth = new Authentication()
            {
                Login = _settings.Login,
                Password = _settings.Password
            };

            var body = JsonConvert.SerializeObject(auth, settings);

            SimpleRequest sr = new SimpleRequest
            {
                Name = "AtolOnline GetFiscalDocument",
                Url = url,
                Headers = headers,
                Method = _POST,
                ContentType = "application/json",
                Accept = "application/json",
                QueryParams = queryParams,
                ConnectionTimeout = 5000,
                Body = body
            };

            // ProcessResponse either returns a deserialized object or throws, so loginResult is
            // not null here, though its token may still be null or empty.
            var loginResult = GetResultV2<LoginResult>(sr);

            this.Token = loginResult.Token;

            Logger.Trace("Получили токен");

            // Returns false when the service answered successfully but without a token, for
            // example a body with no token key.
            return !string.IsNullOrEmpty(this.Token);
        }
        /// <summary>
        /// Регистрация документа
        /// </summary>
        public RegistrationDocumentResult RegistrationDocument(RequestCheque requestCheque, EOperation operation)
        {
            // Passes the enum member's name, not its numeric value, to EnumToString; the resulting
            // string becomes the operation part of the registration URL.
            string strOperation = Common.EnumConverters.EnumDescription.EnumToString(typeof(EOperation), Enum.GetName(typeof(EOperation), operation));
            var url = WebApiUrl.RegistrationDocumentUrl(_settings.Url, _settings.GroupCode, strOperation, this.Token);

            JsonSerializerSettings settings = new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore };

            var body = JsonConvert.SerializeObject(requestCheque, settings);

            NameValueCollection queryParams = new NameValueCollection();
            NameValueCollection headers = new NameValueCollection();

            SimpleRequest sr = new SimpleRequest
            {
                Name = "AtolOnline RegistrationDocument",
                Url = url,
                Headers = headers,
                Method = _POST,
                ContentType = "application/json",
                Accept = "application/json",
                QueryParams = queryParams,
                ConnectionTimeout = 5000,
                Body = body
            };

            var resultReg = GetResultV2<RegistrationDocumentResult>(sr);

            if (resultReg != null)
            {
                // The external id is copied from the request onto the result, so the caller can
                // match the result to its own cheque.
                resultReg.ExternalId = requestCheque.ExternalId;                
            }

            return resultReg;
        }

        public FiscalDocumentResult GetFiscalDocument(string uuid)
        {
            var url = WebApiUrl.GetFiscalDocumentUrl(_settings.Url, _settings.GroupCode, uuid, this.Token);

            NameValueCollection queryParams = new NameValueCollection();
            NameValueCollection headers = new NameValueCollection();

            // A GET with an empty body and empty content type; only JSON is accepted back.
            SimpleRequest sr = new SimpleRequest
            {
                Name = "AtolOnline GetFiscalDocument",
                Url = url,
                Headers = new NameValueCollection(),
                Method = _GET,
                ContentType = string.Empty,
                Accept = "application/json",
                QueryParams = queryParams,
                ConnectionTimeout = 5000,
                Body = string.Empty
            };

            return GetResultV2<FiscalDocumentResult>(sr);
        }

        public string GetRegistrationDocumentScheme()
        {
            // Downloads the schema text synchronously with a plain WebClient, outside the
            // ConnectionManager, its protocol setting and the logging used by the other calls.
            string urlScheme = WebApiUrl.RegistrationDocumentSchemeUrl();
            WebClient client = new WebClient();
            return client.DownloadString(urlScheme);
        }

        /// <summary>
        /// Used by all three API calls. It logs the request, sends it, logs the raw response and
        /// converts it; exceptions raised while sending are not caught here.
        /// </summary>
        private T GetResultV2<T>(SimpleRequest requestWrapper) where T:class
        {
            Logger.Trace(requestWrapper.ToString());
            var response = connectionManager.SendRequestAndGetResponse(requestWrapper);
            Logger.Trace(response.ToString());
            return ProcessResponse<T>(response);
        }


        private T ProcessResponse<T>(SimpleResponse response) where T:class
        {
            T result = null;
            if (response.Success)
            {
                var contentType = response.ContentType;
                var bodyString = response.Body;

                // When deserialization yields null, the same body is read again as
                // ValidationErrors and its text becomes the message of a
                // UserDataValidationException.
                result = JsonConvert.DeserializeObject<T>(bodyString);
                if (result == null)
                {
                    var validResult = JsonConvert.DeserializeObject<ValidationErrors>(bodyString);

                    throw new UserDataValidationException(validResult.ToString());
                }
            }
            else
            {
                // On failure the body is read as ApiResult and wrapped, together with the
                // response's error message, in an AtolOnlineApiExcepion. Because ex is always
                // assigned when that parsing succeeds, a failed response always ends in an
                // exception.
                Logger.Trace(response.ExceptionString);

                Exception ex = null;

                try
                {
                    var bodyString = response.Body;

                    var apiRe = JsonConvert.DeserializeObject<ApiResult>(bodyString);

                    ex = new AtolOnlineApiExcepion(response.ErrorMessage, apiRe);                    
                }
                catch (Exception exi)
                {
                    Logger.Trace(exi.ToString());
                    // A body that cannot be parsed as ApiResult is logged and the parsing
                    // exception is rethrown with its original stack trace.
                    throw;
                }

                if (ex != null)
                {
                    throw ex;
                }
            }

            // Only reached on the success path, so the value returned is never null.
            return result;
        }
    }

    /// <summary>
    /// Credentials that are serialized into the login request body under the keys login and pass.
    /// </summary>
    public class Authentication
    {
        /// <summary>
        /// Логин
        /// </summary>
        [JsonProperty("login")]
        public string Login { get; set; }

        /// <summary>
        /// Пароль
        /// </summary>
        [JsonProperty("pass")]
        public string Password { get; set; }
    }

}
