namespace ralraRex.Evotor.Api.Models
{
    /// <summary>
    /// Заголовок ответа сервиса.
    /// </summary>
    public class EvotorBaseHeader
    {
    }
}
