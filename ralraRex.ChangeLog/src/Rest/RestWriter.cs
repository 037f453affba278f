/*
 * Posts each log record as UTF-8 JSON to api/ChangeLog under a configured base address. It uses
 * one HttpClient, built in the constructor with an optional proxy and Basic authentication. The
 * synchronous Write blocks on WriteAsync, and any non-success status becomes an
 * InvalidOperationException carrying the code and reason phrase.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ralraRex.ChangeLog.Interfaces;
using ralraRex.ChangeLog.Models;
using ralraRex.Rest.Configurations;

namespace ralraRex.ChangeLog.Rest
{
	/// <summary>
	/// Sends the change log to the REST service (POST api/ChangeLog with the record as JSON),
	/// which passes it on to RabbitMQ. A reply other than success is an error.
	/// </summary>
	public class RestWriter : IChangeLogWriter
	{
		public const string ChangeLogPath = "api/ChangeLog";

		private readonly HttpClient client;

		public RestWriter(EmptyRestConfiguration configuration)
		{
			if (configuration == null)
				throw new ArgumentNullException("configuration");
			if (string.IsNullOrEmpty(configuration.BaseAddress))
				throw new ArgumentException("Не задан адрес сервиса журнала изменений (BaseAddress)", "configuration");
			HttpClientHandler handler = new HttpClientHandler();
			if (configuration.UseProxy && !string.IsNullOrEmpty(configuration.ProxyAddress))
			{
				WebProxy proxy = new WebProxy(configuration.ProxyAddress, configuration.ProxyPort);
				if (!string.IsNullOrEmpty(configuration.ProxyUser))
					proxy.Credentials = new NetworkCredential(configuration.ProxyUser, configuration.ProxyPassword);
				handler.Proxy = proxy;
				handler.UseProxy = true;
			}
			string baseAddress = configuration.BaseAddress.EndsWith("/") ? configuration.BaseAddress : configuration.BaseAddress + "/";
			client = new HttpClient(handler) { BaseAddress = new Uri(baseAddress) };
			if (!string.IsNullOrEmpty(configuration.User))
			{
				// Basic credentials are Base64 of the UTF-8 text user:password; an empty User
				// sends no Authorization header at all.
				string credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(configuration.User + ":" + configuration.Password));
				client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", credentials);
			}
		}

		public void Write(LogRecord record)
		{
			// WriteAsync uses ConfigureAwait(false), so this blocking wait does not need the
			// caller's synchronization context to finish.
			WriteAsync(record, CancellationToken.None).GetAwaiter().GetResult();
		}

		public async Task WriteAsync(LogRecord record, CancellationToken cancellationToken)
		{
			if (record == null)
				throw new ArgumentNullException("record");
			string json = JsonConvert.SerializeObject(record);
			using (StringContent content = new StringContent(json, Encoding.UTF8, "application/json"))
			using (HttpResponseMessage response = await client.PostAsync(ChangeLogPath, content, cancellationToken).ConfigureAwait(false))
			{
				// Only a status outside the 2xx range is an error; the response body is never
				// read.
				if (!response.IsSuccessStatusCode)
					throw new InvalidOperationException(string.Format("Сервис журнала изменений вернул {0} ({1})", (int)response.StatusCode, response.ReasonPhrase));
			}
		}

		public void Dispose()
		{
			client.Dispose();
		}
	}
}
