/*
 * Contract for deleting one document identified by its id and document type.
 */
using System;
using ralraRex.EDM.Common.Models;

namespace ralraRex.EDM.Core.Interfaces
{
    public interface IEdmDeleter
    {
        void Delete(Guid documentId, DocumentType documentType);
    }
}
