/*
 * Property bag describing a supplier offer by id, number, contractor, program and contractor code,
 * with items that each carry a validity flag.
 */
using System.Collections.Generic;

namespace ralraRex.DownloadManager.Common.Lgota.Validation
{
    public class InvalidSupplierOfferProjection
    {
        public string Id { get; set; }
        public string Number { get; set; }
        public string IdContractor { get; set; }
        public string IdProgram { get; set; }
        public string ContractorMcod { get; set; }
        public List<SupplierOfferProjectionItem> SupplierOfferProjectionItem { get; set; }
    }
}
