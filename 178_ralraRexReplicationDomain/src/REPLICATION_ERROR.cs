namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Таблица ошибок репликации для приложения пользователей
    /// </summary>
    public class REPLICATION_ERROR
    {
        /// <summary>
        /// Код участника поставщика
        /// </summary>
        public string aptekaCode { get; set; }
        /// <summary>
        /// Текст ошибки
        /// </summary>
        public string message { get; set; }
    }
}
