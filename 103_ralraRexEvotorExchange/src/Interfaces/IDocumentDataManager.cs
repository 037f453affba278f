/*
 * Declares storage for document records: lookup by Guid or external id, listing, batch
 * add-or-update, and linking a document to a cheque Guid.
 */
using System;
using System.Collections.Generic;
using ralraRex.Evotor.Exchange.Models;

namespace ralraRex.Evotor.Exchange.Interfaces
{
    public interface IDocumentDataManager
    {
        DocumentProjection GetById(Guid id);

        DocumentProjection GetByExternalId(string externalId);

        List<DocumentProjection> GetAll();

        void AddOrUpdate(List<DocumentProjection> documents);

        void UpdateF3TailCheque(Guid id, Guid f3TailChequeId);
    }
}
