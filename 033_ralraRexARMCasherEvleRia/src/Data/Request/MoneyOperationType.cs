namespace ralraRex.ARMCasher.EvleRia.Data.Request
{
    /// <summary>
    /// Тип операции с денежными суммами (номер функции для ККТ).
    /// </summary>
    public enum MoneyOperationType
    {
        CashIn = 1, // Внесение денежных средств
        CashOut = 2 // Выплата денежных средств
    }
}
