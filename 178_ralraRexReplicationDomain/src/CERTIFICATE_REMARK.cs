/*
 * Ties a remark text to a certificate under its own id; only the invoice link may be null.
 */
using System;

namespace ralraRex.Replication.Domain
{
    public class CERTIFICATE_REMARK : IBaseRepl2Entity
    {
        public Guid ID_CERTIFICATE_REMARK_GLOBAL { get; set; }
        public Guid? ID_INVOICE_GLOBAL { get; set; }
        public Guid ID_CERTIFICATE_GLOBAL { get; set; }
        public string REMARK { get; set; }    
    }
}
