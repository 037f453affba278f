namespace ralraRex.prinoTo.API.Models
{
    /// <summary>
    /// Виды сообщений, которые API ставит в свои ответы
    /// </summary>
    public static class EEFarmaApiMessage
    {
        public const MessageType Error = MessageType.Error;
    }
}
