/*
 * Bit flags for parts of the stock report filter; distinct powers of two combine with bitwise OR,
 * and Empty (0) means none.
 */
using System;

namespace ralraRex.Client.Core.MetaComponents
{
    /// <summary>
    /// Мнемокод фильтра отчета по остаткам
    /// </summary>
    [FlagsAttribute]
    public enum EStockFilterMnemocode
    {
        Empty = 0,
        TypeOperation = 1,
        DateFrom = 2,
        DateTo = 4,
        IsByEntry = 8,
        Store = 16,
        Supplier = 32,
        Filter = 64,
        MFSFilter = 128
    }
}
