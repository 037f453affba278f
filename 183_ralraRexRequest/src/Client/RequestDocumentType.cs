namespace ralraRex.Request.Client
{
    /// <summary>
    /// Типы документов заявок
    /// </summary>
    public enum RequestDocumentType
    {
        /// <summary>
        /// Накладная
        /// </summary>
        Invoice = 0,
        /// <summary>
        /// Перемещение
        /// </summary>
        Movement,
        /// <summary>
        /// Накладная расхода
        /// </summary>
        InvoiceOut,
        /// <summary>
        /// Акт об установленном расхождении при приёмке (ТОРГ-2)
        /// </summary>
        TORG2,

        // Синоним: расходная накладная.
        INVOICE_OUT = InvoiceOut
    }
}
