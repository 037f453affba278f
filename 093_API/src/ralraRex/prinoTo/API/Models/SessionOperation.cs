namespace ralraRex.prinoTo.API.Models
{
    /// <summary>
    /// Действие над интеграционной сессией
    /// </summary>
    public enum SessionOperation
    {
        Open,
        Close
    }
}
