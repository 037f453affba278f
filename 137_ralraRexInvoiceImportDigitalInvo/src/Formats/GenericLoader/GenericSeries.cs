/*
 * A batch (series) of goods as read from a generic invoice: its number, its production and
 * best-before dates, and its certificates. It offers an emptiness test and a deep copy.
 */
using System;
using System.Collections.Generic;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.GenericLoader
{
    public class GenericSeries
    {
        private string seria_number;

        public string SeriaNumber
        {
            get { return seria_number; }
            set { seria_number = value; }
        }

        private DateTime date_production;

        public DateTime DateProduction
        {
            get { return date_production; }
            set { date_production = value; }
        }

        private DateTime best_before;

        public DateTime BestBefore
        {
            get { return best_before; }
            set { best_before = value; }
        }

        private List<GenericCertificate> certificates = new List<GenericCertificate>();

        public List<GenericCertificate> Certificates
        {
            get  { return certificates; }
            set { certificates = value; }
        }

        /// <summary>
        /// Since &amp;&amp; binds tighter than ||, this is true for null, or when all three of
        /// these are unset: the best-before date (MinValue), the certificates and the number. The
        /// production date is not checked.
        /// </summary>
        public static bool IsNullOrEmpty(GenericSeries ser)
        {
            return ser == null || ser.best_before == DateTime.MinValue 
                && ser.certificates.Count == 0 && String.IsNullOrEmpty(ser.seria_number);
        }

        /// <summary>
        /// Certificates are copied into new objects, so changing the copy's list or its
        /// certificates does not affect the source.
        /// </summary>
        public GenericSeries Copy()
        {
            GenericSeries ser = new GenericSeries();
            ser.BestBefore = BestBefore;
            ser.DateProduction = DateProduction;
            ser.SeriaNumber = SeriaNumber;
            ser.Certificates = new List<GenericCertificate>();
            foreach (GenericCertificate source in certificates)
            {
                GenericCertificate c = new GenericCertificate();
                c.CertDate = source.CertDate;
                c.CertEndDate = source.CertEndDate;
                c.CertNumber = source.CertNumber;
                c.CertOrgan = source.CertOrgan;
                ser.Certificates.Add(c);
            }
            return ser;
        }
    }
}
