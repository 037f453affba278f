namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Варианты работы конфигурации репликации Rabbit.
    /// </summary>
    public enum ERabbitConfigurationWork
    {
        /// <summary>
        /// Отсылка сообщения всем.
        /// </summary>
        SenderAll,
        /// <summary>
        /// Отсылка сообщения определённой очереди.
        /// </summary>
        SenderTarget,
        /// <summary>
        /// Получение сообщений.
        /// </summary>
        Receiver
    }
}
