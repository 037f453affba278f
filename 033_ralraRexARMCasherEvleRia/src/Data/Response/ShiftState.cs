namespace ralraRex.ARMCasher.EvleRia.Data.Response
{
    /// <summary>
    /// Состояние смены в ответе FNShortStatusResponseData.ShiftState.
    /// </summary>
    public static class ShiftState
    {
        /// <summary>
        /// Смена закрыта
        /// </summary>
        public const int Closed = 0;
    }
}
