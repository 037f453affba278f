/*
 * Plain data holder for a certificate: series and certificate numbers, optional start and end
 * dates, and the certifier, each a property over its own private field.
 */
namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.PD
{
    using System;

    public class PDCertificate
    {
        private string _seriesNumber;
        private string _certificateNumber;
        /// <summary>
        /// Null means the date was not given, unlike DateTime.MinValue.
        /// </summary>
        private DateTime? _certificationDate;
        private DateTime? _certificationEndDate;
        private string _certifier;

        public string SeriesNumber { get { return this._seriesNumber; } set { this._seriesNumber = value; } }
        public string CertificateNumber { get { return this._certificateNumber; } set { this._certificateNumber = value; } }
        public DateTime? CertificationDate { get { return this._certificationDate; } set { this._certificationDate = value; } }
        public DateTime? CertificationEndDate { get { return this._certificationEndDate; } set { this._certificationEndDate = value; } }
        public string Certifier { get { return this._certifier; } set { this._certifier = value; } }
    }
}
