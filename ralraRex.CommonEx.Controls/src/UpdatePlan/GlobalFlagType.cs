namespace ralraRex.CommonEx.UpdatePlan
{
    /// <summary>
    /// Общие флаги базы данных, которые ставит сервер обновлений (хранятся по имени).
    /// </summary>
    public enum GlobalFlagType
    {
        /// <summary>Идёт синхронизация (обновление) базы: клиенты не входят.</summary>
        SynchronizationFlag,

        /// <summary>Идёт обновление программ.</summary>
        Update,

        /// <summary>Сервер обновлений выполняет обновление.</summary>
        UpdateHost_IsInProgress,

        /// <summary>База данных заблокирована для подключения на время обновления.</summary>
        DatabaseUnavailableFlag
    }
}
