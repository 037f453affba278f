namespace ralraRex.prinoTo.API.Models
{
    /// <summary>
    /// Система-источник или система-получатель интеграционного сообщения
    /// </summary>
    public enum IntegrationSystem
    {
        ProApteka,
        PrinoToCorp
    }
}
