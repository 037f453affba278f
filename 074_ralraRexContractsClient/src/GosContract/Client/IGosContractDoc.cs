using System;
using System.Collections.Generic;

namespace ralraRex.Contracts.Client.GosContract.Client
{
    /// <summary>
    /// Документ, строки которого проверяются по госконтракту.
    /// </summary>
    public interface IGosContractDoc
    {
        /// <summary>
        /// Id поставщика
        /// </summary>
        long IdSupplier { get; }

        /// <summary>
        /// Id склада
        /// </summary>
        long IdStore { get; }

        /// <summary>
        /// Тип документа
        /// </summary>
        GosContractDocType GosContractDocType { get; }

        /// <summary>
        /// Дата документа
        /// </summary>
        DateTime DocDate { get; }

        /// <summary>
        /// Строки документа
        /// </summary>
        List<IGosContractDocItem> Items { get; }
    }
}
