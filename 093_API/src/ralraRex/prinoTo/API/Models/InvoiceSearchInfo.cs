using System;

namespace ralraRex.prinoTo.API.Models
{
    /// <summary>
    /// Приходная накладная, которую ищут по входящему номеру и дате
    /// </summary>
    public class InvoiceSearchInfo
    {
        public string Number { get; set; }

        public DateTime Date { get; set; }
    }
}
