namespace ralraRex.UpdateServer
{
    /// <summary>
    /// Аргументы отправки сообщения в кэш сообщений
    /// </summary>
    public class JobListMessageCacheArgs
    {
        /// <summary>
        /// Both values are set once in the constructor and are read-only after that.
        /// </summary>
        private readonly string _jobId;
        private readonly string _message;

        /// <summary>
        /// реквизиты задания
        /// </summary>
        public string JobId
        {
            get { return _jobId; }
        }

        /// <summary>
        /// Сообщение
        /// </summary>
        public string Message
        {
            get { return _message; }
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="jobId"> реквизиты задания </param>
        /// <param name="message"> Сообщение </param>
        public JobListMessageCacheArgs(string jobId, string message)
        {
            // Values are stored as given; null is not rejected.
            _jobId = jobId;
            _message = message;
        }

    }
}
