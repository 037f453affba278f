/*
 * Fetches the root lot of a lot from a JSON web service over HTTP. Each GetRootLot call builds a
 * new HttpClient through CreateHttpClient. That client takes its proxy, base address and Basic
 * authorization from the settings object and from the password given to the constructor. The
 * response body is then deserialized into LOT.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using ralraRex.Server.Core;

namespace ralraRex.prinoTo.API.Client
{
    /// <summary>
    /// Клиент веб-сервиса prinoTo API (093): запросы с базовой авторизацией (логин из настроек и пароль),
    /// при необходимости через прокси.
    /// </summary>
    public class PrinoToAPIClient
    {
        /// <summary>
        /// Host, login and proxy values are read again every time a client is built, not captured
        /// at construction.
        /// </summary>
        private readonly PrinoToAPIClientSettings _settings;
        private readonly string _password;

        public PrinoToAPIClient(PrinoToAPIClientSettings settings, string password)
        {
            // Only settings is checked; a null password is concatenated as an empty string, giving
            // credentials "login:".
            if (settings == null)
                throw new ArgumentNullException("settings");

            _settings = settings;
            _password = password;
        }

        /// <summary>
        /// Корневой лот для лота (GET api/ProApteka/RootLot?idLot=...); null, если сервис его не нашёл.
        /// </summary>
        public LOT GetRootLot(Guid idLot)
        {
            using (var client = CreateHttpClient())
            using (var response = client.GetAsync("api/ProApteka/RootLot?idLot=" + idLot.ToString("D")).Result)
            {
                // Any non-success status throws HttpRequestException, so an error status never
                // becomes a null result.
                response.EnsureSuccessStatusCode();
                string json = response.Content.ReadAsStringAsync().Result;
                // Null is returned for an empty or whitespace body; a literal JSON null also
                // deserializes to null.
                return string.IsNullOrWhiteSpace(json) ? null : JsonConvert.DeserializeObject<LOT>(json);
            }
        }

        private HttpClient CreateHttpClient()
        {
            var handler = new HttpClientHandler();
            // The proxy is applied only when it is enabled and has a host; otherwise the handler
            // keeps its default proxy behaviour.
            if (_settings.UseProxy && !string.IsNullOrEmpty(_settings.ProxyHost))
            {
                var proxy = new WebProxy(_settings.ProxyHost, _settings.ProxyPort);
                if (!string.IsNullOrEmpty(_settings.ProxyUser))
                    proxy.Credentials = new NetworkCredential(_settings.ProxyUser, _settings.ProxyUserPassword);
                handler.Proxy = proxy;
                handler.UseProxy = true;
            }

            string host = _settings.Host ?? string.Empty;
            var client = new HttpClient(handler) { BaseAddress = new Uri(host.EndsWith("/") ? host : host + "/") };
            // Basic scheme: base64 of the UTF-8 bytes of "login:password".
            string credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(_settings.Login + ":" + _password));
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", credentials);
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            return client;
        }
    }
}
