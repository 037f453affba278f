/*
 * An HTTP call as a Work. Op sets the URL, the fluent methods set headers, certificate, body and
 * verb on one KzRestRequest, and OnExecute sends it and parses the reply text with Kz.Json.
 */
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.Extensions.Works
{
    /// <summary>
    /// HTTP-запрос как работа: ответ в JSON читается в <typeparamref name="T"/>.
    /// </summary>
    public class WebWork<T> : Work<T>
    {
        readonly KzRestRequest _request;
        /// <summary>
        /// GET unless POST() is called; whichever of GET() or POST() runs last wins.
        /// </summary>
        string _method = "GET";

        WebWork(string url)
        {
            _request = new KzRestRequest(url);
        }

        public static WebWork<T> Op(string url)
        {
            return new WebWork<T>(url);
        }

        public WebWork<T> Header(HttpRequestHeader header, string value)
        {
            _request.Header(header, value);
            return this;
        }

        public WebWork<T> Certificate(X509Certificate2 certificate)
        {
            _request.Certificate(certificate);
            return this;
        }

        public WebWork<T> Content(string content)
        {
            _request.Content(content);
            return this;
        }

        public WebWork<T> GET()
        {
            _method = "GET";
            return this;
        }

        public WebWork<T> POST()
        {
            _method = "POST";
            return this;
        }

        protected override void OnExecute()
        {
            // Cleared first so that a send or parse failure leaves the default. Unlike CmdWork<T>,
            // exceptions are not caught here and pass on to the Work base.
            Result = default(T);
            Result = GTINUtils.Read<T>(Kz.Json, _request.Send(_method));
        }
    }
}
