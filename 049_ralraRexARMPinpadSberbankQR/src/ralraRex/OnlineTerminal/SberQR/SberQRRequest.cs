using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using ralraRex.OnlineTerminal.Common;

namespace ralraRex.OnlineTerminal.SberQR
{
    /// <summary>
    /// Запрос к сервису оплаты по QR-коду: POST тела в JSON по пути относительно адреса сервиса.
    /// </summary>
    public abstract class SberQRRequest<TData> : IRequest
    {
        private readonly TData _data;
        private readonly SberQRSettings _settings;

        protected SberQRRequest(TData data, string token, SberQRSettings settings)
        {
            _data = data;
            _settings = settings;
            Headers = new Dictionary<string, string>
            {
                { "Content-Type", "application/json; charset=utf-8" },
                { "Accept", "application/json" },
            };
            // Токен доступа передаётся, только если задан.
            if (!string.IsNullOrEmpty(token))
                Headers["Authorization"] = "Bearer " + token;
        }

        public Uri Path { get; private set; }

        public string Method => "POST";

        public Dictionary<string, string> Headers { get; private set; }

        public byte[] Body => Encoding.UTF8.GetBytes(SerializationHelper.JsonSerialize(_data));

        public X509Certificate[] Certificates => null;

        /// <summary>
        /// Путь запроса относительно адреса сервиса (например "v1/SberQR/CreateOrder").
        /// </summary>
        public void SetPath(string path)
        {
            string baseUrl = _settings.RemoteUrl ?? string.Empty;
            if (!baseUrl.EndsWith("/"))
                baseUrl += "/";
            Path = new Uri(new Uri(baseUrl), path);
        }
    }
}
