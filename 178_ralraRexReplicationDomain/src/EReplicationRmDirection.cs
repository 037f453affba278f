using System.ComponentModel;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Варианты работы конфигурации репликации Rabbit.
    /// </summary>
    public enum EReplicationRmDirection
    {
        /// <summary>
        /// Выгрузка.
        /// </summary>
        [Description("Выгрузка.")]
        Send,
        /// <summary>
        /// Загрузка.
        /// </summary>
        [Description("Загрузка.")]
        Receive,
        /// <summary>
        /// Обновление.
        /// </summary>
        [Description("Обновление.")]
        Updater,

        // Имена, под которыми направление передают отправитель (180) и получатель (179).
        Sender = Send,
        Receiver = Receive,
    }
}
