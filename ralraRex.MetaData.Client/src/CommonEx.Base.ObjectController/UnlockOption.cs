namespace ralraRex.CommonEx.Base.ObjectController
{
    /// <summary>
    /// Решение пользователя о чужой блокировке (UnlockForm).
    /// </summary>
    public enum UnlockOption
    {
        /// <summary>Окно закрыто без решения: действие не выполняется.</summary>
        None = 0,

        /// <summary>Снять блокировку и повторить.</summary>
        Unlock = 1,
        UNLOCK = Unlock,
        unlock = Unlock,
        TryToUnlock = Unlock,
        Retry = Unlock,
        Close = Unlock,

        /// <summary>Отказаться от действия (документ можно только смотреть).</summary>
        Cancel = 2,
        CANCEL = Cancel,
        exit = Cancel,
        SuggestViewOnly = Cancel
    }
}
