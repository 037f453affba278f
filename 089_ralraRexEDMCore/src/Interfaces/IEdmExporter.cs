/*
 * Contract for sending a document, a document with attached reports, or reports alone to a
 * recipient. The caller picks the report payload type T, and only the document-with-reports call
 * requires it to be a class.
 */
using System;
using System.Collections.Generic;
using ralraRex.EDM.Common.Models;

namespace ralraRex.EDM.Core.Interfaces
{
    public interface IEdmExporter
    {
        void ExportDocument(Guid documentId, DocumentType documentType);
        void ExportDocumentWithReports<T>(Guid documentId, DocumentType documentType, IEnumerable<Report<T>> reports) where T : class;
        void ExportReports<T>(Guid recipientId, params Report<T>[] reports);
        void ExportReport<T>(Guid recipientId, Report<T> report);
    }
}
