/*
 * Sends JSON requests to a remote API over HTTP POST and turns the JSON replies into typed
 * response objects. CallAPIMethod is the entry point. It tags requests derived from
 * BaseNortavelRequest with a fresh id, serializes the request, and builds a client from the shared
 * settings through GetWebClient. It then posts to the address from GetMethodAddress and passes the
 * reply to GetResponseFromString, which logs it, deserializes it and lets CheckAnswer reject
 * unsuccessful answers by throwing.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using ralraRex.MetaData.Core;
using Newtonsoft.Json;
using ralraRex.NortaVel.Api;

namespace ralraRex.NortaVel
{
    public class BaseWebApi
    {
        #region Поля
        
        protected Settings _settings;        
        
        #endregion

        #region Свойства

        /// <summary>
        /// Holds the JSON of the most recent request; it is set before the upload, so after a
        /// failed call it still shows what was sent.
        /// </summary>
        public string LastAPIRequest { get; set; }
        
        #endregion

        #region Конструкторы

        public BaseWebApi(Settings settings)
        {
            _settings = settings;
        }

        #endregion

        #region Приватные методы

        private T GetResponseFromString<T>(string apiResponse, Guid requestId) 
            where T : BaseResponse
        {
            // An empty requestId means the request carried no id, so the reply goes to Logger;
            // otherwise it goes to NortaVelLogger together with the id, matching the line logged
            // for the request.
            if (requestId == Guid.Empty)
            {
                Logger.Trace("{0}: ответ сервера API", _settings.ApiName);
                Logger.Trace(apiResponse);
            }
            else
            {
                var message = string.Format("{0}: ответ сервера API. RequestId = {1}", _settings.ApiName, requestId);
                NortaVelLogger.Trace(message);
                NortaVelLogger.Trace(apiResponse);
            }

            var job = JsonConvert.DeserializeObject<T>(apiResponse);
            // CheckAnswer runs before the result is returned, so callers only receive answers
            // whose IsSuccess is true.
            CheckAnswer(job);
            return job;
        }
        
        #endregion
        
        #region Защищенные методы

        protected T CallAPIMethod<T, T1>(string method, T1 request) where T : BaseResponse
        {
            // Only requests of type BaseNortavelRequest get an id and their own trace; any other
            // T1 is logged with the plain message and keeps an empty id.
            var clientRequest = request as BaseNortavelRequest;
            var requestId = Guid.Empty;
            var message = string.Empty;
            
            if (clientRequest != null)
            {
                requestId = Guid.NewGuid();
                message = string.Format("{0}: запрос серверу API. RequestId = {1}", _settings.ApiName, requestId);
                clientRequest.ToLogTrace(message);
            }
            else
                message = string.Format("{0}: запрос серверу API.", _settings.ApiName);

            Logger.Trace(message);
            
            try
            {
                using (var webClient = GetWebClient())
                {
                    var jsonRequest = JsonConvert.SerializeObject(request);
                    LastAPIRequest = jsonRequest;
                    
                    Logger.Trace(jsonRequest);
                    Logger.Trace("{0} UrlEncode:", _settings.ApiName);
                    Logger.Trace(_settings.ApiName + " " + jsonRequest);
                    
                    var jsonResult = webClient.UploadString(this.GetMethodAddress(method), "POST", jsonRequest);

                    return GetResponseFromString<T>(jsonResult, requestId);
                }
            }
            catch (Exception e)
            {
                // Failures thrown by CheckAnswer also pass through here, so rejected answers are
                // logged as send errors too; throw rethrows the original exception with its stack.
                Logger.Error("{0} Ошибка отправки запроса: {1}", _settings.ApiName, e);
                throw;
            }
        }

        private Uri GetMethodAddress(string methodName)
        {
            UriBuilder b = new UriBuilder(_settings.BaseUrl);
            // The method name is appended to the existing path with a trailing slash: a base path
            // of /api/ and method orders gives /api/orders/, while /api would give /apiorders/.
            b.Path += methodName + "/";

            Logger.Trace("{0}: вызываемый метод сервера API - {1}", _settings.ApiName, b.Uri);

            return b.Uri;
        }

        /// <summary>
        /// Virtual so a derived API can apply its own success rule; the default throws a plain
        /// Exception carrying the server's Message.
        /// </summary>
        protected virtual void CheckAnswer(BaseResponse result)
        {
            if (!result.IsSuccess)
            {
                throw new Exception(result.Message);
            }
        }
        
        #endregion

       #region Приватные методы

        private WebClient GetWebClient()
        {
            // A Timeout of 0 falls back to 10.
            var wc = new TimeOutWebClient(_settings.Timeout == 0 ? 10 : _settings.Timeout);
            
            if (_settings.Proxy.UseProxy)
            {
                var proxy = new WebProxy(_settings.Proxy.Address, _settings.Proxy.Port);
                // Proxy credentials are set only when both user and password are non-empty;
                // otherwise the proxy is used without explicit credentials.
                if (!String.IsNullOrEmpty(_settings.Proxy.User) && !String.IsNullOrEmpty(_settings.Proxy.Password))
                {
                    proxy.UseDefaultCredentials = false;
                    proxy.BypassProxyOnLocal = false;
                    proxy.Credentials = new NetworkCredential(_settings.Proxy.User, _settings.Proxy.Password);
                }
                wc.Proxy = proxy;
            }

            wc.Encoding = Encoding.UTF8;
            wc.Headers.Add("Content-Type", "application/json");

            if (_settings.Credentials != null)
            {
                // For Basic authentication, user a and password b become the ASCII bytes of "a:b",
                // encoded as Base64.
                string usernamePassword = Convert.ToBase64String(Encoding.ASCII.GetBytes(_settings.Credentials.UserName + ":" + _settings.Credentials.Password));
                wc.Headers[HttpRequestHeader.Authorization] = string.Format("Basic {0}", usernamePassword);
            }

            // SecurityProtocol is a static, process-wide setting that is reassigned on every
            // client creation, so it also affects other HTTP calls in the application.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;

            return wc;
        }

        #endregion       
    }
}
