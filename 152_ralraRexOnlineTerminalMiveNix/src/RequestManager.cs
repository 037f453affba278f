/*
 * Builds the HTTP requests that capture, cancel or refund an order with the remote service.
 * Request keeps the body, method, target URI, headers and client certificates, and a sender reads
 * them through its public properties. OrderRequest.Init adds the bearer token, the JSON content
 * headers and an optional certificate taken from the user store. Each concrete SetRequest runs
 * Init, serializes the order to JSON and sets a PUT to the matching URL from the settings.
 * SetRequest must therefore run before Body is read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;
using Newtonsoft.Json;
using ralraRex.OnlineTerminal.Common;

#pragma warning disable

namespace ralraRex.OnlineTerminal.MiveNix
{

    /// <summary>
    /// Holds mutable request state for the subclasses; nothing is sent from here.
    /// </summary>
    public abstract class Request : IRequest
    {
        protected string body;
        protected string url;
        protected string path;
        protected string method;
        protected Uri uriPath;
        
        public Request()
        {
        }

        protected Dictionary<string, string> headers = new Dictionary<string, string>();
        protected string certFilePath;
        protected string certFilePassword;

        public Dictionary<string, string> Headers
        {
            get { return headers; }
        }
        public byte[] Body
        {
            get
            {
                // Re-encodes the string as UTF-8 on every read. Only SetRequest assigns body, so
                // reading this earlier passes null to GetBytes, which throws.
                return Encoding.UTF8.GetBytes(body);
            }
        }

        public Uri Path
        {
            get { return uriPath; }
            set { uriPath = value; }
        }

        public string Method
        {
            get { return method; }
        }

        public void SetPath(string overridedPath)
        {
            path = overridedPath;
        }

        /// <summary>
        /// Replaces an existing value instead of adding a second entry, so repeated Init calls
        /// leave one header per key and the last value wins. Keys use the default case-sensitive
        /// comparer, so "Accept" and "accept" would be two separate entries.
        /// </summary>
        protected void AddHeader(string key, string value)
        {
            if (headers.ContainsKey(key))
            {
                headers[key] = value;
            }
            else
            {
                headers.Add(key, value);
            }
        }

        /// <summary>
        /// Joins the pairs as form data: {a:1, b:2} becomes "a=1&amp;b=2&amp;", and TrimEnd then
        /// drops the final ampersand. An empty dictionary gives an empty string. The pairs follow
        /// the dictionary's enumeration order.
        /// </summary>
        protected string GenerateDataBody(Dictionary<string, string> parameters)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var key in parameters.Keys)
            {
                sb.AppendFormat("{0}={1}&", key, parameters[key]);
            }
            string result = sb.ToString().TrimEnd('&');

            return result;
        }

        List<System.Security.Cryptography.X509Certificates.X509Certificate> certificates = new List<System.Security.Cryptography.X509Certificates.X509Certificate>();

        //Просто добавляет сертификат с закрытым ключом по пути
        protected void AddCertificate(string filePath,string password)
        {
            System.Security.Cryptography.X509Certificates.X509Certificate cert =
                new System.Security.Cryptography.X509Certificates.X509Certificate(filePath, password);
            certificates.Add(cert);
        }

        /// <summary>
        /// Searches the current user's personal store. Every character that is not a hex digit is
        /// removed and the rest is upper-cased, so "ab cd:12" becomes "ABCD12" before the search.
        /// </summary>
        private System.Security.Cryptography.X509Certificates.X509Certificate2 GetCertificate(string thumbprint)
        {
            thumbprint = System.Text.RegularExpressions.Regex.Replace(
                                         thumbprint, @"[^\da-fA-F]", string.Empty).ToUpper();
            System.Security.Cryptography.X509Certificates.X509Store store =
                                    new System.Security.Cryptography.X509Certificates.X509Store(
                                        System.Security.Cryptography.X509Certificates.StoreName.My,
                                            System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser);

            try
            {
                store.Open(System.Security.Cryptography.X509Certificates.OpenFlags.ReadOnly);
                System.Security.Cryptography.X509Certificates.X509Certificate2Collection certCol = store.Certificates;
                // Because validOnly is false, expired or untrusted certificates also match, and
                // the first match is returned.
                System.Security.Cryptography.X509Certificates.X509Certificate2Collection signingCert =
                                certCol.Find(System.Security.Cryptography.X509Certificates.X509FindType.FindByThumbprint, thumbprint, false);
                // When nothing matches, a FileNotFoundException is thrown, and the finally block
                // closes the store on both paths.
                if (signingCert.Count == 0)
                    throw new System.IO.FileNotFoundException(
                                        string.Format("Cert with thumbprint: '{0}' not found in local machine cert store.", thumbprint));
                return signingCert[0];
            }
            finally
            {
                store.Close();
            }
        }

        //Добавляет сертификат по Thumbprint
        protected void AddCertificate(string thumbprint)
        {
            System.Security.Cryptography.X509Certificates.X509Certificate2 certificate =
                GetCertificate(thumbprint);

            certificates.Add(certificate);
        }

        public System.Security.Cryptography.X509Certificates.X509Certificate[] Certificates
        {
            // Returns a new array on each call, so callers cannot change the internal list through
            // it.
            get { return this.certificates.ToArray(); }
        }

        public string BodyString { get { return body; } }
    }

    public abstract class OrderRequest : Request,IRequest
    { 
        public OrderRequest()
        {
        }

        public OrderRequest(string token,
            MiveNixSettings settings)
        {
            Init(token, settings);
        }

        /// <summary>
        /// Sets the headers and, when a thumbprint is configured, appends the matching certificate.
        /// If no certificate matches, this call throws.
        /// </summary>
        public void Init(string token,
            MiveNixSettings settings)
        {
            // The header value is "Bearer " followed by the token; a later Init call overwrites
            // it.
            AddHeader("Authorization", String.Format("Bearer {0}", token));
            AddHeader("content-type", "application/json");
            AddHeader("accept", "application/json");
            if (!String.IsNullOrEmpty(settings.SertificateThumb))
            {
                AddCertificate(settings.SertificateThumb);
            }

            url = settings.RemoteUrl;

        }

    }

    public class CancelOrderRequest : OrderRequest, ISetRequest
    {
        Order order;

        public CancelOrderRequest()
            : base()
        {
        }

        public CancelOrderRequest(Order requestOrder, string token, MiveNixSettings settings) 
            : base(token,settings)
        {
            SetRequest(requestOrder,settings);
        }

        /// <summary>
        /// Init runs here with settings.Token after any constructor call, so the Authorization
        /// header ends up carrying settings.Token. Null properties are written as JSON null.
        /// </summary>
        public void SetRequest(Order requestOrder, MiveNixSettings settings)
        {
            Init(settings.Token, settings);
            order = requestOrder;

            body = Newtonsoft.Json.JsonConvert.SerializeObject(order);

            // new Uri throws if UrlCancel is null or is not an absolute URI, and in that case
            // method is never set.
            Path = new Uri(settings.UrlCancel);
            method = "PUT";
        }
    }

    public class CaptureOrderRequest : OrderRequest, ISetRequest
    {
        Order order;

        public CaptureOrderRequest()
            : base()
        {
        }
        
        public CaptureOrderRequest(Order requestOrder, string token, MiveNixSettings settings)
            : base(token, settings)
        {
            SetRequest(requestOrder, settings);
        }

        /// <summary>
        /// Follows the same steps as cancel, except that the serializer drops null properties. An
        /// order whose id_internet_order_global is unset is therefore sent with only
        /// legal_pers_short and store_name inside data.
        /// </summary>
        public void SetRequest(Order requestOrder, MiveNixSettings settings)
        {
            Init(settings.Token, settings);
            order = requestOrder;

            //--------------Убираем пустые поля---------------
            body = Newtonsoft.Json.JsonConvert.SerializeObject(order,Formatting.None,
                                                new JsonSerializerSettings {
                                                    NullValueHandling = NullValueHandling.Ignore 
                                                });
            Path = new Uri(settings.UrlCapture);
            method = "PUT";
        }
    }

    public class RefundOrderRequest : OrderRequest, ISetRequest
    {
        Order order;

        public RefundOrderRequest()
            : base()
        {
        }

        public RefundOrderRequest(Order requestOrder, string token, MiveNixSettings settings)
            : base(token, settings)
        {
            SetRequest(requestOrder, settings);
        }

        /// <summary>
        /// As with cancel, the whole order is serialized with nulls kept and sent as a PUT, here to
        /// UrlRefund.
        /// </summary>
        public void SetRequest(Order requestOrder, MiveNixSettings settings)
        {
            Init(settings.Token, settings);
            order = requestOrder;

            body = Newtonsoft.Json.JsonConvert.SerializeObject(order);

            Path = new Uri(settings.UrlRefund);
            method = "PUT";
        }
    }
}
