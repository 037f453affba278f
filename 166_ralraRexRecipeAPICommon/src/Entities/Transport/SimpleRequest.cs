/*
 * Describes an HTTP call as plain data and turns it into an HttpWebRequest on demand, merging in
 * query parameters, timeout, headers, proxy and client certificates. It also renders the request
 * as a log line and looks up certificates by thumbprint in the current user's stores. A new
 * instance gets a fresh Id and an empty certificate list. Callers fill in the rest before
 * ConnectionManager sends it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace ralraRex.RecipeAPI.Common.Entities.Transport
{
	[Serializable]
	public class SimpleRequest
	{
		public SimpleRequest()
		{
			Id = Guid.NewGuid();
			IsBase64Encode = false;
			Certificates = new List<X509Certificate>();
		}
		
		/// <summary>
		/// Id запроса
		/// </summary>
		public Guid Id { get; set; }

		/// <summary>
		/// Имя запроса
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Базовый адрес запроса
		/// </summary>
		public string Url { get; set; }

		/// <summary>
		/// Параметры тела запроса
		/// </summary>
		public string Body { get; set; }

		/// <summary>
		/// Задает значение для заголовка Accept в запросе HTTP.
		/// </summary>
		public string Accept { get; set; }

		/// <summary>
		/// ToHttpWebRequest merges these into Url. A key present both here and in Url's own query
		/// takes the value from here.
		/// </summary>
		public NameValueCollection QueryParams { get; set; }

		/// <summary>
		/// Параметры заголовков запроса
		/// </summary>
		public NameValueCollection Headers { get; set; }

		/// <summary>
		/// Задает данные прокси-сервера для запроса Интернет-ресурса.
		/// </summary>
		public WebProxy Proxy { get; set; }

		public string ContentType { get; set; }

		/// <summary>
		/// Время ожидания выполнения запроса
		/// </summary>
		public int ConnectionTimeout { get; set; }

		public string Method { get; set; }

		/// <summary>
		/// When true, ToString logs the request text passed through
		/// RecipeApiCommonUtils.Base64Encode instead of as plain text.
		/// </summary>
		public bool IsBase64Encode { get; set; }

		/// <summary>
		/// Must not be null, because ToHttpWebRequest calls Any() on it. Every entry is attached as
		/// a client certificate.
		/// </summary>
		public List<X509Certificate> Certificates { get; set; }

		public override string ToString()
		{
			// The text is Url, then one key:value line per header, then a blank line, then Body.
			// The whole block may be encoded, is prefixed with Name[Id], and is finally
			// HTML-decoded so that entities such as &amp; print as &.
			var requestString = new StringBuilder();
			requestString.AppendLine(Url);
			if (Headers != null)
			{
				foreach (var key in Headers.AllKeys)
				{
					requestString.AppendFormat("{0}:{1}{2}", key, Headers[key], Environment.NewLine);
				}
			}
			requestString.AppendLine(Environment.NewLine);
			requestString.AppendLine(Body);
			var message = string.Format("{0}[{1}]: Выполняется запрос: {2}", Name, Id, IsBase64Encode ? RecipeApiCommonUtils.Base64Encode(requestString.ToString()) : requestString.ToString());
			message = HttpUtility.HtmlDecode(message);
			return message;
		}

		public HttpWebRequest ToHttpWebRequest()
		{
			if (QueryParams != null && QueryParams.HasKeys())
			{
				//Собираем Querystring запроса
				var builder = new UriBuilder(Url);
				var pairs = HttpUtility.ParseQueryString(builder.Query);
				foreach (var key in QueryParams.AllKeys)
				{
					pairs[key] = QueryParams[key];
				}
				builder.Query = pairs.ToString();
				Url = builder.ToString();
			}

			//Создаем request
			var request = (HttpWebRequest)WebRequest.Create(Url);
			// ConnectionTimeout is in seconds. A value of 0 selects the default of 30 s, giving
			// 30000 ms, while 15 gives 15000 ms.
			request.Timeout = (ConnectionTimeout == 0 ? 30 : ConnectionTimeout) * 1000;
			if (!string.IsNullOrEmpty(ContentType))
			{
				request.ContentType = ContentType;
			}
			request.Method = Method;
			if (Certificates.Any())
			{
				request.ClientCertificates.AddRange(Certificates.ToArray());
			}
			request.Proxy = Proxy;
			request.Accept = Accept;
			// The collection is added as a whole. Restricted headers such as Content-Type or
			// Accept must go through their dedicated properties, which are set above.
			if (Headers != null && Headers.Count > 0)
			{
				request.Headers.Add(Headers);
			}
			return request;
		}

		/// <summary>
		/// Reads the certificate file here, so a wrong path or password throws now rather than at
		/// send time. The certificate is then queued for ToHttpWebRequest to attach.
		/// </summary>
		public void AddCertificate(string filePath, string password)
		{
			var certificate = new X509Certificate(filePath, password);
			Certificates.Add(certificate);
		}

		/// <summary>
		/// Получение сетификата из хранилища личных сертификатов по отпечатку
		/// </summary>
		public X509Certificate2 GetCertificate(string thumbprint)
		{
			// certificate in cert store, i.e., with associated private key
			thumbprint = Regex.Replace(thumbprint, @"[^\da-fA-F]", string.Empty).ToUpper();
			// Non-hex characters are stripped and letters uppercased first, so "ab:cd 12" is
			// searched as ABCD12. The search covers the CurrentUser personal store with validOnly
			// set to false, so expired or untrusted certificates still match. The first match is
			// returned and is not added to Certificates.
			var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
			try
			{
				store.Open(OpenFlags.ReadOnly);
				var certificates = store.Certificates;
				var certificateCollection = certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);
				if (certificateCollection.Count == 0)
				{
					// A thumbprint with no match raises FileNotFoundException instead of returning
					// null.
					throw new System.IO.FileNotFoundException(string.Format("Cert with thumbprint: '{0}' not found in local machine cert store.", thumbprint));
				}
				return certificateCollection[0];
			}
			finally
			{
				store.Close();
			}
		}

		/// <summary>
		/// Получение сетификата из хранилища корневых сертификатов по отпечатку
		/// </summary>
		public X509Certificate2 GetCertificateRoot(string thumbprint)
		{
			thumbprint = Regex.Replace(thumbprint, @"[^\da-fA-F]", string.Empty).ToUpper();
			// Performs the same lookup as GetCertificate, but in the CurrentUser trusted root
			// store.
			var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
			try
			{
				store.Open(OpenFlags.ReadOnly);
				var certificates = store.Certificates;
				var certificateCollection = certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);
				if (certificateCollection.Count == 0)
				{
					throw new System.IO.FileNotFoundException(string.Format("Cert with thumbprint: '{0}' not found in local machine cert store.", thumbprint));
				}
				return certificateCollection[0];
			}
			finally
			{
				store.Close();
			}
		}
	}
}
