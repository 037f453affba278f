/*
 * Obtains and caches an authorization token for the marking service's REST API, and uses it to
 * fetch document tickets and documents; the processing of a KizDocument itself is left to
 * subclasses through Execute. A token is built by a chain of calls. First the service's doc_size
 * endpoint is queried. Then a code request carrying the client id, the secret and the signing
 * certificate's thumbprint is posted to /auth. The returned code is signed and posted to /token.
 * The token and the intermediate requests live in static holders shared by every instance,
 * together with timestamps that decide when the token can be reused. Tickets and documents are
 * fetched in two steps: a JSON call returns a link, and a GET on that link returns XML.
 */
namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    using System;
    using System.Security.Cryptography.X509Certificates;
    using ralraRex.Kiz.Extensions.Bases;
    using ralraRex.Kiz.Extensions.Markings;
    using ralraRex.Kiz.Extensions.MarkingIntervals;
    using ralraRex.Kiz.Extensions.Structures;
    using ralraRex.Kiz.Extensions.Traces;
    using BaseProcesses;
    using Newtonsoft.Json;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Net;

    /// <summary>
    /// Сервис АИС ГИС МТ
    /// </summary>
    public abstract class GTINService : IGTINService
    {
        #region Кэширование

        /// <summary>
        /// Держатель...
        /// </summary>
        private static readonly AsyncLock<String> TokenRequestHolder = new AsyncLock<String>(null);

        /// <summary>
        /// Держатель...
        /// </summary>
        private static readonly AsyncLock<String> AuthTokenHolder = new AsyncLock<String>(null);

        /// <summary>
        /// Держатель...
        /// </summary>
        private static readonly AsyncLock<String> CodeRequestHolder = new AsyncLock<String>(null);

        /// <summary>
        /// Держатель...
        /// </summary>
        private static readonly AsyncLock<String> AuthCodeHolder = new AsyncLock<String>(null);

        /// <summary>
        /// Настройка времени жизни кэширования по умолчанию...
        /// </summary>
        private const int DefaultLifeTime = 30 * 60;

        /// <summary>
        /// Настройка времени неактивного кэширования по умолчанию...
        /// </summary>
        private const int DefaultIdleTimeMinutes = 30;

        /// <summary>
        /// Временной штамп создания кэша...
        /// </summary>
        private static readonly DateTime?[] Timestamp = new DateTime?[] { null };

        /// <summary>
        /// Время деактивации кэширования по истечение...
        /// </summary>
        private static readonly DateTime?[] LatestAccessTimestamp = new DateTime?[] { null };

        /// <summary>
        /// Время жизни кэширования...
        /// </summary>
        private static readonly int?[] Lifetime = new int?[] { null };

        /// <summary>
        /// Допустимый размер документа...
        /// </summary>
        protected static readonly int?[] DocSizeHolder = new int?[] { null };

        #endregion

        /// <summary>
        /// Execute/Выполнить...
        /// </summary>
        /// <param name="kizDocument"></param>
        /// <param name="gtinFactory"></param>
        /// <returns></returns>
        public abstract Task<KizDocument> Execute(KizDocument kizDocument, IGTINFactory gtinFactory);

        /// <summary>
        /// Вернуть квитанцию документа
        /// </summary>
        /// <param name="documentId">Идентификатор документа</param>
        /// <returns>Квитанция</returns>
        protected ticket GetTicketWithWait(Guid documentId)
        {
            // Any exception from fetching the link, the token or the ticket is caught and turned
            // into null. Here null therefore means either a failed fetch or a ticket that
            // GetTicket rejected for having no results.
            try
            {
                return Kz.Async.Wait(() => GetTicket(documentId), true);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Вернуть квитанцию документа
        /// </summary>
        /// <typeparam name="T">Квитанция или отложенный документ</typeparam>
        /// <param name="documentId">Документ</param>
        /// <returns>Квитанция / Отложенный документ</returns>
        public T GetTicketWithWait<T>(Guid documentId)
            where T : class
        {
            // Unlike the non-generic overload, GetTicket<T> does not check the contents, so any
            // deserialized value is passed through. Only an exception gives null here.
            try
            {
                return Kz.Async.Wait(() => GetTicket<T>(documentId), true);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Вернуть квитанцию документа
        /// </summary>
        /// <param name="documentId">Документ</param>
        /// <returns>Квитанция / Отложенный документ</returns>
        [GTINFriendlyFault("Не удалось получить квитанцию документа \"{0}\"")]
        protected async Task<ticket> GetTicket (Guid documentId)
        {
            // Two requests are needed: the first returns a JSON link to the ticket, and the ticket
            // is then downloaded from that link as XML.
            var response = await GetTicketLink(documentId);
            var token = await GetAuthToken();
            var xml = await RESTRequestAsyncExtensions.Url(Kz.AsyncRest, response.link)
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentType, "application/json")
                .Header(HttpRequestHeader.ContentLength, "0")
                .Header(HttpRequestHeader.Authorization, String.Format("token {0}", token))
                .GET();
            // A ticket whose results list is null or empty is reported as null. GetTicketWithWait
            // therefore hands callers the same null as for a failed request.
            var result = Kz.Xml.Read<ticket>(xml);
            return result.results != null && result.results.Count > 0 ? result : null;
        }

        [GTINFriendlyFault("Не удалось получить квитанцию документа \"{0}\"")]
        public async Task<T> GetTicket<T>(Guid documentId)
            where T : class
        {
            // Same two-step fetch as GetTicket. The XML is deserialized into the caller's type
            // without checking for results, so one link can be read as a ticket or as another
            // class.
            var response = await GetTicketLink(documentId);
            var token = await GetAuthToken();
            var xml = await RESTRequestAsyncExtensions.Url(Kz.AsyncRest, response.link)
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentType, "application/json")
                .Header(HttpRequestHeader.ContentLength, "0")
                .Header(HttpRequestHeader.Authorization, String.Format("token {0}", token))
                .GET();
            return Kz.Xml.Read<T>(xml);
        }

        [GTINFriendlyFault("Не удалось получить квитанцию документа \"{0}\"")]
        public async Task<T> GetTicketAsync<T>(Guid documentId)
            where T : class
        {
            // Goes through GetTicketNativeAsync, so the link comes from GetTicketLinkAsync rather
            // than GetTicketLink. The returned XML is then deserialized into T.
            var xml = await GetTicketNativeAsync(documentId);
            return Kz.Xml.Read<T>(xml);
        }

        /// <summary>
        /// Вернуть квитанцию документа
        /// </summary>
        /// <param name="documentId">Документ</param>
        /// <returns>Квитанция / Отложенный документ</returns>
        [GTINFriendlyFault("Не удалось получить квитанцию документа \"{0}\"")]
        public async Task<String> GetTicketNativeAsync (Guid documentId)
        {
            var response = await GetTicketLinkAsync(documentId);
            var token = await GetAuthToken();
            var xml = await RESTRequestAsyncExtensions.Url(Kz.AsyncRest, response.link)
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentType, "application/json")
                .Header(HttpRequestHeader.ContentLength, "0")
                .Header(HttpRequestHeader.Authorization, String.Format("token {0}", token))
                .GET();
            // The XML body is returned unparsed, and parsing is left to the caller.
            return xml;
        }

        /// <summary>
        /// Вернуть квитанцию документа...
        /// </summary>
        /// <param name="documentId"></param>
        /// <returns></returns>
        public async Task<AsyncResponse> GetTicketNativeEx(Guid documentId)
        {
            // The link and token are obtained as in GetTicketNativeAsync, but the final call uses
            // GetEx.
            var response = await GetTicketLinkAsync(documentId);
            var token = await GetAuthToken();
            var result = RESTRequestAsyncExtensions.Url(Kz.AsyncRest, response.link)
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentType, "application/json")
                .Header(HttpRequestHeader.ContentLength, "0")
                .Header(HttpRequestHeader.Authorization, String.Format("token {0}", token))
                .GetEx();
            // The AsyncResponse produced by GetEx is returned as it is rather than the body
            // string.
            return result;
        }

        /// <summary>
        /// Вернуть ссылку на квитанцию документа...
        /// </summary>
        /// <param name="documentId"></param>
        /// <returns></returns>
        [GTINFriendlyFault("Не удалось получить ссылку на квитанцию документа \"{0}\"")]
        protected async Task<link_upload_response> GetTicketLink(Guid documentId)
        {
            // The token is obtained before the request so that the Authorization header carries
            // the shared cached token in the form "token <value>".
            var token = await GetAuthToken();
            Intervals.TicketDocumentId();
            // The URL is the configured host followed by /documents/, the id and /ticket; for host
            // H and id G this gives H/documents/G/ticket.
            var message = await RESTRequestAsyncExtensions.Url(Kz.AsyncRest, String.Concat(Kz<AppConfig.GTINKzHost>.As, "/documents/", documentId, "/ticket"))
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentType, "application/json")
                .Header(HttpRequestHeader.ContentLength, "0")
                .Header(HttpRequestHeader.Authorization, String.Format("token {0}", token))
                .GET();
            // The JSON answer is read as link_upload_response. Its link field is the URL that the
            // ticket methods download next.
            return GTINUtils.Read<link_upload_response>(Kz.Json, message);
        }

        /// <summary>
        /// Вернуть ссылку на квитанцию документа...
        /// </summary>
        /// <param name="documentId"></param>
        /// <returns></returns>
        [GTINFriendlyFault("Не удалось получить ссылку на квитанцию документа \"{0}\"")]
        protected async Task<link_upload_response> GetTicketLinkAsync(Guid documentId)
        {
            // Same request as GetTicketLink; GetTicketNativeAsync and GetTicketNativeEx take their
            // link from this method.
            var token = await GetAuthToken();
            Intervals.TicketDocumentId();
            var message = await RESTRequestAsyncExtensions.Url(Kz.AsyncRest, String.Concat(Kz<AppConfig.GTINKzHost>.As, "/documents/", documentId, "/ticket"))
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentType, "application/json")
                .Header(HttpRequestHeader.ContentLength, "0")
                .Header(HttpRequestHeader.Authorization, String.Format("token {0}", token))
                .GET();
            return GTINUtils.Read<link_upload_response>(Kz.Json, message);
        }

        /// <summary>
        /// Вернуть документ по ссылке...
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="documentId"></param>
        /// <returns></returns>
        [GTINFriendlyFault("Не удалось получить документ \"{0}\"")]
        public async Task<T> GetDocument<T>(Guid documentId)
            where T : class
        {
            // GetDocumentLink resolves the download link first. The document is then fetched from
            // that link and deserialized from XML into T.
            var link = await GetDocumentLink(documentId);
            var token = await GetAuthToken();
            Intervals.DocumentId();
            var xml = await RESTRequestAsyncExtensions.Url(Kz.AsyncRest, link.link)
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentType, "application/json")
                .Header(HttpRequestHeader.ContentLength, "0")
                .Header(HttpRequestHeader.Authorization, String.Format("token {0}", token))
                .GET();
            return Kz.Xml.Read<T>(xml);
        }

        /// <summary>
        /// Вернуть документ...
        /// </summary>
        /// <param name="documentId"></param>
        /// <returns></returns>
        [GTINFriendlyFault("Не удалось получить документ \"{0}\"")]
        protected async Task<String> GetXmlDocument(Guid documentId)
        {
            var link = await GetDocumentLink(documentId);
            var token = Kz.Async.Wait(GetAuthToken, false);
            Intervals.DocumentId();
            var xml = await RESTRequestAsyncExtensions.Url(Kz.AsyncRest, link.link)
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentType, "application/json")
                .Header(HttpRequestHeader.ContentLength, "0")
                .Header(HttpRequestHeader.Authorization, String.Format("token {0}", token))
                .GET();
            // Returns the document's XML text without deserializing it.
            return xml;
        }

        /// <summary>
        /// Вернуть ссылку на документ...
        /// </summary>
        /// <param name="documentId"></param>
        /// <returns></returns>
        [GTINFriendlyFault("Не удалось получить ссылку на документ \"{0}\"")]
        private async Task<result_link> GetDocumentLink(Guid documentId)
        {
            var token = await GetAuthToken();
            Intervals.DocumentId();
            // The download URL is the host followed by /documents/download/ and the id.
            var message = await RESTRequestAsyncExtensions.Url(Kz.AsyncRest, String.Concat(Kz<AppConfig.GTINKzHost>.As, "/documents/download/", documentId))
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentType, "application/json")
                .Header(HttpRequestHeader.ContentLength, "0")
                .Header(HttpRequestHeader.Authorization, String.Format("token {0}", token))
                .GET();
            // The link field of result_link is what GetDocument and GetXmlDocument download from.
            return GTINUtils.Read<result_link>(Kz.Json, message);
        }

        /// <summary>
        /// Получить токен авторизации...
        /// </summary>
        /// <returns>Токен</returns>
        protected async Task<String> GetAuthToken()
        {
            // Fast path without the lock: a cached token is returned when IsValidTokenSimple
            // accepts it by its age and idle time alone, with no network call.
            if (AuthTokenHolder.Value != null)
            {
                var response = IsValidTokenSimple(AuthTokenHolder.Value);
                if (response == true)
                {
                    return AuthTokenHolder.Value;
                }
            }
            // Slow path: callers that miss the fast path queue on the holder's lock and check the
            // token again inside it. A caller that waited while another caller refreshed the token
            // finds the new token valid and returns it instead of requesting one more.
            using (await AuthTokenHolder.LockAsync())
            {
                try
                {
                    if (AuthTokenHolder.Value != null)
                    {
                        // IsValidToken can go beyond the timestamps and probe the service with the
                        // token. A token past its computed lifetime is therefore still kept here
                        // if that probe does not throw.
                        if (await IsValidToken(AuthTokenHolder.Value) == true)
                        {
                            return AuthTokenHolder.Value;
                        }
                    }
                    // GetAuthTokenFromApiAsync also records the token's lifetime and issue time.
                    // The next IsValidTokenSimple check compares against these values.
                    AuthTokenHolder.Value = await GetAuthTokenFromApiAsync();
                    return AuthTokenHolder.Value;
                }
                finally
                {
                    // The finally block stamps the last access time on every pass through the
                    // locked section, including a failed fetch. The lock-free fast path does not
                    // update it, so the idle limit counts from the last locked pass.
                    GTINUtils.Write(Kz.One, LatestAccessTimestamp, DateTime.UtcNow);
                }
            }
        }

        /// <summary>
        /// Сбросить кэширование токена аутентифкации...
        /// </summary>
        /// <returns></returns>
        public async Task ResetAuthToken()
        {
            // Clearing under the same lock keeps a reset from interleaving with a refresh in
            // GetAuthToken. The next GetAuthToken call finds null, skips both checks and requests
            // a new token.
            using (await AuthTokenHolder.LockAsync())
            {
                _ = AuthTokenHolder.Value;
                AuthTokenHolder.Value = null;
            }
        }

        /// <summary>
        /// Получить токен авторизации...
        /// </summary>
        /// <returns>Токен</returns>
        [GTINFriendlyFault("Не удалось получить токен авторизации")]
        [Obsolete("Use GetAuthTokenFromApiAsync instead")]
        private async Task<String> GetAuthTokenFromApi()
        {
            // Same steps and the same lifetime calculation as GetAuthTokenFromApiAsync.
            GTINAsync.WriteOne(Kz.Async, AuthCodeHolder, null);
            GTINAsync.WriteOne(Kz.Async, TokenRequestHolder, null);
            var authCode = await GetTokenRequest();
            Intervals.AuthToken();
            var authTokenMessage = await RESTRequestAsyncExtensions.Url(Kz.AsyncRest, Kz<AppConfig.GTINKzHost>.As + "/token")
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentType, "application/json")
                .Header(HttpRequestHeader.ContentLength, "0")
                .Content(authCode)
                .POST();
            var authToken = GTINUtils.Read<mark_token_response>(Kz.Json, authTokenMessage);
            // Расчёт времени кэширования токена авторизации
            var lifetime = authToken.life_time * 60; lifetime = lifetime > 10 ? lifetime - 10 : lifetime;
            GTINUtils.Write(Kz.One, Lifetime, lifetime);
            GTINUtils.Write(Kz.One, Timestamp, DateTime.UtcNow);
            return authToken.token;
        }

        /// <summary>
        /// Получить токен авторизации...
        /// </summary>
        /// <returns>Токен</returns>
        [GTINFriendlyFault("Не удалось получить токен авторизации")]
        private async Task<String> GetAuthTokenFromApiAsync()
        {
            // Both holders are set to null before the new token request is built, so the auth code
            // and the signed request used here belong to this refresh.
            GTINAsync.WriteOne(Kz.Async, AuthCodeHolder, null);
            GTINAsync.WriteOne(Kz.Async, TokenRequestHolder, null);
            // GetTokenRequest drives the whole chain: the availability check, the code request,
            // the POST to /auth for a code, and then the signing of that code.
            var authCode = await GetTokenRequest();
            Intervals.AuthToken();
            // The signed request JSON is posted as the body to host + /token. No Authorization
            // header is sent, because the token is what this call obtains.
            var authTokenMessage = await RESTRequestAsyncExtensions.Url(Kz.AsyncRest, Kz<AppConfig.GTINKzHost>.As + "/token")
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentType, "application/json")
                .Header(HttpRequestHeader.ContentLength, "0")
                .Content(authCode)
                .POST();
            var authToken = GTINUtils.Read<mark_token_response>(Kz.Json, authTokenMessage);
            // Расчёт времени кэширования токена авторизации
            var lifetime = authToken.life_time * 60; lifetime = lifetime > 10 ? lifetime - 10 : lifetime;
            // life_time is treated as minutes and turned into seconds, minus a 10-second margin
            // when the result is above 10. For example, life_time 10 gives 600 and then 590, while
            // life_time 0 stays 0. The stored lifetime and issue time are what IsValidTokenSimple
            // compares.
            GTINUtils.Write(Kz.One, Lifetime, lifetime);
            GTINUtils.Write(Kz.One, Timestamp, DateTime.UtcNow);
            return authToken.token;
        }

        /// <summary>
        /// Выполнить проверку авторизационного токена...
        /// </summary>
        /// <returns></returns>
        [GTINFriendlyFault("Не удалось проверить токен авторизации")]
        private async Task<bool> IsValidToken(string token)
        {
            try
            {
                // When the timestamps still allow the token, no request is made.
                if (IsValidTokenSimple(token))
                {
                    return true;
                }
                // Otherwise the token is sent to /users/current with IgnoreErrors set. The method
                // returns true unless that call throws, and false if it does.
                Intervals.CurrentUser();
                await RESTRequestAsyncExtensions.Url(Kz.AsyncRest, Kz<AppConfig.GTINKzHost>.As + "/users/current")
                    .IgnoreErrors()
                    .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                    .Header(HttpRequestHeader.ContentLength, "0")
                    .Header(HttpRequestHeader.Authorization, String.Format("token {0}", token))
                    .GET();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Выполнить проверку авторизационного токена...
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private bool IsValidTokenSimple(string token)
        {
            // A token counts as valid only when both limits hold. Its age since Timestamp must be
            // within Lifetime seconds, or 1800 when no lifetime has been recorded. The time since
            // LatestAccessTimestamp must be at most 30 minutes.
            var now = DateTime.UtcNow;
            var result = false;
            try
            {
                var lifetime = GTINUtils.Read(Kz.One, Lifetime) ?? DefaultLifeTime;
                // A missing timestamp falls back to now, so the age is 0 and the check passes.
                // With a Lifetime of 590 and a token issued 600 seconds ago, 590 >= 600 fails and
                // the token is rejected.
                if (lifetime >= (now - (GTINUtils.Read(Kz.One, Timestamp) ?? now)).TotalSeconds)
                {
                    // The idle check uses fractional TotalMinutes: a last access 31 minutes ago
                    // fails the 30-minute limit, and exactly 30 minutes still passes.
                    if ((now - (GTINUtils.Read(Kz.One, LatestAccessTimestamp) ?? now)).TotalMinutes <= DefaultIdleTimeMinutes)
                    {
                        result = true;
                    }
                }
            }
            catch (Exception)
            {
            }
            // Any exception while reading the shared values leaves result false, so GetAuthToken
            // falls through to the lock and IsValidToken.
            return result;
        }

        /// <summary>
        /// Получить запрос на получение токена...
        /// </summary>
        /// <returns></returns>
        private async Task<String> GetTokenRequest()
        {
            // The auth code is obtained first because the token request has to sign it; on a fresh
            // refresh this leads to the /auth round trip in GetAuthCodeFromApi.
            var authCode = await GetAuthCode();
            String TokenResponse()
            {
                // The request pairs the code with a signature made over that same code by
                // GTINCertificate.SigningDocument, and the pair is serialized to JSON.
                return GTINUtils.Write(Kz.Json, new mark_token_request
                {
                    code = authCode,
                    signature = GTINCertificate.SigningDocument(Kz.Cert, authCode, true)
                });
            }
            // The built request is held in TokenRequestHolder through GTINAsync.GetOne, with
            // TokenResponse supplying its value.
            return await GTINAsync.GetOne(Kz.Async, TokenRequestHolder, TokenResponse);
        }

        /// <summary>
        /// Получить код подтверждения авторизации...
        /// </summary>
        /// <returns>Код подтверждения</returns>
        private async Task<String> GetAuthCode()
        {
            // The code is held in AuthCodeHolder through GTINAsync.GetOne, with GetAuthCodeFromApi
            // supplying its value.
            return await GTINAsync.GetOne(Kz.Async, AuthCodeHolder, GetAuthCodeFromApi);
        }

        /// <summary>
        /// Получить код подтверждения авторизации...
        /// </summary>
        /// <returns>Код подтверждения</returns>
        [GTINFriendlyFault("Не удалось проверить код авторизации")]
        private async Task<String> GetAuthCodeFromApi()
        {
            // The doc_size call runs before authentication. Besides reaching the service, it
            // stores the allowed document size in DocSizeHolder, which subclasses can read.
            await IsAvailableService();
            var authRequest = await GetCodeRequest();
            Intervals.AuthCode();
            // The code request JSON is posted to host + /auth, and the code from
            // mark_authenticate_response is returned for signing.
            var authCodeMessage = await RESTRequestAsyncExtensions.Url(Kz.AsyncRest, Kz<AppConfig.GTINKzHost>.As + "/auth")
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentType, "application/json")
                .Header(HttpRequestHeader.ContentLength, "0")
                .Content(authRequest)
                .POST();
            var authResponse = GTINUtils.Read<mark_authenticate_response>(Kz.Json, authCodeMessage);
            return authResponse.code;
        }

        /// <summary>
        /// Проверить доступность сервиса ГИС "Маркировка"...
        /// </summary>
        /// <returns></returns>
        [GTINFriendlyFault("Недоступен сервис ГИС \"Маркировка\"({0})")]
        private async Task<bool> IsAvailableService()
        {
            // This request carries no Authorization header, so it can run before any token exists.
            // Intervals.DocumentSize is passed to Wait for this call.
            var result = await RESTRequestAsyncExtensions.Url(Kz.AsyncRest, Kz<AppConfig.GTINKzHost>.As + "/documents/doc_size")
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentLength, "0")
                .Wait(Intervals.DocumentSize)
                .GET();
            var response = GTINUtils.Read<mark_doc_size_response>(Kz.Json, result);
            // The size is stored and then read back, so the result is true only when the service's
            // response set a doc_size value.
            GTINUtils.Write(Kz.One, DocSizeHolder, response.doc_size);
            return GTINUtils.Read(Kz.One, DocSizeHolder) != null;
        }

        /// <summary>
        /// Получить запрос на проверку кода подтверждения...
        /// </summary>
        /// <returns>Код подтверждения</returns>
        private async Task<String> GetCodeRequest()
        {
            String CodeResponse()
            {
                return CreateCodeRequest();
            }
            // The code request JSON is held in CodeRequestHolder through GTINAsync.GetOne, with
            // CodeResponse building it via CreateCodeRequest.
            return await GTINAsync.GetOne(Kz.Async, CodeRequestHolder, CodeResponse);
        }

        /// <summary>
        /// РЕАЛИЗАЦИЯ ДЕЛЕГАТОВ...
        /// </summary>
        /// <returns></returns>
        private String CreateCodeRequest()
        {
            // The request identifies the client by the configured id and secret and names the user
            // by the signing certificate's thumbprint. Its auth_type SIGNED_CODE matches the
            // signing of the returned code in GetTokenRequest.
            return GTINUtils.Write(Kz.Json, new mark_authenticate_request
            {
                client_secret = Kz<AppConfig.GTINKzSecret>.As,
                client_id = Kz<AppConfig.GTINKzId>.As,
                user_id = GTINCertificate.SignerCertificate.Thumbprint,
                auth_type = "SIGNED_CODE"
            });
        }

        /// <summary>
        /// Вернуть описание ошибки обработки документа...
        /// </summary>
        /// <param name="kizDocument"></param>
        /// <returns></returns>
        public static string ErrorOf(KizDocument kizDocument)
        {
            // Error text is returned only when a processing result exists and is not Accepted. A
            // missing result and an Accepted result both give null.
            if (kizDocument.ProcessingResult.HasValue ?
                kizDocument.ProcessingResult.Value != operation_result_type_enum.Accepted : false )
            {
                return kizDocument.ErrorOuterNote;
            }
            return null;
        }
    }
}
