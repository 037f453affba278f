using System;

namespace ralraRex.EDM.Common.Interfaces
{
    /// <summary>
    ///     Приходная накладная: дата документа поставщика отличается от даты записи
    /// </summary>
    public interface IIncomingInvoice : IDocument
    {
        DateTime? DocumentDate { get; }
    }
}
