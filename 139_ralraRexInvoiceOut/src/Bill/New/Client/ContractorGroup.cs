/*
 * Contractor group flags; each value is a distinct bit, so groups combine bitwise.
 */
using System;

namespace ralraRex.InvoiceOut.Bill.New.Client
{
    [Flags]
    public enum ContractorGroup
    {
        All = 1,
        Drugstore = 2,
        Supplier = 4,
        LPU = 8,
        Other = 16,
        NoGroup = 32
    };
}
