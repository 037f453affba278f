namespace ralraRex.Invoice.Import.DigitalInvoicesImport
{
    /// <summary>
    /// Тип папки
    /// </summary>
    public enum InvoiceLoaderFolderType
    {
        /// <summary>
        /// Базовая - куда загружаются входящие файлы
        /// </summary>
        Base,
        /// <summary>
        /// Расположение файлов, разбираемых  в данный момент
        /// </summary>
        Archive,
        /// <summary>
        /// Расположение файлов, которые не могут быть разобраны
        /// </summary>
        Deleted,

        // Синонимы задачи загрузки: папка неразобранных файлов, папка загрузки.
        Error = Deleted,
        Import = Base
    }
}
