/*
 * Contract for an electronic document exchange operator. Documents are addressed by an
 * operator-side string id: they can be found by parties, number and date range, fetched, posted
 * from files, signed or deleted. The contract also lists a contractor's attachments over a date
 * range, filtered by prefixes, and resolves a contractor's FNS participant id.
 */
using System;
using System.Collections.Generic;
using ralraRex.EDM.Common.Models;

namespace ralraRex.EDM.Common.Interfaces
{
    /// <summary>
    ///     Поставщик функциональности оператора электронного документооборота
    /// </summary>
    public interface IEdmProvider
    {
        DocumentEntity GetDocumentEntityById(string id, DocumentType actionDocumentType);
        string GetUrlById(string id);
        IEnumerable<Attachment> GetAttachments(Contractor contractor, DateTime fromDate, DateTime toDate, params string[] prefixes);
        IEnumerable<DocumentEntity> Find(Contractor sender, Contractor recipient, string number, DateTime fromDate, DateTime toDate, DocumentType actionDocumentType, bool? isNullFindToCurrentDate);
        /// <summary>
        /// Returns a string; letter mode stays off and no document number is passed unless the
        /// caller supplies them.
        /// </summary>
        string Post(string id, IEnumerable<string> fileToSendPaths, Contractor sender, Contractor recipient, DocumentType actionDocumentType, bool isSendAsLetter = false, string documentNumber = null);
        void Sign(string id);
        void Delete(string id);
        string GetFnsParticipantId(Contractor contractor);
    }
}
