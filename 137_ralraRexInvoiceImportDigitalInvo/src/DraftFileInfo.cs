using ralraRex.MetaData.Server;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport
{
    /// <summary>
    /// One stored invoice file with its supplier, the reader name and that reader's settings.
    /// Columns are bound through DataProperty attributes.
    /// </summary>
    internal class DraftFileInfo
    {
        /// <summary>
        /// id файла-черновика в базе
        /// </summary>
        [DataProperty("INVOICE_FILE_ID")]
        public long DraftId { get; set; }

        /// <summary>
        /// поставщик
        /// </summary>
        [DataProperty("ID_SUPPLIER")]
        public long IdSupplier { get; set; }

        /// <summary>
        /// краткое имя файла
        /// </summary>
        [DataProperty("FILE_NAME")]
        public string FileName { get; set; }

        /// <summary>
        /// полное имя файла
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// бинарные данные в виде массива байт
        /// </summary>
        [DataProperty("FILE_BLOB")]
        public byte[] FileData { get; set; }

        /// <summary>
        /// md5 хэш
        /// </summary>
        [DataProperty("MD5_HASH")]
        public byte[] Md5 { get; set; }

        /// <summary>
        /// наименоание загрузчика 
        /// </summary>
        [DataProperty("INVOICE_READER")]
        public string InvoiceReader { get; set; }

        /// <summary>
        /// файл настроек загрузчика
        /// </summary>
        [DataProperty("INVOICE_READER_SETTINGS")]
        public byte[] InvoiceReaderSettings { get; set; }
    }
}
