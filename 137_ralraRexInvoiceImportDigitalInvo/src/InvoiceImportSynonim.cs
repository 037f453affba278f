using System;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport
{
    /// <summary>
    /// Синоним (или исключение) слова наименования для сопоставления товаров: строка, которую
    /// хранит InvoiceImportSynonimBL.
    /// </summary>
    public class InvoiceImportSynonim
    {
        public Guid Id { get; set; }
        public DateTime Created { get; set; }
        public string Createdby { get; set; }
        public DateTime Changed { get; set; }
        public string Changedby { get; set; }
        public byte[] Timestamp { get; set; }
        public string Word { get; set; }
        public string Synonim { get; set; }
        public bool UseRegex { get; set; }
        public bool IsExclusion { get; set; }
    }
}
