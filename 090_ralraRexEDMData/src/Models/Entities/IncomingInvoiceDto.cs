/*
 * Plain row holder with settable properties only: identifier, number, date, sender and recipient,
 * plus a document date and recipient store that may be null.
 */
using System;

namespace ralraRex.EDM.Data.Models.Entities
{
    /// <summary>
    ///     Строка запроса IncomingInvoice
    /// </summary>
    public class IncomingInvoiceDto
    {
        public Guid Id { get; set; }
        public string Number { get; set; }
        public DateTime Date { get; set; }
        public Guid SenderId { get; set; }
        public Guid RecipientId { get; set; }
        public DateTime? DocumentDate { get; set; }
        public Guid? RecipientStoreId { get; set; }
    }
}
