/*
 * Configures and sends one HTTP request with HttpWebRequest. Fluent setters collect headers, body,
 * client certificate, certificate-error policy and pre-send wait actions in fields, and return the
 * derived type so chains keep their concrete type. Derived classes call GetData for a blocking
 * text result or GetDataExAsync for an AsyncResponse completed from a task. Both run the wait
 * actions and then build a new request from the fields, so one configured instance can be sent
 * more than once. ToException turns HTTP errors into exceptions, putting the error body in the
 * message and handling 401 separately.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// HTTP-запрос к ГИС "Маркировка" или сервису eF: заголовки, тело, сертификат клиента и ожидание
    /// допустимого интервала перед отправкой. Методы настройки возвращают сам запрос (<typeparamref name="T"/>).
    /// </summary>
    public abstract class RestRequestEx<T> where T : RestRequestEx<T>
    {
        /// <summary>Время ожидания ответа, миллисекунд.</summary>
        public const int TimeoutMilliseconds = 300000;

        /// <summary>
        /// Headers keep insertion order and duplicates. CreateRequest applies them in order, so for
        /// a repeated header the last value added wins.
        /// </summary>
        readonly List<KeyValuePair<HttpRequestHeader, string>> _headers = new List<KeyValuePair<HttpRequestHeader, string>>();
        /// <summary>
        /// Wait actions run in the order added, on the sending thread, before the request object is
        /// created.
        /// </summary>
        readonly List<Action> _waits = new List<Action>();
        /// <summary>
        /// A null body means nothing is written to the request stream.
        /// </summary>
        byte[] _content;
        X509Certificate2 _certificate;
        /// <summary>
        /// Only IgnoreErrors sets this flag, and nothing clears it.
        /// </summary>
        bool _ignoreCertificateErrors;

        protected RestRequestEx(string url)
        {
            Url = url;
        }

        public string Url { get; private set; }

        /// <summary>Заголовок запроса (Content-Length вычисляется по телу).</summary>
        public T Header(HttpRequestHeader header, string value)
        {
            _headers.Add(new KeyValuePair<HttpRequestHeader, string>(header, value));
            // The cast holds only when T is the concrete derived class. A class declaring some
            // other T would get InvalidCastException here.
            return (T)this;
        }

        /// <summary>Тело запроса в UTF-8.</summary>
        public T Content(string content)
        {
            // A null string clears the body, as a null array does in the other overload.
            _content = content == null ? null : Encoding.UTF8.GetBytes(content);
            return (T)this;
        }

        /// <summary>Тело запроса.</summary>
        public T Content(byte[] content)
        {
            // The array is kept by reference, so changes made to it before sending reach the
            // request.
            _content = content;
            return (T)this;
        }

        /// <summary>Сертификат клиента (null - без сертификата).</summary>
        public T Certificate(X509Certificate2 certificate)
        {
            _certificate = certificate;
            return (T)this;
        }

        /// <summary>Не проверять сертификат сервера (ошибки проверки сертификата не прерывают запрос).</summary>
        public T IgnoreErrors()
        {
            _ignoreCertificateErrors = true;
            return (T)this;
        }

        /// <summary>Действие, выполняемое перед отправкой (ожидание интервала между запросами).</summary>
        public T Wait(Action wait)
        {
            // A null wait action is ignored.
            if (wait != null)
                _waits.Add(wait);
            return (T)this;
        }

        /// <summary>
        /// Выполнить запрос и вернуть текст ответа. Ответ 401 - <see cref="HttpUnauthorizedAccessException"/>,
        /// другой ответ с ошибкой - <see cref="GTINException"/> с кодом и текстом ответа.
        /// </summary>
        protected string GetData(string method)
        {
            // The waits run before CreateRequest, because CreateRequest already opens the request
            // stream and writes the body.
            foreach (var wait in _waits)
                wait();

            var request = CreateRequest(method);
            try
            {
                // GetResponse throws WebException for error status codes, so only successful
                // responses reach ReadText here.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    return ReadText(response);
                }
            }
            catch (WebException exception)
            {
                // The WebException is replaced, not rethrown. ToException keeps it as the inner
                // exception except for 401.
                throw ToException(exception);
            }
        }

        /// <summary>
        /// Начать запрос и сразу вернуть ответ, который будет заполнен по завершении
        /// (<see cref="AsyncResponse.Handle"/> сигналит о готовности).
        /// </summary>
        protected AsyncResponse GetDataExAsync(string method)
        {
            // The AsyncResponse is returned without waiting for the task; callers wait on its
            // Handle.
            var result = new AsyncResponse();
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                // The stopwatch starts before the wait actions, so the elapsed time covers the
                // waiting as well as the HTTP exchange.
                var watch = Stopwatch.StartNew();
                try
                {
                    foreach (var wait in _waits)
                        wait();

                    var request = CreateRequest(method);
                    using (var response = (HttpWebResponse)request.GetResponse())
                    {
                        result.Complete(response.StatusCode, ReadText(response), null, watch.ElapsedMilliseconds);
                    }
                }
                catch (WebException exception)
                {
                    // For an HTTP error the status and body are recorded alongside the converted
                    // exception. With no response at all, as on a timeout, both are null.
                    var response = exception.Response as HttpWebResponse;
                    result.Complete(response == null ? (HttpStatusCode?)null : response.StatusCode,
                        response == null ? null : ReadText(response), ToException(exception), watch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    // Any other failure, including one thrown by a wait action, still completes
                    // the result.
                    result.Complete(null, null, exception, watch.ElapsedMilliseconds);
                }
            });
            return result;
        }

        HttpWebRequest CreateRequest(string method)
        {
            // Each call builds a new request, because an HttpWebRequest cannot be sent twice.
            var request = (HttpWebRequest)WebRequest.Create(Url);
            request.Method = method;
            // Both timeouts are 300000 ms, five minutes. One limits getting the response and the
            // request stream; the other limits each read and write on the streams.
            request.Timeout = TimeoutMilliseconds;
            request.ReadWriteTimeout = TimeoutMilliseconds;

            foreach (var header in _headers)
            {
                switch (header.Key)
                {
                    // A Content-Length header is dropped; the length is set from the body below.
                    case HttpRequestHeader.ContentLength:
                        break;
                    // These restricted headers must be set through properties, because
                    // HttpWebRequest rejects them in the Headers collection.
                    case HttpRequestHeader.ContentType:
                        request.ContentType = header.Value;
                        break;
                    case HttpRequestHeader.Accept:
                        request.Accept = header.Value;
                        break;
                    case HttpRequestHeader.AcceptEncoding:
                        // The header's value is not used. Any Accept-Encoding entry turns on gzip
                        // and deflate decompression, and HttpWebRequest then sends its own
                        // Accept-Encoding.
                        request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                        break;
                    case HttpRequestHeader.UserAgent:
                        request.UserAgent = header.Value;
                        break;
                    default:
                        request.Headers[header.Key] = header.Value;
                        break;
                }
            }

            if (_certificate != null)
                request.ClientCertificates.Add(_certificate);
            // The validation callback belongs to this request only, so other requests in the
            // process still check certificates.
            if (_ignoreCertificateErrors)
                request.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => true;

            // A body is written only for methods other than GET and HEAD, since HttpWebRequest
            // refuses a request stream for those. For example, Content("x") with GET sends no
            // body.
            if (_content != null && method != "GET" && method != "HEAD")
            {
                request.ContentLength = _content.Length;
                // Getting the request stream here starts the exchange, so the caller only has to
                // call GetResponse.
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(_content, 0, _content.Length);
                }
            }
            else if (method == "POST" || method == "PUT" || method == "PATCH")
            {
                request.ContentLength = 0;
            }

            return request;
        }

        /// <summary>
        /// Reads the whole body as UTF-8 whatever charset the response declares. A null stream
        /// yields null.
        /// </summary>
        static string ReadText(WebResponse response)
        {
            using (var stream = response.GetResponseStream())
            {
                if (stream == null)
                    return null;
                using (var reader = new StreamReader(stream, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        Exception ToException(WebException exception)
        {
            var response = exception.Response as HttpWebResponse;
            // With no HTTP response, the message carries only the URL and the WebException
            // message.
            if (response == null)
                return new GTINException(string.Format("Ошибка обращения к {0}: {1}", Url, exception.Message), exception);

            string text;
            // If reading the error body fails with an IOException, the message simply has no body
            // text.
            try
            {
                text = ReadText(response);
            }
            catch (IOException)
            {
                text = null;
            }

            // For status 404 with description Not Found, the message reads "Ошибка обращения к
            // <Url>: 404 Not Found. <body>".
            var message = string.Format("Ошибка обращения к {0}: {1} {2}. {3}", Url, (int)response.StatusCode, response.StatusDescription, text);
            // A 401 becomes HttpUnauthorizedAccessException without the inner WebException; every
            // other status becomes GTINException, which keeps it.
            if (response.StatusCode == HttpStatusCode.Unauthorized)
                return new HttpUnauthorizedAccessException(message);
            return new GTINException(message, exception);
        }
    }
}
