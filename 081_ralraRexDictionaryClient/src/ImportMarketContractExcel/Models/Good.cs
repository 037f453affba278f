/*
 * Good looked up by its sheet code; its fields fill a contract's GOODS entry.
 */
using System;

namespace ralraRex.Dictionary.Client.ImportMarketContractExcel.Models
{
    public class Good
    {
        public Guid Id { get; set; }

        public string Barcode { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public string ProducerName { get; set; }
    }
}
