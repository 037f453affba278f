namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Откуда выполняется запрос таблицы.
    /// </summary>
    public enum EFilterKind
    {
        /// <summary>Запрос таблицы формы клиента.</summary>
        ralraRexClient = 0
    }
}
