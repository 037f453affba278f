/*
 * Async client for the cash-register REST service, built on blocking HttpWebRequest calls that run
 * inside tasks. Every public method builds a path under /api/v1/inventories. Reads go through
 * GetAsync, which deserializes JSON on HTTP 200. Writes call SendAsync directly and return only
 * the status and the raw body. SendAsync adds the access token header, writes an optional UTF-8
 * JSON body and reads the reply; HTTP error statuses come back as ordinary results, not
 * exceptions. All JSON passes through one static serializer configuration.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using ralraRex.Evotor.Api.Interfaces;
using ralraRex.Evotor.Api.Models;
using ralraRex.Evotor.Api.Models.Transactions;

namespace ralraRex.Evotor.Api
{
    /// <summary>
    /// Клиент REST-сервиса касс, версия 1: запросы с токеном в заголовке X-Authorization, JSON в
    /// camelCase. Ответ с кодом не 200 возвращается с кодом и текстом, без исключения.
    /// </summary>
    public class EvotorApiV1 : IEvotorApi
    {
        private readonly string baseAddress;
        private readonly string accessToken;

        /// <summary>
        /// Shared by all instances and calls: camelCase property names, TransactionConverter, and
        /// NullValueHandling.Ignore. That last option drops null properties from request bodies,
        /// and when reading it leaves a property's default in place when the JSON holds null.
        /// </summary>
        private static readonly JsonSerializerSettings jsonSettings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            NullValueHandling = NullValueHandling.Ignore,
            Converters = { new TransactionConverter() }
        };

        /// <summary>
        /// Only the base address is checked; the token is stored as given.
        /// </summary>
        public EvotorApiV1(string baseAddress, string accessToken)
        {
            if (string.IsNullOrEmpty(baseAddress))
                throw new ArgumentNullException(nameof(baseAddress));
            // Every path starts with '/', so trimming here means a base ending in '/' plus
            // '/api/v1/...' still yields a single slash.
            this.baseAddress = baseAddress.TrimEnd('/');
            this.accessToken = accessToken;
        }

        /// <summary>
        /// The three search reads send a GET with no query string and deserialize a JSON array.
        /// </summary>
        public Task<EvotorResponse<EvotorBaseHeader, List<EvotorStore>>> GetStoresAsync(CancellationToken cancellationToken)
        {
            return GetAsync<List<EvotorStore>>("/api/v1/inventories/stores/search", cancellationToken);
        }

        public Task<EvotorResponse<EvotorBaseHeader, List<EvotorDevice>>> GetDevicesAsync(CancellationToken cancellationToken)
        {
            return GetAsync<List<EvotorDevice>>("/api/v1/inventories/devices/search", cancellationToken);
        }

        public Task<EvotorResponse<EvotorBaseHeader, List<EvotorEmployee>>> GetEmployeesAsync(CancellationToken cancellationToken)
        {
            return GetAsync<List<EvotorEmployee>>("/api/v1/inventories/employees/search", cancellationToken);
        }

        public Task<EvotorResponse<EvotorBaseHeader, List<EvotorDocument>>> GetDocumentsAsync(string storeUuid, string deviceUuid,
            DateTime? dateFrom, DateTime? dateTo, string[] types, CancellationToken cancellationToken)
        {
            // Each filter is added only when it is given, and every value is URL-escaped. The
            // types are joined with commas into one parameter, so types {A, B} becomes
            // types=A%2CB.
            var query = new List<string>();
            if (!string.IsNullOrEmpty(deviceUuid))
                query.Add("deviceUuid=" + Uri.EscapeDataString(deviceUuid));
            // dateFrom and dateTo become gtCloseDate and ltCloseDate, formatted in UTC by
            // FormatDate.
            if (dateFrom.HasValue)
                query.Add("gtCloseDate=" + Uri.EscapeDataString(FormatDate(dateFrom.Value)));
            if (dateTo.HasValue)
                query.Add("ltCloseDate=" + Uri.EscapeDataString(FormatDate(dateTo.Value)));
            if (types != null && types.Length > 0)
                query.Add("types=" + Uri.EscapeDataString(string.Join(",", types)));
            // '?' is added only when at least one filter exists, and the parameters are joined
            // with '&'.
            string path = StorePath(storeUuid) + "/documents" + (query.Count > 0 ? "?" + string.Join("&", query) : "");
            return GetAsync<List<EvotorDocument>>(path, cancellationToken);
        }

        public Task<EvotorResponse<EvotorBaseHeader>> DeleteProductsAsync(string storeUuid, IEnumerable<string> productUuids, CancellationToken cancellationToken)
        {
            string path = StorePath(storeUuid) + "/products/delete";
            // Each uuid becomes its own repeated parameter, so {a, b} gives ?uuid=a&uuid=b. A null
            // list sends no query, while an empty list still adds a bare '?'.
            if (productUuids != null)
                path += "?" + string.Join("&", productUuids.Select(uuid => "uuid=" + Uri.EscapeDataString(uuid)));
            // DELETE is sent with no body.
            return SendAsync("DELETE", path, null, cancellationToken);
        }

        public Task<EvotorResponse<EvotorBaseHeader>> SetProductsAsync(string storeUuid, List<EvotorProduct> products, CancellationToken cancellationToken)
        {
            // Serialized with the shared settings, so null product fields are left out; a null
            // list is sent as the JSON literal null.
            return SendAsync("POST", StorePath(storeUuid) + "/products", JsonConvert.SerializeObject(products, jsonSettings), cancellationToken);
        }

        public Task<EvotorResponse<EvotorBaseHeader>> SetQuantitiesAsync(string storeUuid, List<KeyValuePair<string, decimal>> quantities, CancellationToken cancellationToken)
        {
            // Each pair becomes an object with uuid and quantity, names the camelCase resolver
            // leaves unchanged. A null list makes Select throw ArgumentNullException right here,
            // before any task starts.
            var body = quantities.Select(q => new { uuid = q.Key, quantity = q.Value }).ToList();
            return SendAsync("POST", StorePath(storeUuid) + "/products/quantity", JsonConvert.SerializeObject(body, jsonSettings), cancellationToken);
        }

        private static string StorePath(string storeUuid)
        {
            // A null uuid becomes an empty segment, giving a path that ends in 'stores/' instead
            // of an exception. Escaping keeps the uuid a single path segment.
            return "/api/v1/inventories/stores/" + Uri.EscapeDataString(storeUuid ?? string.Empty);
        }

        private static string FormatDate(DateTime date)
        {
            // Converts to UTC first, then prints with milliseconds and a literal '+0000' suffix,
            // so a local 12:30:00 at UTC+3 becomes 09:30:00.000+0000. A value of Unspecified kind
            // is treated as local.
            return date.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss.fff'+0000'", CultureInfo.InvariantCulture);
        }

        private Task<EvotorResponse<EvotorBaseHeader, T>> GetAsync<T>(string path, CancellationToken cancellationToken)
        {
            // If the send task was canceled, NotOnCanceled cancels this continuation instead of
            // running it.
            return SendAsync("GET", path, null, cancellationToken).ContinueWith(t =>
            {
                // t.Result throws if SendAsync faulted, so the returned task faults too, with the
                // original error nested in an AggregateException.
                var response = new EvotorResponse<EvotorBaseHeader, T> { HttpCode = t.Result.HttpCode, Response = t.Result.Response };
                // Content is filled only for 200 with a non-empty body; any other status leaves it
                // at its default, and HttpCode and Response still carry the reply. A body that
                // does not match T throws here and faults the task.
                if (response.HttpCode == 200 && !string.IsNullOrEmpty(response.Response))
                    response.Content = JsonConvert.DeserializeObject<T>(response.Response, jsonSettings);
                return response;
            }, cancellationToken, TaskContinuationOptions.NotOnCanceled, TaskScheduler.Default);
        }

        private Task<EvotorResponse<EvotorBaseHeader>> SendAsync(string method, string path, string body, CancellationToken cancellationToken)
        {
            // The blocking request runs as a LongRunning task. A token that is already canceled
            // before the task starts means the body never runs and the task ends as canceled.
            return Task.Factory.StartNew(() =>
            {
                var request = (HttpWebRequest)WebRequest.Create(baseAddress + path);
                request.Method = method;
                request.Accept = "application/json";
                // The token goes in the custom X-Authorization header, not the standard
                // Authorization header.
                request.Headers["X-Authorization"] = accessToken;
                // Cancelling during the call runs Abort, which makes the pending request throw a
                // WebException. The registration is disposed when the block exits, so a later
                // cancel does not touch a finished request.
                using (cancellationToken.Register(request.Abort))
                {
                    if (body != null)
                    {
                        // ContentType and ContentLength are set before GetRequestStream, because
                        // headers cannot change once the stream is open. The length is in UTF-8
                        // bytes, not characters, so 'é' counts as 2.
                        byte[] bytes = Encoding.UTF8.GetBytes(body);
                        request.ContentType = "application/json";
                        request.ContentLength = bytes.Length;
                        using (Stream stream = request.GetRequestStream())
                            stream.Write(bytes, 0, bytes.Length);
                    }
                    try
                    {
                        using (var response = (HttpWebResponse)request.GetResponse())
                            return Read(response);
                    }
                    catch (WebException ex) when (ex.Response is HttpWebResponse)
                    {
                        // A non-success status arrives as a WebException that carries the
                        // response. The filter catches only those and reads them like a success,
                        // so a 404 or 500 returns its code and body. An exception with no
                        // response, such as a timeout or abort, faults the task.
                        using (var response = (HttpWebResponse)ex.Response)
                            return Read(response);
                    }
                }
            }, cancellationToken, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        private static EvotorResponse<EvotorBaseHeader> Read(HttpWebResponse response)
        {
            // Reads the whole body as UTF-8 whatever charset the server declares, and records the
            // numeric status code.
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return new EvotorResponse<EvotorBaseHeader> { HttpCode = (int)response.StatusCode, Response = reader.ReadToEnd() };
        }
    }
}
