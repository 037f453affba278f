/*
 * Holds a certificate's number, issuing body, start date and end date, and lets callers test
 * whether a certificate carries no data at all.
 */
using System;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.GenericLoader
{
    public class GenericCertificate
    {
        private string cert_number;
        private string cert_organ;
        private DateTime cert_date;
        private DateTime cert_end_date;

        public string CertNumber { get { return cert_number; } set { cert_number = value; } }
        public string CertOrgan { get { return cert_organ; } set { cert_organ = value; } }
        public DateTime CertDate { get { return cert_date; } set { cert_date = value; } }
        public DateTime CertEndDate { get { return cert_end_date; } set { cert_end_date = value; } }

        /// <summary>
        /// Проверка объекта на пустые данные
        /// </summary>
        public static bool IsNullOrEmpty( GenericCertificate cert )
        {
            // A certificate counts as empty when it is null, or when all four fields are unset:
            // both strings are null or empty and both dates equal DateTime.MinValue. Any one
            // filled field makes it non-empty.
            return cert==null
                || ( string.IsNullOrEmpty( cert.cert_number )
                && string.IsNullOrEmpty( cert.cert_organ )&& cert.cert_date==DateTime.MinValue && cert.cert_end_date==DateTime.MinValue );
        }
    }
}
