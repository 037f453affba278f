namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Признак агента позиции (тег 1222 ФФД) под именами, которыми его передаёт драйвер: позиция
    /// вне баланса идёт с реквизитами банковского платёжного агента (теги 1005, 1016, 1026, 1044),
    /// товар комитента — как у комиссионера. Значения — те же биты, что у KKM_CommitentTypes.
    /// </summary>
    public enum AgentSupplierType
    {
        OffBalance = KKM_CommitentTypes.BankPaymentAgent,
        BankPaymentAggent = KKM_CommitentTypes.Commissioner
    }
}
