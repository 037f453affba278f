namespace ralraRex.Contracts.Client.GosContract.Client
{
    /// <summary>
    /// Поле, по которому фильтруется список госконтрактов.
    /// </summary>
    public enum GosContractFilterType
    {
        NAME,
        PROGRAMM,
        FUNDING,
        CONTRACTOR,
        LOT,
        PROTOKOL,
        GOODS,
    }
}
