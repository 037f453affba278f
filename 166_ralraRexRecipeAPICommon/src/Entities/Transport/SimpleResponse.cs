/*
 * Captures the outcome of one HTTP exchange as serializable data. On every path it holds the body
 * as text and the content type. On failure it also holds the exception message, the exception
 * text, the HTTP status and the web exception status. ConnectionManager builds it from the live
 * response and then sets the timing, Id and Name, and Success is derived purely from ErrorMessage.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace ralraRex.RecipeAPI.Common.Entities.Transport
{
	[Serializable]
	public class SimpleResponse
	{
		/// <summary>
		/// Chains to the single-argument constructor, so the server's error payload is read as Body
		/// first and the error fields are filled in afterwards. With a null response,
		/// HttpStatusCode stays at its default of 0.
		/// </summary>
		public SimpleResponse(HttpWebResponse response, Exception ex):this(response)
		{
			ErrorMessage = ex.Message;
			ExceptionString = ex.ToString();
			if (response != null)
			{
				HttpStatusCode = response.StatusCode;
			}
			var webException = ex as WebException;
			if (webException != null)
			{
				WebExceptionStatus = webException.Status;
			}
			IsBase64Encode = false;
		}

		/// <summary>
		/// HttpStatusCode is not set on this path; only the error constructor records it.
		/// </summary>
		public SimpleResponse(HttpWebResponse response)
		{
			if (response != null)
			{
				ContentType = response.ContentType;
			}
			Body = ReadHttpResponse(response);
		}

		#region Свойства
		/// <summary>
		/// Id ответа
		/// </summary>
		public Guid Id { get; set; }

		/// <summary>
		/// Имя ответа
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Тело ответа
		/// </summary>
		public string Body { get; set; }

		public string ContentType { get; set; }

		/// <summary>
		/// Описание ошибки
		/// </summary>
		public string ErrorMessage { get; set; }

		/// <summary>
		/// Stack trace исключения
		/// </summary>
		public string ExceptionString { get; set; }

		/// <summary>
		/// Успешность запроса
		/// </summary>
		public bool Success
		{
			get
			{
				// True exactly when no error message was recorded, so a response built without an
				// exception counts as success whatever its content.
				return string.IsNullOrEmpty(ErrorMessage);
			}
		}

		/// <summary>
		/// Время выполнения запроса
		/// </summary>
		public long ElapsedMilliseconds { get; set; }

		/// <summary>
		/// HTTP Status код
		/// </summary>
		public HttpStatusCode HttpStatusCode { get; set; }

		/// <summary>
		/// Статус ошибки
		/// </summary>
		public WebExceptionStatus WebExceptionStatus { get; set; }

		/// <summary>
		/// Признак кодировки в Base64
		/// </summary>
		public bool IsBase64Encode { get; set; }
		#endregion

		public override string ToString()
		{
			// The placeholders run out of order: {3} is the elapsed time and {2} is the body,
			// which may be encoded.
			var message = string.Format("{0}[{1}]: Запрос выполнен ({3}ms): {2}",
				Name,
				Id,
				IsBase64Encode ?
				RecipeApiCommonUtils.Base64Encode(Body) : Body, ElapsedMilliseconds);
			return message;
		}

		/// <summary>
		/// Returns an empty string for a null response, but null when the response has no stream.
		/// The body is always decoded as UTF-8 whatever charset the content type names, and
		/// disposing the reader closes the response stream.
		/// </summary>
		private string ReadHttpResponse(HttpWebResponse httpResponse)
		{
			if (httpResponse == null)
			{
				return string.Empty;
			}
			string responseString = null;
			var encoding = Encoding.UTF8;

			var stream = httpResponse.GetResponseStream();
			if (stream != null)
			{
				using (var reader = new StreamReader(stream, encoding))
				{
					responseString = reader.ReadToEnd();
				}
			}
			return responseString;
		}
	}
}
