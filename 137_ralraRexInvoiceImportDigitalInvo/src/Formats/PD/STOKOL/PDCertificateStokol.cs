/*
 * Plain data holder for one series certificate: series number, certificate number, issue and end
 * dates, and the issuing body. Both dates are nullable, so a missing date stays null instead of
 * taking a default value, and each property reads and writes its own private field directly.
 */
using System;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.PD.STOKOL
{
    public class PDCertificateStokol
    {
        private string _seriesNumber;
        private string _certificateNumber;
        private DateTime? _certificationDate;
        private DateTime? _certificationEndDate;
        private string _certifier;

        public string SeriesNumber
        {
            get { return _seriesNumber; }
            set { _seriesNumber = value; }
        }

        public string CertificateNumber
        {
            get { return _certificateNumber; }
            set { _certificateNumber = value; }
        }

        public DateTime? CertificationDate
        {
            get { return _certificationDate; }
            set { _certificationDate = value; }
        }

        public DateTime? CertificationEndDate
        {
            get { return _certificationEndDate; }
            set { _certificationEndDate = value; }
        }

        public string Certifier
        {
            get { return _certifier; }
            set { _certifier = value; }
        }
    }
}
