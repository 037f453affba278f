using System;

namespace ralraRex.prinoTo.API.Models
{
    /// <summary>
    /// Состояние найденной приходной накладной; для ненайденной IdInvoiceGlobal и DocumentState пусты
    /// </summary>
    public class InvoiceStatus
    {
        public string Number { get; set; }

        public DateTime Date { get; set; }

        public Guid? IdInvoiceGlobal { get; set; }

        public string DocumentState { get; set; }
    }
}
