using System;
using System.Net;
using System.Threading;
using Newtonsoft.Json;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Ответ HTTP-запроса, выполняемого в фоне: заполняется по завершении, о котором сигналит <see cref="Handle"/>.
    /// </summary>
    public class AsyncResponse : IDisposable
    {
        readonly ManualResetEvent _completed = new ManualResetEvent(false);
        string _text;

        /// <summary>Сигнал завершения запроса.</summary>
        public WaitHandle Handle
        {
            get { return _completed; }
        }

        /// <summary>Запрос выполнен успешно.</summary>
        public bool IsSuccess { get; private set; }

        /// <summary>Код ответа; null - ответ не получен.</summary>
        public HttpStatusCode? StatusCode { get; private set; }

        /// <summary>Ошибка запроса.</summary>
        public Exception ErrorException { get; private set; }

        /// <summary>Время выполнения, миллисекунд.</summary>
        public long ExecutionMilliseconds { get; private set; }

        /// <summary>Текст ответа (ожидает завершения запроса).</summary>
        public string GetNativeResponse()
        {
            _completed.WaitOne();
            return _text;
        }

        /// <summary>Ответ, прочитанный из JSON (ожидает завершения запроса).</summary>
        public T GetResponse<T>()
        {
            var text = GetNativeResponse();
            return string.IsNullOrWhiteSpace(text) ? default(T) : JsonConvert.DeserializeObject<T>(text);
        }

        internal void Complete(HttpStatusCode? statusCode, string text, Exception error, long milliseconds)
        {
            StatusCode = statusCode;
            _text = text;
            ErrorException = error;
            IsSuccess = error == null;
            ExecutionMilliseconds = milliseconds;
            _completed.Set();
        }

        public void Dispose()
        {
            _completed.Dispose();
        }
    }
}
