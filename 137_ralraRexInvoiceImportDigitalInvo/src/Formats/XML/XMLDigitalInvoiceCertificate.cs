using System;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.XML
{
    /// <summary>
    /// One certificate of an XML item (НомерСертиф, ОрганСертиф, ДатаВыдачиСертиф,
    /// СрокДействияСертиф); XMLDigitalInvoiceItem turns it into a CERTIFICATE of the series.
    /// </summary>
    class XMLDigitalInvoiceCertificate
    {
        public string CertNumber { get; set; }

        public string CertIssuedBy { get; set; }

        public DateTime CertDate { get; set; }

        public DateTime CertEndDate { get; set; }
    }
}
