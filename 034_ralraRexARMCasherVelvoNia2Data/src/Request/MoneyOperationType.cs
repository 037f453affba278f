using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Request
{
    /// <summary>
    /// Тип операции с денежными суммами.
    /// </summary>
    public enum MoneyOperationType
    {
        /// <summary>
        /// Values 1 and 2 are sent as the function number, so they must not be renumbered.
        /// </summary>
        CashIn = 1, // Функция 1 – внесение денежных средств,
        CashOut = 2 // Функция 2 – выплата денежных средств.
    }
}
