namespace ralraRex.CommonEx.DocumentReserve
{
    /// <summary>
    /// Документ, который помнит ответ пользователя на вопрос о чужих изменениях: null - не
    /// спрашивали, иначе выбранный вариант.
    /// </summary>
    public interface IMonitorChangesState
    {
        int? Confrimation { get; set; }
    }
}
