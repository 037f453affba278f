namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Источник сообщения пользователю.
    /// </summary>
    public enum EMessageSender
    {
        Unknown = 0,

        /// <summary>Проверка по таймеру.</summary>
        TimerEvent = 1,

        /// <summary>Команда сервера.</summary>
        Server = 2
    }
}
