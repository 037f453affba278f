namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.Client
{
    /// <summary>
    /// Состояние заявок на переоценку (результат dbo.GET_REVALUATION_REQUESTS_STATE) для картинки
    /// команды "RevaluationRequest" главного окна (кнопка "RevaluationRequest_&lt;состояние&gt;").
    /// </summary>
    public enum RevaluationRequestImageState
    {
        /// <summary>Новых заявок нет</summary>
        NoNewRequests = 0,
        /// <summary>Есть новые заявки</summary>
        NewRequests = 1
    }
}
