/*
 * Calls the marking system's REST API with a cached session key. Post and Get both go through
 * Call, which takes the key from Token. If the server answers unauthorized, Call drops the key and
 * repeats the request once with a fresh one. Token gets a key in two steps, /auth for a code and
 * then /token for the key, while holding a lock that also guards the stored expiry. Request builds
 * every HTTP call and adds the Authorization header only when it is given a key.
 */
using System;
using System.Net;
using ralraRex.Kiz.AppConfig;
using ralraRex.Kiz.Extensions.Structures;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Обращения к API ГИС "Маркировка" (адрес - настройка <see cref="GTINKzHost"/>) с ключом сессии.
    /// Ключ получается по коду аутентификации: с подписью кода сертификатом подписи, либо по паролю
    /// пользователя, если задан <see cref="GTINKzPassword"/>; ключ хранится до истечения срока жизни.
    /// </summary>
    public static class GTINMarkingApi
    {
        /// <summary>
        /// Lock shared by Token and ResetToken; _token and _tokenExpires are read and written only
        /// under it, so concurrent callers wait while one login runs.
        /// </summary>
        static readonly object Sync = new object();
        static string _token;
        static DateTime _tokenExpires;

        /// <summary>POST JSON по пути API и чтение ответа.</summary>
        public static T Post<T>(string path, object body)
        {
            return Call<T>("POST", path, body);
        }

        /// <summary>GET по пути API и чтение ответа.</summary>
        public static T Get<T>(string path)
        {
            return Call<T>("GET", path, null);
        }

        static T Call<T>(string method, string path, object body)
        {
            try
            {
                return GTINUtils.Read<T>(Kz.Json, Request(method, path, body, Token()));
            }
            catch (HttpUnauthorizedAccessException)
            {
                ResetToken();
                // The second attempt is not caught, so a repeated unauthorized answer reaches the
                // caller.
                return GTINUtils.Read<T>(Kz.Json, Request(method, path, body, Token()));
            }
        }

        /// <summary>Действующий ключ сессии.</summary>
        public static string Token()
        {
            lock (Sync)
            {
                // ResetToken clears only the key, so this null check is what forces a new login
                // even when the expiry has not passed yet.
                if (_token != null && DateTime.UtcNow < _tokenExpires)
                    return _token;

                var user = Kz<GTINKzUserId>.As;
                var password = Kz<GTINKzPassword>.As;
                var byPassword = !string.IsNullOrWhiteSpace(password);
                // The signing certificate is looked up only for signed-code login; password login
                // never opens the certificate store.
                var signer = byPassword ? null : Kz.Cert.Signer;
                if (!byPassword && signer == null)
                    throw new GTINException("Не найден сертификат подписи (нода <GTINKzCert>)");

                // Login calls pass a null key, so they go out without an Authorization header.
                var auth = GTINUtils.Read<mark_authenticate_response>(Kz.Json, Request("POST", "/auth", new mark_authenticate_request
                {
                    client_id = Kz<GTINKzId>.As,
                    client_secret = Kz<GTINKzSecret>.As,
                    user_id = byPassword ? user : signer.Thumbprint,
                    auth_type = byPassword ? "PASSWORD" : "SIGNED_CODE"
                }, null));
                if (auth == null || string.IsNullOrWhiteSpace(auth.code))
                    throw new GTINException("ГИС \"Маркировка\" не выдала код аутентификации");

                // Null fields are not written to JSON, so the password request carries no
                // signature field, and the signed request carries no password field.
                var token = GTINUtils.Read<mark_token_response>(Kz.Json, Request("POST", "/token", byPassword
                    ? new mark_token_request { code = auth.code, password = password }
                    : new mark_token_request { code = auth.code, signature = GTINCertificate.SigningDocument(Kz.Cert, auth.code, true) }, null));
                if (token == null || string.IsNullOrWhiteSpace(token.token))
                    throw new GTINException("ГИС \"Маркировка\" не выдала ключ сессии");

                _token = token.token;
                // Ключ обновляется за минуту до истечения срока жизни (срок задан в минутах).
                _tokenExpires = DateTime.UtcNow.AddMinutes(Math.Max(token.life_time - 1, 1));
                return _token;
            }
        }

        /// <summary>Забыть ключ сессии (следующее обращение получит новый).</summary>
        public static void ResetToken()
        {
            lock (Sync)
            {
                _token = null;
            }
        }

        static string Request(string method, string path, object body, string token)
        {
            // Trailing slashes are trimmed because API paths start with "/", so the joined address
            // has a single slash between host and path.
            var host = (Kz<GTINKzHost>.As ?? string.Empty).TrimEnd('/');
            if (host.Length == 0)
                throw new GTINException("В конфиге не указан адрес ГИС \"Маркировка\" (нода <GTINKzHost>)");

            var request = new KzRestRequest(host + path)
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentType, "application/json");
            if (token != null)
                request.Header(HttpRequestHeader.Authorization, "token " + token);
            if (body != null)
                request.Content(GTINUtils.Write(Kz.Json, body));
            return request.Send(method);
        }
    }
}
