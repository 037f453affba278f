/*
 * Reads the document entity stored for a document id, and saves one by adding or updating it.
 */
using System;
using ralraRex.EDM.Common.Models;

namespace ralraRex.EDM.Data.Interfaces
{
    public interface IDocumentEntityDataManager
    {
        DocumentEntity GetByDocumentId(Guid documentId);
        void AddOrUpdate(DocumentEntity documentEntity);
    }
}
