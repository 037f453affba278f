/*
 * Contract for getting a document's URL, reading an incoming invoice file, importing one for a
 * contractor, date range and prefixes, and importing documents by type.
 */
using System;
using ralraRex.EDM.Common.Models;

namespace ralraRex.EDM.Core.Interfaces
{
    public interface IEdmImporter
    {
        string GetUrl(Guid documentId, DocumentType documentType);
        IncomingInvoice GetIncomingInvoice(string filePath);
        void ImportIncomingInvoice(string filePath, Guid contractorId, DateTime fromDate, DateTime toDate, params string[] prefixes);
        void ImportDocuments(params DocumentType[] documentTypes);
    }
}
