namespace ralraRex.Loyalty.Domestic
{
    /// <summary>
    /// Операция по счёту карты. Возврат начисления списывает баллы (REFUND_DEBIT), возврат
    /// списания их начисляет (REFUND_CHARGE).
    /// </summary>
    public enum OperationType
    {
        CHARGE,
        DEBIT,
        REFUND_CHARGE,
        REFUND_DEBIT
    }
}
