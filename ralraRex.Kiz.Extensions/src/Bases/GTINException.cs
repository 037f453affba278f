using System;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Ошибка обмена маркировки: исходное исключение, полный текст для разработчика и текст для пользователя.
    /// </summary>
    [Serializable]
    public class GTINException : Exception
    {
        public GTINException()
        {
        }

        public GTINException(string message) : base(message)
        {
        }

        public GTINException(Exception exception) : base(exception == null ? null : exception.Message, exception)
        {
        }

        public GTINException(string message, Exception exception) : base(message, exception)
        {
        }

        /// <summary>
        /// Исходное исключение; если его нет - сама ошибка.
        /// </summary>
        public Exception Exception
        {
            get { return InnerException ?? this; }
        }

        /// <summary>
        /// Полный текст ошибки для разработчика (задается явно или собирается из исключений).
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// Текст ошибки для пользователя.
        /// </summary>
        public string ErrorFriendly { get; set; }

        /// <summary>
        /// Описание ошибки: <see cref="Error"/>, иначе сообщения исключения и вложенных исключений.
        /// </summary>
        public string Description
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(Error))
                    return Error;

                var text = Message;
                for (var inner = InnerException; inner != null; inner = inner.InnerException)
                {
                    if (!text.Contains(inner.Message))
                        text = text + Environment.NewLine + inner.Message;
                }
                return text;
            }
        }

        public override string ToString()
        {
            return Description + Environment.NewLine + (InnerException ?? this).StackTrace;
        }
    }
}
