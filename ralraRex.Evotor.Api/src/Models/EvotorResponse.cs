namespace ralraRex.Evotor.Api.Models
{
    /// <summary>
    /// Ответ сервиса: HTTP-код и текст ответа.
    /// </summary>
    public class EvotorResponse<THeader> where THeader : EvotorBaseHeader
    {
        public int HttpCode { get; set; }

        public string Response { get; set; }
    }
}
