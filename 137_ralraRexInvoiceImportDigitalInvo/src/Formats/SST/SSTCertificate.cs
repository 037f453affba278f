using System;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.SST
{
    /// <summary>
    /// One certificate of an SST item line ("series^number^date certifier"); SSTDigitalInvoiceItem
    /// turns it into a CERTIFICATE of the series.
    /// </summary>
    class SSTCertificate
    {
        public string SeriesNumber { get; set; }

        public string CertificateNumber { get; set; }

        public DateTime? CertificationDate { get; set; }

        public string Certifier { get; set; }
    }
}
