namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Признак агента по предмету расчёта (тег 1222 ФФД, битовая маска).
    /// </summary>
    public enum KKM_CommitentTypes
    {
        BankPaymentAgent = 1,
        BankPaymentSubagent = 2,
        PaymentAgent = 4,
        PaymentSubagent = 8,
        Attorney = 16,
        /// <summary>Комиссионер: товар комитента (поставщика) продаётся от своего имени.</summary>
        Commissioner = 32,
        Agent = 64
    }
}
