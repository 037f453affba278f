/*
 * Calls a remote signing service over HTTP POST with WebClient and creates a new client for every
 * call. Each URL is built from the configured host, and a proxy from EdmApiClientSettings is
 * applied when one is set. Any HTTP or network failure surfaces as the exception thrown by
 * WebClient.
 */
namespace ralraRex.EDM.Api.Client
{
    using System;
    using System.Net;

    using ralraRex.EDM.Common.Interfaces;
    using ralraRex.EDM.Common.Settings;

    /// <summary>
    ///     Клиент сервиса удалённого подписания (адрес и прокси - из настроек RemoteSigningSettings):
    ///     POST {Host}/api/signature - подпись содержимого (тело - содержимое, ответ - подпись),
    ///     POST {Host}/api/documents/{id}/sign - подписание документа оператора ЭДО по его Id.
    /// </summary>
    public class EdmApiClient : IEdmApiClient
    {
        private readonly EdmApiClientSettings settings;

        public EdmApiClient(EdmApiClientSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            this.settings = settings;
        }

        /// <summary>
        /// Sends the raw bytes as application/octet-stream and returns the response body unchanged
        /// as the signature.
        /// </summary>
        public byte[] GetSignature(byte[] content)
        {
            if (content == null)
            {
                throw new ArgumentNullException("content");
            }

            using (var client = CreateClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/octet-stream";
                return client.UploadData(GetUri("api/signature"), "POST", content);
            }
        }

        public void Sign(string id)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                throw new ArgumentNullException("id");
            }

            using (var client = CreateClient())
            {
                // The id is escaped so that slashes or spaces stay inside one path segment; the
                // POST carries an empty body.
                client.UploadData(GetUri("api/documents/" + Uri.EscapeDataString(id) + "/sign"), "POST", new byte[0]);
            }
        }

        private Uri GetUri(string path)
        {
            if (string.IsNullOrWhiteSpace(settings.Host))
            {
                throw new InvalidOperationException("Не задан адрес сервиса удалённого подписания");
            }

            var host = settings.Host.Contains("://") ? settings.Host : "http://" + settings.Host;
            return new Uri(new Uri(host.TrimEnd('/') + "/"), path);
        }

        private WebClient CreateClient()
        {
            var client = new WebClient();

            // A proxy is set only when it is enabled and a proxy host is given, and credentials
            // are attached only when a proxy user name is set.
            if (settings.IsUseProxy && !string.IsNullOrWhiteSpace(settings.ProxyHost))
            {
                var proxy = new WebProxy(settings.ProxyHost, settings.ProxyPort);
                if (!string.IsNullOrEmpty(settings.ProxyUser))
                {
                    proxy.Credentials = new NetworkCredential(settings.ProxyUser, settings.ProxyUserPassword);
                }

                client.Proxy = proxy;
            }

            return client;
        }
    }
}
