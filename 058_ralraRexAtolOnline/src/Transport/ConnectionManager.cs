/*
 * Sends one SimpleRequest synchronously and wraps the outcome in a SimpleResponse, timing the call
 * and copying the request's Id and Name onto the result. Constructing an instance sets
 * ServicePointManager.SecurityProtocol to TLS 1.2 by default, or to the given protocol. A
 * WebException does not escape: it becomes a response carrying its message and any error body.
 */
using ralraRex.AtolOnline.BusinessLogic;
using System;
using System.Diagnostics;
using System.Net;
using System.Text;

namespace ralraRex.AtolOnline.Transport
{
    /// <summary>
    /// Менеджер соединений, инкапсулирует логику обработки HTTP запросов.
    /// </summary>
    public class ConnectionManager : MarshalByRefObject
    {
        public ConnectionManager() : this(SecurityProtocolType.Tls12)
        {

        }

        public ConnectionManager(SecurityProtocolType protocolType)
        {
            Initialize(protocolType);
        }

        /// <summary>
        /// Returning null gives a remoted instance an infinite lease, so .NET Remoting lifetime
        /// management does not release it.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public SimpleResponse SendRequestAndGetResponse(SimpleRequest requestWrapper)
        {
            Stopwatch sw = Stopwatch.StartNew();

            // ToHttpWebRequest runs before Body is read, and it rewrites Url when query parameters
            // are set.
            var request = requestWrapper.ToHttpWebRequest();
            var requestBody = requestWrapper.Body;
            Logger.Trace($"Начинаем отправку запроса {requestWrapper.Id}. Body = {requestBody}, ToString() запроса = {requestWrapper.ToString()}");
            SimpleResponse responseWrapper;
            try
            {
                // The request stream is opened only for a non-empty body, so a bodiless GET never
                // calls GetRequestStream.
                if (!string.IsNullOrEmpty(requestBody))
                {
                    // Disposing the writer also closes the request stream before GetResponse is
                    // called.
                    using (var streamWriter = new System.IO.StreamWriter(request.GetRequestStream()))
                    {
                        streamWriter.Write(requestBody);
                        streamWriter.Flush();
                    }
                }

                Logger.Trace(string.Format($"Получаем ответ на запрос {requestWrapper.Id}"));
                using (var httpResponse = (HttpWebResponse)request.GetResponse())
                {
                    responseWrapper = new SimpleResponse(httpResponse);
                }
            }
            catch (WebException ex)
            {
                // ex.Response is null when no HTTP reply arrived, e.g. after a timeout.
                // SimpleResponse then gets an empty body but still carries the error message, so
                // Success is false.
                HttpWebResponse httpWebResponse = (HttpWebResponse)ex.Response;
                responseWrapper = new SimpleResponse(httpWebResponse, ex);
            }

            sw.Stop();
            // The elapsed time covers building the request, sending the body and reading the whole
            // response body.
            responseWrapper.ElapsedMilliseconds = sw.ElapsedMilliseconds;
            responseWrapper.Id = requestWrapper.Id;
            responseWrapper.Name = requestWrapper.Name;

            Logger.Trace(string.Format($"Возвращаем ответ на запрос {requestWrapper.Id}"));
            return responseWrapper;
        }

        public void Initialize(SecurityProtocolType protocolType)
        {
            // This is a process-wide setting: it affects every connection the process opens later,
            // not only this instance's.
            ServicePointManager.SecurityProtocol = protocolType;
        }

        private string ReadHttpResponse(HttpWebResponse httpResponse)
        {
            if (httpResponse == null)
            {
                return string.Empty;
            }

            string responseData;
            var responseEncoding = UTF8Encoding.UTF8;
            using (var reader = new System.IO.StreamReader(httpResponse.GetResponseStream(), responseEncoding))
            {
                responseData = reader.ReadToEnd();
            }

            return responseData;
        }
    }
}
