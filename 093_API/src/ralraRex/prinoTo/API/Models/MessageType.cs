namespace ralraRex.prinoTo.API.Models
{
    /// <summary>
    /// Вид сообщения в ответе API
    /// </summary>
    public enum MessageType
    {
        Information,
        Warning,
        Error
    }
}
