using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace ralraRex.AtolOnline.Transport
{
    /// <summary>
    /// Класс, инкапсулирующий запросы.
    /// </summary>
    [Serializable]
    public class SimpleRequest
    {
        public SimpleRequest()
        {
            Id = Guid.NewGuid();
        }

        /// <summary>
        /// Уникальный идентификатор запроса.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Короткое имя запроса, используется в логах.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Строка запроса, включая путь к серверу и параметры строки запроса.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Тело запроса, необходимо при использовании POST запросов.
        /// </summary>
        public string Body { get; set; }

        /// <summary>
        /// Список принимаемых запросом типов содержимого.
        /// </summary>
        public string Accept { get; set; }

        /// <summary>
        /// Параметры строки запроса.
        /// </summary>
        public NameValueCollection QueryParams { get; set; }

        /// <summary>
        /// Заголовки запроса.
        /// </summary>
        public NameValueCollection Headers { get; set; }

        /// <summary>
        /// Прокси сервер, через который осуществляется запрос.
        /// </summary>
        public WebProxy Proxy { get; set; }

        /// <summary>
        /// Тип содержимого тела запроса.
        /// </summary>
        public string ContentType { get; set; }

        /// <summary>
        /// Тайм-аут запросов в секундах.
        /// </summary>
        public int ConnectionTimeout { get; set; }

        /// <summary>
        /// Тип выполняемого HTTP запроса, например GET или POST.
        /// </summary>
        public string Method { get; set; }

        /// <summary>
        /// Получить Base64 представление запроса, включая путь к серверу, заголовки и тело.
        /// </summary>
        /// <returns>Строка запроса в формате Base64.</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Only the part before "?" is logged, which keeps the query string (including the
            // token) out of the log.
            sb.AppendLine(Url?.Split('?')[0]);

            if (Headers != null)
            {
                foreach (var key in Headers.AllKeys)
                {
                    sb.AppendFormat("{0}:{1}{2}", key, Headers[key], Environment.NewLine);
                }
            }

            // AppendLine of NewLine writes two line breaks between the headers and the body.
            sb.AppendLine(Environment.NewLine);
            sb.AppendLine(Body);

            return $"{Name}[{Id}]: Выполняется запрос: {Helpers.Base64Encode(sb.ToString())}";
        }

        /// <summary>
        /// Converts string to Base64 representation.
        /// </summary>
        /// <param name="plainText">String value of almost any encoding.</param>
        /// <returns>String value represented in Base64 format.</returns>
        private string Base64Encode(string plainText)
        {
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }
        /// <summary>
        /// Получить .Net <see cref="HttpWebRequest"/> из данного экземпляра.
        /// </summary>
        /// <remarks>Параметры строки запроса добавляются при вызове этого метода.</remarks>
        /// <returns>Запрос, созданный из данного экземпляра <see cref="SimpleRequest"/>.</returns>
        public HttpWebRequest ToHttpWebRequest()
        {
            // This changes Url itself, so calling the method again re-applies the parameters to
            // the already extended URL. Keys that are already present are overwritten, not
            // duplicated.
            if (QueryParams != null && QueryParams.HasKeys())
            {
                UriBuilder uriBuilder = new UriBuilder(Url);
                var query = HttpUtility.ParseQueryString(uriBuilder.Query);
                foreach (var key in QueryParams.AllKeys)
                {
                    query[key] = QueryParams[key];
                }
                uriBuilder.Query = query.ToString();
                Url = uriBuilder.ToString();
            }

            var request = (HttpWebRequest)WebRequest.Create(Url);
            // The timeout is in seconds, and 0 means 30 seconds. For example, 15 becomes 15000 ms.
            request.Timeout = ConnectionTimeout == 0 ? 30000 : ConnectionTimeout * 1000;

            if (!string.IsNullOrEmpty(ContentType))
            {
                request.ContentType = ContentType;
            }
            request.Method = Method;
            request.Proxy = Proxy;
            request.Accept = Accept;
            if (Headers != null && Headers.HasKeys())
            {
                // This adds the headers as a raw collection. Restricted headers such as
                // Content-Type must be set through their properties, which this method does for
                // ContentType and Accept.
                request.Headers.Add(Headers);
            }

            return request;
        }


    }
}
