namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Import.DigitalInvoices
{
    /// <summary>
    /// Страна происхождения строки электронной накладной с номером таможенной декларации: строка,
    /// которую хранит DigitalInvoiceItemCountryBL.
    /// </summary>
    public class DigitalInvoiceItemCountry
    {
        public long Id { get; set; }
        public long IdDigitalInvoiceItem { get; set; }
        public long? IdCountries { get; set; }
        public string CustomsNum { get; set; }
        public string NumberClaus { get; set; }
    }
}
