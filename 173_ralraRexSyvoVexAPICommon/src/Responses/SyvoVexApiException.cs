using System;
using System.Net;

namespace ralraRex.SyvoVexAPI.Common.Responses
{
    /// <summary>
    /// Исключение, генерируемое веб-сервисом при возникновении ошибки клиентских запросов.
    /// </summary>
    [Serializable]
    public class SyvoVexApiException : ApplicationException
    {
        /// <summary>
        /// Leaves HttpStatusCode at its default of 0, and ErrorId and ApiResult at null.
        /// </summary>
        public SyvoVexApiException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// apiResult may be null; it is stored as given.
        /// </summary>
        public SyvoVexApiException(string message, SyvoVexApiResult apiResult)
            : this(message)
        {
            ApiResult = apiResult;
        }

        /// <summary>
        /// Most complete form; it chains through the other constructors so that message and
        /// ApiResult are set first.
        /// </summary>
        public SyvoVexApiException(string message, HttpStatusCode httpStatusCode, string errorId, SyvoVexApiResult apiResult)
            : this(message, apiResult)
        {
            HttpStatusCode = httpStatusCode;
            ErrorId = errorId;
        }

        /// <summary>
        /// Код состояния HTTP-ответа.
        /// </summary>
        public HttpStatusCode HttpStatusCode { get; private set; }

        /// <summary>
        /// Идентификатор ошибки
        /// </summary>
        public string ErrorId { get; private set; }

        /// <summary>
        /// Ответ веб-сервиса.
        /// </summary>
        public SyvoVexApiResult ApiResult { get; private set; }

        /// <summary>
        /// Тело ответа.
        /// </summary>
        public string ResponseBody { get; set; }
    }
}
