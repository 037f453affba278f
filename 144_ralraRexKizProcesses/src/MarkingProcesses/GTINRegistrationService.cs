/*
 * Registers the signing certificate with the remote host by posting a user-resident request under
 * a token obtained in two steps: an auth code from /auth, then a token from /token. Execute gets
 * the request body and the token, posts them to /registration/user_resident, and traces the
 * thumbprint with the response. Request bodies, the code and the token sit in static holders
 * shared by every instance. Token lifetime and fetch time sit in single-slot static arrays.
 * GetAuthToken reuses the held token while IsValidToken accepts it; otherwise it fetches a new
 * one, and that fetch first checks /documents/doc_size.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Net;
using System.Diagnostics;
using System.Threading.Tasks;

using ralraRex.Kiz.AppConfig;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.MarkingIntervals;
using ralraRex.Kiz.Processes.BaseProcesses;

namespace ralraRex.Kiz.Processes.MarkingProcesses
{
	public class GTINRegistrationService : IGTINService
	{
		/// <summary>
		/// IsValidToken uses this when no token response has written Lifetime yet; 30 * 60 gives
		/// 1800 seconds.
		/// </summary>
		private const Int32 DefaultLifeTime = 30 * 60; // defaults to 30 minutes after fetching
		/// <summary>
		/// Static, so one set of cached request bodies, code and token serves every instance.
		/// GetAuthTokenByDaemonIsolation clears only AuthCodeHolder and TokenRequestHolder.
		/// </summary>
		private static readonly AsyncLock<String> UserResidentRequestHolder = new AsyncLock<String>(null);
		private static readonly AsyncLock<String> TokenRequestHolder = new AsyncLock<String>(null);
		private static readonly AsyncLock<String> AuthTokenHolder = new AsyncLock<String>(null);
		private static readonly AsyncLock<String> CodeRequestHolder = new AsyncLock<String>(null);
		private static readonly AsyncLock<String> AuthCodeHolder = new AsyncLock<String>(null);

		/// <summary>
		/// Single-element arrays give shared mutable slots that are read and written through
		/// Kz.One. Lifetime is in seconds and Timestamp is in UTC.
		/// </summary>
		protected static readonly Int32?[] DocSizeHolder = new Int32?[1] { null };
		private static readonly DateTime?[] Timestamp = new DateTime?[1] { null };
		private static readonly Int32?[] Lifetime = new Int32?[1] { null };

		public static async Task TryRegisterCertificate()
		{
			// Passes null for the document and factory. Execute reads neither and just returns the
			// document, so this call returns null.
			await Kz.Async.Run(() => new GTINRegistrationService().Execute(null,null));
		}

		[GTINFriendlyFault("Не удалось зарегистрировать сертификат \"{0}\"")]
		public async Task<KizDocument> Execute(KizDocument kizDocument, IGTINFactory gtinFactory)
		{
			return await Kz.Async.Run(() =>
			{
				// The body and token are resolved before the POST. Getting the token may itself
				// call /doc_size, /auth and /token.
				String userResidentRequest = GTINAsync.Wait(Kz.Async, () => GetUserResidentRequest(), false);
				String authToken = GTINAsync.Wait(Kz.Async, () => GetAuthToken(), false);
				String certificatesJSON = GTINAsync.Wait(Kz.Async, () => RESTRequestAsyncExtensions.Url(Kz.AsyncRest, Kz<GTINKzHost>.As + "/registration/user_resident")
					.Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
					.Header(HttpRequestHeader.ContentType, "application/json")
					.Header(HttpRequestHeader.ContentLength, "0")
					.Header(HttpRequestHeader.Authorization, "token " + authToken)
					.Content(userResidentRequest)
					.POST()
				, false);

				// Builds a "thumbprint": response fragment that is only written to the trace. The
				// document passes through unchanged.
				String certificateEntry = $"\"{GTINCertificate.SignerCertificate.Thumbprint}\": {certificatesJSON}";
				Trace.WriteLine(new GTINInfo(certificateEntry));
				return kizDocument;
			}, GTINCertificate.SignerCertificate.Thumbprint);
		}

		private static async Task<String> GetUserResidentRequest()
		{
			String userResidentRequest = await GTINAsync.GetOne(Kz.Async, UserResidentRequestHolder, () => CreateUserResidentRequest());
			return userResidentRequest;
		}
		private static String CreateUserResidentRequest()
		{
			String lastName, firstName, middleName, email;
			GTINCertificate.TryGetFio(Kz.Cert, out lastName, out firstName, out middleName, out email);
			// Exports the certificate as DER and encodes it as single-line base64 for the
			// public_cert field.
			String certificateId = Convert.ToBase64String(GTINCertificate.SignerCertificate.Export(X509ContentType.Cert), Base64FormattingOptions.None);
			var entity = new user_resident_request()
			{
				sys_id = Kz<GTINKzSysId>.As,
				public_cert = certificateId,
				first_name = firstName,
				last_name = lastName,
				middle_name = middleName,
				email = email,
			};
			return GTINUtils.Write(Kz.Json, entity);
		}
		protected async Task<String> GetAuthToken()
		{
			using(await AuthTokenHolder.LockAsync())
			{
				// The holder is null until the first fetch, so the first call always goes to the
				// API.
				if(AuthTokenHolder.Value != null)
				{
					Boolean is_valid_token = await IsValidToken(AuthTokenHolder.Value);
					if(is_valid_token == true)
					{
						return AuthTokenHolder.Value;
					}
				}

				// Reached when no token is held or the held one is rejected. The lock is held
				// throughout, so concurrent callers wait and then reuse this token.
				AuthTokenHolder.Value = await GetAuthTokenFromApi();
				return AuthTokenHolder.Value;
			}
		}
		[GTINFriendlyFault("Не удалось получить токен авторизации")]
		private async Task<String> GetAuthTokenFromApi()
		{
			mark_token_response token_response = await Kz.Async.Run(() => GetAuthTokenByDaemonIsolation());
			return token_response.token;
		}
		[GTINFriendlyFault("Не удалось проверить токен авторизации")]
		private async Task<Boolean> IsValidToken(String token)
		{
			try
			{
				await Kz.Async.Run(true, () =>
				{
					// Elapsed time is compared with the stored lifetime. For example, life_time 30
					// gives 1790 seconds, so 1000 seconds after the fetch the token is still
					// accepted. With no Timestamp stored, elapsed is about zero and the token is
					// accepted.
					Int32? lifetime = Kz.One.Read(Lifetime);
					Double seconds = lifetime ?? DefaultLifeTime;
					DateTime current = DateTime.UtcNow;
					DateTime timestamp = Kz.One.Read(Timestamp) ?? DateTime.UtcNow;
					if(seconds >= (current - timestamp).TotalSeconds)
					{
						return true;
					}

					// Past the lifetime, /users/current is called with errors ignored, and the
					// lambda still returns true.
					Intervals.CurrentUser();
					GTINAsync.Wait(Kz.Async, () => RESTRequestAsyncExtensions.Url(Kz.AsyncRest, Kz<GTINKzHost>.As + "/users/current")
						.IgnoreErrors()
						.Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
						.Header(HttpRequestHeader.ContentLength, "0")
						.Header(HttpRequestHeader.Authorization, $"token {token}")
						.GET(), true);
					return true;
				});
				// The lambda's boolean is discarded. Only an exception from the check makes this
				// method return false.
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}
		private async Task<String> GetTokenRequest()
		{
			String authCode = await GetAuthCode();
			// TokenRequestHolder is cleared just before this call, so the body is built with the
			// code fetched on the line above.
			String token_request = await GTINAsync.GetOne(Kz.Async, TokenRequestHolder, () =>
			{
				var token_request_object = new mark_token_request()
				{
					code = authCode,
					password = Kz<GTINKzPassword>.As
				};
				return GTINUtils.Write(Kz.Json, token_request_object);
			});
			return token_request;
		}
		private mark_token_response GetAuthTokenByDaemonIsolation()
		{
			String tokenRequest;
			// Clearing both holders forces a new auth code and a new token body, instead of
			// reusing ones built for an earlier token.
			GTINAsync.WriteOne<String>(Kz.Async, AuthCodeHolder, null); // Очистка authCode
			GTINAsync.WriteOne<String>(Kz.Async, TokenRequestHolder, null); // Очистка requestCode

			tokenRequest = GTINAsync.Wait(Kz.Async, () => GetTokenRequest(), false);

			Intervals.AuthToken();
			String responseText = GTINAsync.Wait(Kz.Async, () => RESTRequestAsyncExtensions.Url(Kz.AsyncRest, Kz<GTINKzHost>.As + "/token")
				.Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
				.Header(HttpRequestHeader.ContentType, "application/json")
				.Header(HttpRequestHeader.ContentLength, "0")
				.Content(tokenRequest)
				.POST()
			, false);
			mark_token_response token_response = GTINUtils.Read<mark_token_response>(Kz.Json, responseText);
			// Example: life_time 30 gives 1800 seconds, stored as 1790. Values of 10 seconds or
			// less are stored unchanged, so 0 stays 0.
			Int32 documentsSeconds = token_response.life_time * 60; // life_'TIME' in 'MINUTES'
			documentsSeconds = (documentsSeconds > 10 ? (documentsSeconds - 10) : (documentsSeconds)); // 10 seconds for concurrency
			Kz.One.Write(Lifetime, documentsSeconds);
			// The time is stamped after the response arrives. IsValidToken measures elapsed time
			// from this point.
			Kz.One.Write(Timestamp, DateTime.UtcNow);
			return token_response;
		}
		private async Task<String> GetAuthCode()
		{
			String authCode = await GTINAsync.GetOne(Kz.Async, AuthCodeHolder, () => GetAuthCodeFromApi());
			return authCode;
		}
		[GTINFriendlyFault("Не удалось проверить код авторизации")]
		private async Task<String> GetAuthCodeFromApi()
		{
			String authCode = await Kz.Async.Run(() => GetCodeRequestByDaemonIsolation());
			return authCode;
		}
		private String GetCodeRequestByDaemonIsolation()
		{
			// Runs the availability check before building the code request. Its boolean result is
			// not inspected here.
			GTINAsync.Wait(Kz.Async, () => IsAvailableService(), false);
			String codeRequest = GTINAsync.Wait(Kz.Async, () => GetCodeRequest(), false);

			Intervals.AuthCode();
			String codeResponseText = GTINAsync.Wait(Kz.Async, () =>
				RESTRequestAsyncExtensions.Url(Kz.AsyncRest, Kz<GTINKzHost>.As + "/auth")
					.Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
					.Header(HttpRequestHeader.ContentType, "application/json")
					.Header(HttpRequestHeader.ContentLength, "0")
					.Content(codeRequest)
					.POST()
			, false);
			mark_authenticate_response codeResponse = GTINUtils.Read<mark_authenticate_response>(Kz.Json, codeResponseText);
			// The code returned here is what GetTokenRequest puts in the token request body.
			return codeResponse.code;
		}
		[GTINFriendlyFault("Недоступен сервис ГИС \"Маркировка\"({0})")]
		private async Task<bool> IsAvailableService()
		{
			Boolean available = await Kz.Async.Run(() =>
			{
				String docSizeText = GTINAsync.Wait(Kz.Async, () => RESTRequestAsyncExtensions.Url(Kz.AsyncRest, Kz<GTINKzHost>.As + "/documents/doc_size")
					.Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
					.Header(HttpRequestHeader.ContentLength, "0")
					.GET()
				, false);

				mark_doc_size_response docSizeResponse = GTINUtils.Read<mark_doc_size_response>(Kz.Json, docSizeText);
				// The shared slot keeps the last reported doc_size. Availability is true only when
				// the response carried one.
				Kz.One.Write(DocSizeHolder, docSizeResponse.doc_size);
				return Kz.One.Read(DocSizeHolder).HasValue;
			}, Kz<GTINKzHost>.As);

			return available;
		}
		private async Task<String> GetCodeRequest()
		{
			// Unlike the code and token-request holders, CodeRequestHolder is never cleared in
			// this class, so the same body is reused for every /auth call.
			String code_request = await GTINAsync.GetOne(Kz.Async, CodeRequestHolder, () => this.CreateCodeRequest());
			return code_request;
		}
		private String CreateCodeRequest()
		{
			var code_request_object = new mark_authenticate_request()
			{
				client_secret = Kz<GTINKzSecret>.As,
				client_id = Kz<GTINKzId>.As,
				user_id = Kz<GTINKzUserId>.As,
				auth_type = "PASSWORD"
			};
			return GTINUtils.Write(Kz.Json, code_request_object);
		}
	}
}
