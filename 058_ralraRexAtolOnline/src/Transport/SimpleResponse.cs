using System;
using System.IO;
using System.Net;
using System.Text;

namespace ralraRex.AtolOnline.Transport
{
    /// <summary>
    /// Класс, инкапсулирующий ответы.
    /// </summary>
    [Serializable]
    public class SimpleResponse
    {
        /// <summary>
        /// Уникальный идентификатор запроса.
        /// При создании ответа идентификатор запроса не вычисляется, его нужно устанавливать извне.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Короткое имя запроса, используется в логах.
        /// </summary>
        public string Name { get; set; }

        public string Body { get; set; }
        public string ContentType { get; set; }

        /// <summary>
        /// Сообщение об ошибке выполнения запроса.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Полная информация об ошибке выполнения запроса, включая сообщение, стек вызовов и т.д.
        /// </summary>
        public string ExceptionString { get; set; }

        /// <summary>
        /// Детектирует выполнение запроса без ошибок, т.е. ответ получен успешно.
        /// </summary>
        public bool Success { get { return string.IsNullOrEmpty(ErrorMessage); } }

        public long ElapsedMilliseconds { get; set; }

        /// <summary>
        /// The body is read first, then the error is set, so an error response keeps the server's
        /// body for parsing.
        /// </summary>
        public SimpleResponse(HttpWebResponse response, Exception ex) : this(response)
        {
            ErrorMessage = ex.Message;
            ExceptionString = ex.ToString();
        }

        /// <summary>
        /// A null response gives an empty Body and a null ContentType.
        /// </summary>
        public SimpleResponse(HttpWebResponse response)
        {
            ContentType = response?.ContentType;
            Body = ReadHttpResponse(response);
        }

        public override string ToString()
        {

            return $"{Name}[{Id}]: Запрос выполнен ({ElapsedMilliseconds}ms): {Helpers.Base64Encode(Body)}";
        }

        /// <summary>
        /// This always decodes as UTF-8, whatever charset the response declares.
        /// </summary>
        private string ReadHttpResponse(HttpWebResponse httpResponse)
        {
            if (httpResponse == null)
            {
                return string.Empty;
            }

            string responseData;
            var responseEncoding = UTF8Encoding.UTF8;
            using (var reader = new StreamReader(httpResponse.GetResponseStream(), responseEncoding))
            {
                responseData = reader.ReadToEnd();
            }

            return responseData;
        }

    }
}
