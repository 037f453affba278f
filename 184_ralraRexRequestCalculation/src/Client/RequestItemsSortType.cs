namespace ralraRex.Request.Calculation.Client
{
    /// <summary>
    /// Порядок строк рассчитанной заявки.
    /// </summary>
    public enum RequestItemsSortType
    {
        qty_sub,
        retail_sum,
        profit,
        abcgroup
    }
}
