namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Данные, передаваемые синхронизацией кассы с сервером (настройка кассы SyncEntities —
    /// перечень имён через запятую; пусто — все).
    /// </summary>
    public enum SyncEntityEnum
    {
        SyncStockDetail,
        SyncCheques,
        SyncUserLog,
        SyncDiscount,
        SyncAccumulation
    }
}
