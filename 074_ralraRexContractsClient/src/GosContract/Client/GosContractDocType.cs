namespace ralraRex.Contracts.Client.GosContract.Client
{
    /// <summary>
    /// Тип документа, проверяемого по госконтракту.
    /// </summary>
    public enum GosContractDocType
    {
        /// <summary>
        /// Приходная накладная
        /// </summary>
        Invoice,
        /// <summary>
        /// Возврат поставщику
        /// </summary>
        ActReturn,
        /// <summary>
        /// Акт разукомплектации
        /// </summary>
        ActDisassembling,
        /// <summary>
        /// Производство
        /// </summary>
        Production,
        /// <summary>
        /// Перемещение
        /// </summary>
        New,

        MOZ = ActReturn,
        InReports = ActDisassembling,
    }
}
