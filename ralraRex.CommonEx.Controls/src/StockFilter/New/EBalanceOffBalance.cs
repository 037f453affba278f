namespace ralraRex.CommonEx.StockFilter.New
{
    /// <summary>
    /// Отбор партий фильтра остатков по учёту: балансовые (OFF_BALANCE = 0) или забалансовые.
    /// </summary>
    public enum EBalanceOffBalance
    {
        /// <summary>Без отбора по учёту.</summary>
        All = 0,

        /// <summary>Только балансовые партии.</summary>
        BalancedOnly = 1,

        /// <summary>Только забалансовые партии.</summary>
        OffBalanceOnly = 2
    }
}
