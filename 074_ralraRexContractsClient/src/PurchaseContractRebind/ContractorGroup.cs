using System;

namespace ralraRex.Contracts.Client.PurchaseContractRebind
{
    /// <summary>
    /// Группы контрагентов для выбора (флаги; All - все названные группы).
    /// </summary>
    [Flags]
    public enum ContractorGroup
    {
        Drugstore = 1,
        Supplier = 2,
        LPU = 4,
        Other = 8,
        /// <summary>
        /// Контрагенты без группы
        /// </summary>
        NoGroup = 16,
        All = 32,
    }
}
