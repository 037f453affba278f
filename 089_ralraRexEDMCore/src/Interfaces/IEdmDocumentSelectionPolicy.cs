/*
 * Contract for fetching documents of one type, either a single one by id or those falling between
 * two dates.
 */
using System;
using System.Collections.Generic;
using ralraRex.EDM.Common.Interfaces;
using ralraRex.EDM.Common.Models;

namespace ralraRex.EDM.Core.Interfaces
{
    public interface IEdmDocumentSelectionPolicy
    {
        IDocument GetEdmDocument(Guid documentId, DocumentType documentType);
        IEnumerable<IDocument> GetEdmDocuments(DateTime startDate, DateTime endDate, DocumentType documentType);
    }
}
