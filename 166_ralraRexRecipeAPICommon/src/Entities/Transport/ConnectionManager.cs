/*
 * Sends one HTTP request built from a SimpleRequest, times the whole exchange and wraps the
 * outcome in a SimpleResponse. Construction sets process-wide ServicePointManager options, so
 * every instance affects all HttpWebRequest traffic in the process. Deriving from
 * MarshalByRefObject lets an instance be used across application domains, and a null lease keeps
 * that remote object alive indefinitely.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Net;

namespace ralraRex.RecipeAPI.Common.Entities.Transport
{
    public class ConnectionManager : MarshalByRefObject
    {
        public ConnectionManager()
            : this(SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls)
        {
        }

        public ConnectionManager(SecurityProtocolType protocolType)
        {
            Logger = RetailRecipeLogger.Instance;
            Initialize(protocolType);
        }

        #region Свойства

        /// <summary>
        /// Логгер
        /// </summary>
        public RetailRecipeLogger Logger { get; protected set; }

        #endregion

        #region Переопределённые методы

        /// <summary>
        /// Позволяет инстансу подключения жить бессрочно
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        #endregion

        #region Методы
        public SimpleResponse SendRequestAndGetResponse(SimpleRequest requestWrapper)
        {
            // Timing starts before the request object is built and stops after the response body
            // has been read, so ElapsedMilliseconds covers connecting, uploading and downloading.
            var stopWatch = Stopwatch.StartNew();
            // This call sits outside the try, so an error while building the request, such as a
            // malformed Url, reaches the caller instead of becoming a failed response.
            var httpWebRequest = requestWrapper.ToHttpWebRequest();
            var body = requestWrapper.Body;

            SimpleResponse response;
            try
            {
                // A null or empty body skips GetRequestStream entirely, which GET requests need
                // because they cannot carry a body.
                if (!string.IsNullOrEmpty(body))
                {
                    using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                    {
                        streamWriter.Write(body);
                        streamWriter.Flush();
                    }
                }

                // SimpleResponse reads the whole body inside this using block, before the response
                // is disposed.
                using (var httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
                {
                    response = new SimpleResponse(httpWebResponse);
                }
            }
            catch (WebException webException)
            {
                // Non-2xx statuses arrive here as WebException. Response is null when there was no
                // HTTP reply at all, as with timeouts or connection errors; the result then has an
                // empty body and only the error fields set. Other exception types are not caught.
                Logger.Error("Произошла ошибка WebException");
                Logger.Error(webException);
                var httpResponse = (HttpWebResponse)webException.Response;
                response = new SimpleResponse(httpResponse, webException);
            }
            stopWatch.Stop();

            response.ElapsedMilliseconds = stopWatch.ElapsedMilliseconds;
            // Copying Id and Name lets the response be matched to its request in the logs.
            response.Id = requestWrapper.Id;
            response.Name = requestWrapper.Name;

            return response;
        }
        #endregion

        public void Initialize(SecurityProtocolType protocolType)
        {
            // Expect100Continue makes requests with a body wait for the server's 100-Continue
            // before sending it.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = protocolType;
        }
    }
}
