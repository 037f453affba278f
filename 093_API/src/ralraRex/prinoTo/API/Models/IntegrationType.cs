namespace ralraRex.prinoTo.API.Models
{
    /// <summary>
    /// Вид интеграционной сессии
    /// </summary>
    public enum IntegrationType
    {
        Default
    }
}
