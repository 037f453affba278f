/*
 * Looks up the batch-printing entries configured for a given document type.
 */
using System.Collections.Generic;
using ralraRex.EDM.Common.Models;

namespace ralraRex.EDM.Data.Interfaces
{
    public interface IBatchPrintingDataManager
    {
        List<BatchPrinting> GetByDocumentType(DocumentType documentType);
    }
}
