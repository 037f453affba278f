using System;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Сервер отклонил запрос: требуется авторизация (HTTP 401), ключ сессии недействителен.
    /// </summary>
    [Serializable]
    public class HttpUnauthorizedAccessException : GTINException
    {
        public HttpUnauthorizedAccessException(string message) : base(message)
        {
        }
    }
}
