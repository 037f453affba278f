/*
 * Incoming invoice model that extends the common document fields with its own and base-document
 * dates and numbers, producer and payer contractors, VAT totals and a list of lines.
 */
using System;
using System.Collections.Generic;
using ralraRex.EDM.Common.Interfaces;

namespace ralraRex.EDM.Common.Models
{
    /// <summary>
    ///     Приходная накладная (из базы или из электронного документа поставщика)
    /// </summary>
    public class IncomingInvoice : DocumentBase, IIncomingInvoice
    {
        /// <summary>
        /// Items starts as an empty list so lines can be added at once; Producer and Payer stay
        /// null until they are set.
        /// </summary>
        public IncomingInvoice()
        {
            Items = new List<IncomingInvoiceItem>();
        }

        public DateTime? DocumentDate { get; set; }
        public Contractor Producer { get; set; }
        public Contractor Payer { get; set; }
        public DateTime? BaseDocumentDate { get; set; }
        public string BaseDocumentNumber { get; set; }
        public decimal SumWithVat { get; set; }
        public decimal SumVat { get; set; }
        public List<IncomingInvoiceItem> Items { get; set; }
    }
}
