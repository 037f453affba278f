/*
 * Contract for signing a document, given a caller-supplied check on its entity, returning a bool.
 */
using System;
using ralraRex.EDM.Common.Models;

namespace ralraRex.EDM.Core.Interfaces
{
    public interface IEdmSigner
    {
        bool Sign(Guid documentId, DocumentType documentType, Func<DocumentEntity, bool> validateFunc);
    }
}
