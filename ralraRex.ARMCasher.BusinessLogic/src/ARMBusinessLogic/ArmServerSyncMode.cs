namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Режим передачи данных кассы на сервер (настройка кассы SyncFrequency).
    /// </summary>
    public enum ArmServerSyncMode
    {
        /// <summary>Каждый документ передаётся сразу после проведения.</summary>
        ConstantSynchronization = 0,

        /// <summary>Документы передаются периодической синхронизацией.</summary>
        PeriodicSynchronization = 1
    }
}
