/*
 * A document data manager for sales invoices that adds no members of its own.
 */
using ralraRex.EDM.Common.Models;

namespace ralraRex.EDM.Data.Interfaces
{
    public interface ISalesInvoiceDataManager : IDocumentDataManager<SalesInvoice>
    {
    }
}
