using System;
using System.Collections.Generic;

namespace ralraRex.Contracts.Client
{
    /// <summary>
    /// Документ, строки которого проверяются по договору поставки (сумма, количество, цены).
    /// </summary>
    public interface IContractsDoc
    {
        /// <summary>
        /// Id поставщика
        /// </summary>
        long IdSupplier { get; }

        /// <summary>
        /// Id плательщика
        /// </summary>
        long IdPayer { get; }

        /// <summary>
        /// Id грузополучателя
        /// </summary>
        long IdConsignee { get; }

        /// <summary>
        /// Id склада
        /// </summary>
        long IdStore { get; }

        /// <summary>
        /// Тип документа
        /// </summary>
        ContractsDocumentType DocumentType { get; }

        /// <summary>
        /// Дата документа
        /// </summary>
        DateTime DocDate { get; }

        /// <summary>
        /// Строки документа
        /// </summary>
        List<IContractsGoodsDocItem> Items { get; }
    }
}
