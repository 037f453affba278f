/*
 * Holds one certificate row for replication: number, issuer, issue and end dates, remark, owner
 * name, series links and modification and deletion times, keyed by ID_CERTIFICATE_GLOBAL.
 */
using System;


namespace ralraRex.Replication.Domain
{

    public class CERTIFICATE : IBaseRepl2Entity
    {
        public string MNEMOCODE { get; set; }

        public DateTime? DATE_MODIFIED { get; set; }

        public DateTime? DATE_DELETED { get; set; }

        public string CERT_NUMBER { get; set; }

        public string ISSUED_BY { get; set; }

        public DateTime? CERT_DATE { get; set; }

        public DateTime? CERT_END_DATE { get; set; }

        /// <summary>
        /// Two nullable series references sit side by side; the class does not relate them.
        /// </summary>
        public Guid? ID_SERIES_GLOBAL2 { get; set; }

        public Guid? ID_SERIES_GLOBAL { get; set; }

        public Guid ID_CERTIFICATE_GLOBAL { get; set; }

        public string REMARK { get; set; }
        /// <summary>
        /// Наименование сертификата
        /// </summary>
        public string CERT_OWN { get; set; }
    }


}
