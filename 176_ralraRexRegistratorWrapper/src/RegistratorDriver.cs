/*
 * Drives a disposal registrator over HTTPS with JSON. Every call builds its URL from Server and
 * Port, goes through the shared Request helper on one HttpClient, and is deserialized with
 * Newtonsoft.Json. Long-running work follows a submit-then-poll pattern: a POST to requests
 * carrying a fresh Guid must answer 201 Created, then GET requests/{id} repeats until the status
 * is final or the wait runs out. SetCredentials puts a Basic authorization header on the client
 * that every later request carries. Mark check results are cached per instance, and log text goes
 * to subscribers of OnLogMessage.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using ralraRex.Common.EnumConverters;
using ralraRex.RegistratorWrapper.TransferDataObjects.RequestObjects;
using ralraRex.RegistratorWrapper.TransferDataObjects.ResponseObjects;
using Newtonsoft.Json;

namespace ralraRex.RegistratorWrapper
{
    public class RegistratorDriver : IRegistratorDriver
    {
        private readonly object _locker = new object();
        /// <summary>
        /// One HttpClient per driver instance, so credentials set by SetCredentials
        /// apply only to this instance, and Dispose closes only this instance's client.
        /// </summary>
        private readonly HttpClient Client = new HttpClient();

        /// <summary>
        /// Maps a raw mark string, as passed to CheckMarkingsCodes before any Base64 encoding, to
        /// its last check result. Entries are added only after a ready reply and are never removed,
        /// so repeat checks of the same string return for the life of this instance without
        /// contacting the device.
        /// </summary>
        private Dictionary<string, bool> kizCache = new Dictionary<string, bool>();
        /// <summary>
        /// Local check status codes that count as success, stored as ints because the response
        /// objects carry the status as a plain int. Both CheckMarkingsCodes and the per-mark test
        /// in MakeRegistrationOfDisposalByDocumentsRequisites use this set.
        /// </summary>
        private HashSet<int> successStatuses = new HashSet<int> { (int)ELocalCheckStatus.Ok, (int)ELocalCheckStatus.MarkBufferOk };

        public RegistratorDriver() { }

        //Logg
        public event Action<string> OnLogMessage;

        //Свойства
        public long Id { get; set; }
        /// <summary>
        /// GetUrl inserts Server and Port verbatim into every URL, so both must be set before the
        /// first request.
        /// </summary>
        public string Port { get; set; }
        public string Server { get; set; }
        /// <summary>
        /// Only SetCredentials reads Login and Password, so changing them has no effect until it is
        /// called again.
        /// </summary>
        public string Login { get; set; }
        public string Password { get; set; }
        public string ControlToken { get; set; }
        public string RegistratorId { get; set; }

		//Методы
		public bool Available()
        {
            SetSecurityProtocol();
            RegistratorState state = null;
            var result = false;

            // Any failure in RequestState is logged and swallowed here, including a non-waiting
            // state, which it throws on, so this method reports false instead of throwing.
            try
            {
                state = RequestState();
            }
            catch (Exception ex)
            {
                LogMessage("Avaliable Method exited with Exception");
                LogMessage(ex.ToString());
            }
            finally
            {
                // state stays null whenever RequestState threw, because it throws before
                // returning; only a reply with ProcessState "waiting" gives true.
                if (state != null && state.ProcessState == "waiting")
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Runs only the security-protocol hook and does not set credentials.
        /// </summary>
        public virtual void Initialize()
        {
            SetSecurityProtocol();
        }

        public virtual void SetCredentials()
        {
            // Example: Login "user" and Password "pw" give the ASCII bytes of "user:pw", which are
            // Base64-encoded into the Basic header value.
            var authenticationBytes = Encoding.ASCII.GetBytes(string.Format("{0}:{1}", Login, Password));

            // Set on the client's default headers, so it applies to every request this instance
            // sends afterwards.
            Client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", Convert.ToBase64String(authenticationBytes));
        }

        /// <summary>
        /// Empty hook called at the start of each public operation; a subclass can override it to
        /// adjust protocol settings before requests go out.
        /// </summary>
        protected virtual void SetSecurityProtocol()
        {
        }

        private string GetUrl(string action, string extraData = null)
        {
            return extraData != null ? $"https://{Server}:{Port}/v1/{action}/{extraData}" : $"https://{Server}:{Port}/v1/{action}";
        }

        public RegistratorState RequestState()
        {
            SetSecurityProtocol();

            // Reading .Result blocks until the body is read. A null deserialization, for example
            // from an empty body, is reported as no connection.
            var response = Request(HttpMethod.Get, GetUrl("state"), timeout: 30000);
            var responseContent = response.Content.ReadAsStringAsync();
            var result = JsonConvert.DeserializeObject<RegistratorState>(responseContent.Result);

            if (result == null)
                throw new Exception("Отсутствует подключение к Регистратору Выбытия");

            // Anything other than "waiting" throws, and Available relies on this to report false.
            if (result.ProcessState != "waiting")
				throw new Exception("Регистратору Выбытия не готов к работе");

            return result;
        }

        [Obsolete]
        public RegistratorState RequestState(Int32 timeout)
        {
            // The timeout argument is ignored, and the fixed 30000 ms of the parameterless
            // overload applies.
            return RequestState();
        }

        public RegistratorInfoDevices RequestProperties()
        {
            SetSecurityProtocol();

            var response = Request(HttpMethod.Get, GetUrl("deviceInfo"), timeout: 30000);
            var responseContent = response.Content.ReadAsStringAsync();
            // Unlike RequestState, this has no null or state check, so a null result goes straight
            // back to the caller.
            var result = JsonConvert.DeserializeObject<RegistratorInfoDevices>(responseContent.Result);

            return result;
        }

        public string RegisterRegistrator(string controlToken)
        {
            SetSecurityProtocol();

            //формируем запрос к регистратору выбытия
            var launchRequest = new RegistrationData
            {
                RvRequestId = Guid.NewGuid(),

                Request = new RegistrationData.Requests
                {
                    Type = "registration",
                    RegistrationParams = new RegistrationData.RegistrationParams
                    {
                        ControlToken = controlToken,
                    }
                }
            };

            var data = JsonConvert.SerializeObject(launchRequest);

            // pLogContent false makes Request log "***" in place of the JSON body, so the control
            // token is not written to the log.
            var response = Request(HttpMethod.Post, GetUrl("requests"), data, timeout: 30000, pLogContent: false);

            // Returns the HttpResponseMessage's own string form (status and headers), not the
            // response body; Request only writes the body to the log.
            return response.ToString();
        }

		private bool CancellRequest(System.Guid requestId)
		{
			// Sends DELETE to requests/{id}; any 2xx status gives true and others false, while a
			// timeout or transport failure comes out of Request as an exception.
			var response = Request(
				HttpMethod.Delete,
				GetUrl(
					"requests",
					requestId.ToString()),
				timeout: 30000);

			if (response.IsSuccessStatusCode)
				return true;

			return false;
		}

		// Синхронный запрос КИЗов, отправка запроса и ответ тогда когда придет ответ
		public ReportForDocumentOut MakeRegistrationOfDisposalByDocumentsRequisites(ReportForDocumentOut document, int timeout = 60)
        {
            // The caller's value is overwritten, so the polling window below is always 60 seconds.
            timeout = 60;   // ограничение
            SetSecurityProtocol();

            try
            {
                var requestId = Guid.NewGuid();

                // REGDEV-1093 - Ограничение по длине номера документа
                if (document.Number.Length >= 16)
                {
                    // Example: "AB-12345678901234567" (20 chars) has '-' at index 2, so the 17
                    // chars after it are kept and then cut to the first 16. Without a '-', IndexOf
                    // gives -1, dividingPosition is 0, and only the 16-char cut applies. The
                    // caller's document.Number is changed in place.
                    var dividingPosition = document.Number.IndexOf('-') + 1;
                    if (dividingPosition > 0)
                    {
                        document.Number = document.Number.Substring(dividingPosition, document.Number.Length - dividingPosition);
                    }
                    if (document.Number.Length >= 16)
                    {
                        document.Number = document.Number.Substring(0, 16);
                    }
                }

                // формируем запрос к регистратору выбытия
                var launchRequest = new DocumentOutDataRequest
                {
                    RvRequestId = requestId,

                    Request = new DocumentOutDataRequest.Requests
                    {
                        Type = "registerMarksByRequisites",
                        DocumentOut = new DocumentOutDataRequest.DocumentOut
                        {
                            Type = document.Type,
                            Code = document.Code,
                            CodeName = document.CodeName,
                            Date = document.Date,
                            Series = document.Series,
                            Number = document.Number,
                        },

                        Marks = new Dictionary<Int32, DocumentOutDataRequest.Mark>()
                    }
                };

                // Each mark's Id becomes its key in the request dictionary and is used again to
                // find it in the reply. A duplicate Id makes Dictionary.Add throw, and the catch
                // below wraps that exception.
                foreach (ReportForDocumentOut.Mark item in document.Marks)
                {
                    var markValue = Base64EncodeIfRequired(item.MarkValue);

                    var markObj = new DocumentOutDataRequest.Mark();
                    markObj.MarkValue = markValue;

                    // A whole unit (1/1) leaves SoldPart null, which NullValueHandling.Ignore then
                    // drops from the JSON; a part such as Numerator "1", Denominator "3" is sent
                    // as "1/3".
                    if (!((item.Numerator == "1") && (item.Denominator == "1")))
                    {
                        markObj.SoldPart = $"{item.Numerator}/{item.Denominator}";
                    }

                    launchRequest.Request.Marks.Add(item.Id, markObj);
                }

                var jsonRequest = new JsonSerializerSettings();
                jsonRequest.NullValueHandling = NullValueHandling.Ignore;
                var data = JsonConvert.SerializeObject(launchRequest, Formatting.None, jsonRequest);

                var response = Request(HttpMethod.Post, GetUrl("requests"), data, timeout: 30000);

                // Only 201 Created counts as accepted; any other status stops here before polling
                // starts.
                if (response.StatusCode != HttpStatusCode.Created)
                {
                    throw new Exception("Код маркировки не может быть проверен");
                }

                var repeatRequest = true;

                //условие выхода из цикла ожидания результата
                var startDateTime = DateTime.Now;
                // Elapsed time is checked after each poll, so the last poll can finish well past
                // 60 s, since each request may take up to its 30000 ms timeout.
                var timeToWait = TimeSpan.FromSeconds(timeout);
                LogMessage($"startDateTime = {startDateTime}");
                LogMessage($"timeToWait = {timeout}");

                DocumentOutDataResponse responseObject;
                // The 5 s sleep comes before every poll, including the first, and blocks the
                // calling thread; with 60 s and fast replies that gives roughly twelve polls.
                do
                {
                    // 5 секунд ожидание
                    Thread.Sleep(5000);

                    response = Request(HttpMethod.Get, GetUrl("requests", requestId.ToString()), timeout: 30000);

                    var responseContent = response.Content.ReadAsStringAsync();
                    responseObject = JsonConvert.DeserializeObject<DocumentOutDataResponse>(responseContent.Result);

                    if (responseObject != null)
                    {
                        // Both "ready" and "error" end the loop, but only "ready" passes the check
                        // after it.
                        if ((responseObject.Resultses.Status == "ready")
                            || (responseObject.Resultses.Status == "error"))
                        {
                            repeatRequest = false;
                        }
                    }

                    if ((DateTime.Now - startDateTime) > timeToWait)
                    {
                        repeatRequest = false;
                    }

                    LogMessage($"RepeatRequest = {repeatRequest}");

                } while (repeatRequest);

                // Reached with a final status or after the time ran out; an "error" status and a
                // timeout both throw here, and the catch turns that into an ApplicationException.
                if (responseObject == null || (responseObject.Resultses.Status != "ready"))
                {
                    throw new Exception("Ответ от регистратора выбытия не получен");
                }

                var responseMarks = responseObject.Resultses.Result.Marks;

                // IsSuccess starts true, and each check below can only clear it.
                document.IsSuccess = true;
                var errorMessage = new StringBuilder();
                var errorMessageFull = new StringBuilder();
                string markError;

                // A count mismatch marks failure, but processing continues so that matching marks
                // still get their results copied.
                if (responseMarks.Count != document.Marks.Count)
                {
                    document.IsSuccess = false;
                    markError = @"Количество отправленных КИЗ не совпадает с количеством полученных в ответе КИЗ";
                    errorMessage.AppendLine(markError);
                    errorMessageFull.AppendLine(markError);
                }

                foreach (var item in document.Marks)
                {
                    // The reply is looked up by the same Id used as the request key. An Id missing
                    // from the reply throws KeyNotFoundException, which the catch below wraps.
                    var current = responseMarks[item.Id];

                    item.FlcError = current.FlcError;
                    item.DeviceError = current.DeviceError;
                    item.OnlineCheckError = current.OnlineCheckError;
                    item.LocalCheckStatus = current.LocalCheckStatus;
                    item.OnlineCheckStatus = current.OnlineCheckStatus;

                    item.RegistrationStatus = current.RegistrationStatus;
                    item.SaleAllowed = current.SaleAllowed;
                    item.State = current.State;

                    //REGDEV-2114 - СИ должен разрешить реализацию, 
                    if ((item.FlcError != 0) || !successStatuses.Contains(item.LocalCheckStatus))
                    {
                        // Reached when FlcError is non-zero or the local status is outside
                        // successStatuses. For example, MarkBufferOk with FlcError 0 passes, while
                        // any non-zero FlcError fails whatever the status.
                        document.IsSuccess = false;
                        markError = $" Ошибка регистрации выбытия КИЗ:{Environment.NewLine} GTIN_SGTIN = {item.MarkValue}{Environment.NewLine} ID_KIZ_GLOBAL = {item.IdKizGlobal}{Environment.NewLine} Товар = {item.GoodsName}{Environment.NewLine}";
                        // errorMessage gets only the mark identification and goes to the caller;
                        // errorMessageFull also gets every status and error code and is only
                        // logged.
                        errorMessage.AppendLine(markError);
                        errorMessageFull.AppendLine(markError);
                        // Enum.GetName maps each int code to its member name and returns null for
                        // a code with no matching member.
                        errorMessageFull.AppendFormat(" Статус локальной проверки:  {1}{0}", Environment.NewLine, EnumDescription.EnumToString(typeof(ELocalCheckStatus), Enum.GetName(typeof(ELocalCheckStatus), item.LocalCheckStatus)));
                        errorMessageFull.AppendFormat(" Разрешение на реализацию:   {1}{0}", Environment.NewLine, item.SaleAllowed ? "Да" : "Нет");
                        errorMessageFull.AppendFormat(" Статус проверок сервером:   {1}{0}", Environment.NewLine, EnumDescription.EnumToString(typeof(EOnlineCheckStatus), Enum.GetName(typeof(EOnlineCheckStatus), item.OnlineCheckStatus)));
                        errorMessageFull.AppendFormat(" Код ошибки от сервера:      {1}{0}", Environment.NewLine, EnumDescription.EnumToString(typeof(EOnlineCheckError), Enum.GetName(typeof(EOnlineCheckError), item.OnlineCheckError)));
                        errorMessageFull.AppendFormat(" Код ошибки РВ:              {1}{0}", Environment.NewLine, EnumDescription.EnumToString(typeof(EDeviceError), Enum.GetName(typeof(EDeviceError), item.DeviceError)));
                        errorMessageFull.AppendFormat(" Код ошибки ФЛК:             {1}{0}", Environment.NewLine, EnumDescription.EnumToString(typeof(EFlcError), Enum.GetName(typeof(EFlcError), item.FlcError)));
                        errorMessageFull.AppendFormat(" Статус регистрации КМ в СЭ: {1}{0}", Environment.NewLine, EnumDescription.EnumToString(typeof(ERegistrationStatus), Enum.GetName(typeof(ERegistrationStatus), item.RegistrationStatus)));
                        errorMessageFull.AppendFormat(" Статус кода маркировки:     {1}{0}", Environment.NewLine, EnumDescription.EnumToString(typeof(EState), Enum.GetName(typeof(EState), item.State)));
                    }
                }

                // An empty string when counts matched and every mark passed.
                document.ErrorMessage = errorMessage.ToString();

                if (!document.IsSuccess)
                {
                    LogMessage(errorMessageFull.ToString());
                }

                // The same object passed in is returned, with per-mark results, IsSuccess and
                // ErrorMessage filled in.
                return document;
            }
            catch (Exception ex)
            {
                LogMessage(ex.ToString());
                // Every failure in the try block is logged and rethrown as ApplicationException
                // with the original as its inner exception, including the messages this method
                // throws itself.
                throw new ApplicationException($"Невозможно получить данные о статусе КИЗ-ов: {ex.Message}", ex);
            }
        }

        /// <summary>
        /// Проверка кода маркировки КП (касса) или РВ (микробокс)
        /// </summary>
        /// <param name="kiz"></param>
        /// <returns></returns>
        public bool CheckMarkingsCodes(string kiz, Int32 timeout = 10)
        {
            SetSecurityProtocol();

            var requestId = Guid.NewGuid();

            // Проверка КИЗа на дубль в рамках чека, возврата, продажи (до вызова этой функции) отключена.
            // ФЛК проверяет дубли КИЗов не только и не столько по чекам продажам и возвратам, но и по разделениям, по заявкам на выбытие.

            if (kizCache.ContainsKey(kiz))
            {
                // A cached answer returns before any request, so the device state and timeout do
                // not matter for a repeated mark.
                return kizCache[kiz];
            }

            // формируем запрос к регистратору выбытия
            var launchRequest = new MarkingsDataRequest
            {
                RvRequestId = requestId,

                Request = new MarkingsDataRequest.Requests
                {
                    Type = "checkMarks",
                    LocalCheck = true,
                    Marks = new Dictionary<Int32, MarkingsDataRequest.Mark>()
                }
            };


            // The mark is sent under the fixed key 1, which is read back from the reply below.
            var markValue = Base64EncodeIfRequired(kiz);
            launchRequest.Request.Marks.Add(1, new MarkingsDataRequest.Mark { MarkValue = markValue });

            var data = JsonConvert.SerializeObject(launchRequest);

            var response = Request(HttpMethod.Post, GetUrl("requests"), data, timeout: 30000);

            if (response.StatusCode != HttpStatusCode.Created)
            {
                throw new Exception("Код маркировки не может быть проверен");
            }

            //условие выхода из цикла ожидания результата
            var repeatRequest = true;
            var startDateTime = DateTime.Now;
            // Defaults to 10 seconds; unlike the document method, the caller's value is honoured.
            var timeToWait = TimeSpan.FromSeconds(timeout);

            MarkingsDataResponse responseObject;
            do
            {
                // The first poll is immediate, and the 500 ms pause runs only when another poll
                // follows.
                response = Request(HttpMethod.Get, GetUrl("requests", requestId.ToString()), timeout: 30000);

                var responseContent = response.Content.ReadAsStringAsync();
                responseObject = JsonConvert.DeserializeObject<MarkingsDataResponse>(responseContent.Result);

                if ((responseObject != null) && (responseObject.Results.Status == "ready"))
                {
                    repeatRequest = false;
                }

                if ((DateTime.Now - startDateTime) > timeToWait)
                {
                    repeatRequest = false;
                }

                // 500 ms ожидание, но только после первой попытки
                if (repeatRequest)
                {
                    Thread.Sleep(500);
                }

            } while (repeatRequest);

            if (responseObject == null || (responseObject.Results.Status != "ready"))
            {
                throw new Exception("Ответ от регистратора выбытия не получен");
            }

            // True only when mark 1's local status is in successStatuses; FlcError and the other
            // codes play no part here.
            var result = successStatuses.Contains(responseObject.Results.Result.Marks[1].LocalCheckStatus);

            // Only a completed check is cached, so a call that times out or throws is retried next
            // time; false results are cached too.
            kizCache.Add(kiz, result);

            return result;
        }

        /// <summary>
        /// Выполняет запрос к Регистраторна Выбытия, обрабатывая ответ в различных формах.
        /// </summary>
        /// <param name="method">метод запроса</param>
        /// <param name="url">URL</param>
        /// <param name="content">JSON запроса</param>
        /// <param name="headers">Словарь заголовков</param>
        /// <returns>Ответ от РВ</returns>
        private HttpResponseMessage Request(
            HttpMethod pMethod,
            string pUrl,
            string pJsonContent = null,
            Dictionary<string, string> pHeaders = null,
			int timeout = 30000,
			bool pLogContent = true)
		{
			// Shared by all calls: it builds the message, logs it, sends it on this instance's
			// client and blocks until done, returning the response whatever its status code.
			var request = new HttpRequestMessage();
			request.Method = pMethod;
			request.RequestUri = new Uri(pUrl);

			if (pHeaders != null)
			{
				foreach (var header in pHeaders)
				{
					request.Headers.Add(header.Key, header.Value);
				}
			}

			// Only POST carries a body; JSON passed with other methods is ignored.
			if (pMethod.Method == HttpMethod.Post.Method)
			{
				var content = new StringContent(pJsonContent, Encoding.UTF8, "application/json");
				request.Content = content;
			}

			LogMessage($"РВ request ({pUrl}): {(pLogContent ? pJsonContent : "***")}");
			LogMessage($"РВ request HEADERS: {request.Headers}");

			var cts = new CancellationTokenSource();

			Int32 doTimeout = 0;

			CancellationToken ct = cts.Token;
			var task = Client.SendAsync(request, ct);
			// A timeout of 0 waits with no limit. Otherwise Wait returns after at most timeout ms
			// and Cancel then cancels a send still in progress, so reading Result below ends in an
			// exception rather than a response.
			if (doTimeout == timeout)
				task.Wait();
			else
			{
				task.Wait(timeout);
				cts.Cancel();
			}

			var result = task.Result;
			// SendAsync buffers the whole body by default, so callers can read the content again
			// after this read for logging.
			var str = task.Result.Content.ReadAsStringAsync();
			LogMessage($"РВ response({result.StatusCode}): {str.Result}");

			return result;
		}

        /// <summary>
        /// Кодирует Base64 строку, если строка незакодирована
        /// </summary>
        /// <param name="text">Строка для кодирования</param>
        /// <returns></returns>
        public static string Base64EncodeIfRequired(string text)
        {
            // Strings beginning with "MDE", in any letter case, count as already encoded and are
            // returned unchanged.
            if (text.StartsWith("MDE", StringComparison.InvariantCultureIgnoreCase))
                return text;				//уже закодированна - возвращаем как есть

            // The six-character text "<0x1D>" is replaced by the single character U+001D before
            // encoding. For example, "AB<0x1D>CD" becomes five characters, and their UTF-8 bytes
            // are then Base64-encoded.
            var byteFlagZeroString = '\u001D'.ToString();
            text = text.Replace("<0x1D>", byteFlagZeroString);

            var textBytes = Encoding.UTF8.GetBytes(text);

            return Convert.ToBase64String(textBytes);
        }

        #region Реализация IDisposable

        public void Dispose()
        {
            // Disposes this instance's HttpClient, so no requests can be sent through this driver
            // afterwards.
            Client.Dispose();
        }

		#endregion

		#region Logging

		private void LogMessage(string message)
		{
			// The handler is copied to a local first so that a subscriber removed on another
			// thread cannot make it null between the check and the call.
			var handler = OnLogMessage;
			if (handler != null)
			{
				// Exceptions from subscribers are swallowed so that logging never interrupts a
				// request or a poll.
				try
				{
					handler.Invoke(message);
				}
				catch
				{
				}
			}
		}
		#endregion
    }
}
