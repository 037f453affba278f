namespace ralraRex.Evotor.Api.Models
{
    /// <summary>
    /// Ответ сервиса с разобранным содержимым (null, если код ответа не 200).
    /// </summary>
    public class EvotorResponse<THeader, TContent> : EvotorResponse<THeader> where THeader : EvotorBaseHeader
    {
        public TContent Content { get; set; }
    }
}
