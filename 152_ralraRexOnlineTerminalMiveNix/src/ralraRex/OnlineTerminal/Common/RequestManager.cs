/*
 * Sends one HTTP request described by an IRequest and turns the JSON response into an object of
 * type T. The method, timeout, headers, client certificates and body are copied onto an
 * HttpWebRequest. The response body is read as UTF-8 and deserialized with Json.NET. When the
 * server answers with an error status, the error body is stored in the exception's Data under
 * "GetResponseError" and the same exception is rethrown.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace ralraRex.OnlineTerminal.Common
{
    /// <summary>
    /// Отправляет запрос онлайн-терминалу и разбирает JSON-ответ.
    /// </summary>
    public class RequestManager
    {
        /// <summary>
        /// Таймаут ожидания ответа в секундах (0 - по умолчанию).
        /// </summary>
        public int Timeout { get; set; }

        public T GetResponse<T>(IRequest request)
        {
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(request.Path);
            webRequest.Method = request.Method;
            // Seconds are converted to milliseconds, so 30 becomes 30000. Zero or a negative value
            // leaves the HttpWebRequest default in place.
            if (Timeout > 0)
                webRequest.Timeout = Timeout * 1000;

            foreach (var header in request.Headers)
            {
                // Content-Type and Accept must go through their dedicated properties, because
                // HttpWebRequest rejects them in the Headers collection. Header names are compared
                // without regard to case.
                if (string.Equals(header.Key, "content-type", StringComparison.OrdinalIgnoreCase))
                    webRequest.ContentType = header.Value;
                else if (string.Equals(header.Key, "accept", StringComparison.OrdinalIgnoreCase))
                    webRequest.Accept = header.Value;
                else
                    webRequest.Headers[header.Key] = header.Value;
            }

            if (request.Certificates != null)
                webRequest.ClientCertificates.AddRange(request.Certificates);

            byte[] body = request.Body;
            // With a null or empty body no request stream is opened and no ContentLength is sent.
            if (body != null && body.Length > 0)
            {
                // ContentLength has to be set before GetRequestStream is called.
                webRequest.ContentLength = body.Length;
                using (Stream stream = webRequest.GetRequestStream())
                    stream.Write(body, 0, body.Length);
            }

            try
            {
                // Only failures while receiving the response get the error body attached. Failures
                // while writing the body propagate unchanged.
                using (WebResponse response = webRequest.GetResponse())
                    return JsonConvert.DeserializeObject<T>(ReadBody(response));
            }
            catch (WebException ex)
            {
                // Тело ответа с ошибкой передаём вызывающему для журнала.
                if (ex.Response != null)
                {
                    // The error response is disposed once its body has been read.
                    using (ex.Response)
                        ex.Data["GetResponseError"] = ReadBody(ex.Response);
                }
                // A bare throw keeps the original stack trace.
                throw;
            }
        }

        private static string ReadBody(WebResponse response)
        {
            // The body is always decoded as UTF-8, whatever charset the response declares.
            using (Stream stream = response.GetResponseStream())
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                return reader.ReadToEnd();
        }
    }
}
