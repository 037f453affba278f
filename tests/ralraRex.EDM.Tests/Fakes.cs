/*
 * In-memory doubles for the EDM data managers and for an operator provider. FakeDocumentEntities
 * keys its rows by entity Id and searches them by DocumentId. FakeProvider serves both as the
 * provider and as the policy that selects it. It records each operator call as a string, answers
 * lookups with its single Remote, and can throw DeleteError after recording a delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.EDM.Common.Interfaces;
using ralraRex.EDM.Common.Models;
using ralraRex.EDM.Core.Interfaces;
using ralraRex.EDM.Data.Interfaces;

namespace ralraRex.EDM.Tests
{
    // In-memory doubles of the data layer and of an operator, so the EDM jobs run without SQL Server.
    internal class FakeDocumentEntities : IDocumentEntityDataManager
    {
        public readonly Dictionary<Guid, DocumentEntity> Rows = new Dictionary<Guid, DocumentEntity>();
        /// <summary>
        /// Returns the first row with that document id, or null when there is none.
        /// </summary>
        public DocumentEntity GetByDocumentId(Guid documentId) { return Rows.Values.FirstOrDefault(r => r.DocumentId == documentId); }
        /// <summary>
        /// Rows are keyed by entity Id, so saving an entity with the same Id again replaces it,
        /// which is how the jobs update a stored entity.
        /// </summary>
        public void AddOrUpdate(DocumentEntity documentEntity) { Rows[documentEntity.Id] = documentEntity; }
    }

    internal class FakeContractors : IContractorDataManager
    {
        public Operator Operator = Operator.Diadoc;
        /// <summary>
        /// Every id yields a contractor with the same fixed INN and a name built from the id.
        /// </summary>
        public Contractor GetById(Guid contractorId) { return new Contractor { Id = contractorId, Inn = "7707083893", Name = "ООО " + contractorId }; }
        public Guid GetOwnContractor() { return Guid.Empty; }
        public string GetOwnContractorFullName() { return null; }
        /// <summary>
        /// Returns the Operator field for every contractor and date, so a test can switch it to
        /// Operator.None.
        /// </summary>
        public Operator GetOperatorByContractorId(Guid contractorId, DateTime? documentDate) { return Operator; }
    }

    internal class FakeEnvironment : IEnvironmentDataManager
    {
        public readonly Dictionary<string, string> Values = new Dictionary<string, string>();
        public string GetValue(string key) { string v; return Values.TryGetValue(key, out v) ? v : null; }
        public void SetValue(string key, string value) { Values[key] = value; }
    }

    internal class FakeDocuments : IEdmDocumentSelectionPolicy
    {
        public readonly List<IDocument> Documents = new List<IDocument>();
        public IDocument GetEdmDocument(Guid documentId, DocumentType documentType) { return Documents.FirstOrDefault(d => d.Id == documentId); }
        public IEnumerable<IDocument> GetEdmDocuments(DateTime startDate, DateTime endDate, DocumentType documentType) { return Documents; }
    }

    internal class FakeProvider : IEdmProvider, IEdmProviderSelectionPolicy
    {
        public DocumentEntity Remote;
        public Exception DeleteError;
        public readonly List<string> Calls = new List<string>();
        /// <summary>
        /// Any store gets this same instance, so calls from every job land in one Calls list.
        /// </summary>
        public IEdmProvider GetEdmProvider(Guid storeId, DateTime? documentDate) { return this; }
        public DocumentEntity GetDocumentEntityById(string id, DocumentType actionDocumentType) { Calls.Add("Get " + id); return Remote; }
        public string GetUrlById(string id) { return "url:" + id; }
        public IEnumerable<Attachment> GetAttachments(Contractor contractor, DateTime fromDate, DateTime toDate, params string[] prefixes) { return new Attachment[0]; }
        /// <summary>
        /// Records the searched number and returns Remote alone, or an empty array when Remote is
        /// null.
        /// </summary>
        public IEnumerable<DocumentEntity> Find(Contractor sender, Contractor recipient, string number, DateTime fromDate, DateTime toDate, DocumentType actionDocumentType, bool? isNullFindToCurrentDate) { Calls.Add("Find " + number); return Remote == null ? new DocumentEntity[0] : new[] { Remote }; }
        public string Post(string id, IEnumerable<string> fileToSendPaths, Contractor sender, Contractor recipient, DocumentType actionDocumentType, bool isSendAsLetter = false, string documentNumber = null) { Calls.Add("Post"); return "posted"; }
        public void Sign(string id) { Calls.Add("Sign " + id); }
        /// <summary>
        /// The call is recorded before the throw, so tests see it even when the delete fails.
        /// </summary>
        public void Delete(string id) { Calls.Add("Delete " + id); if (DeleteError != null) throw DeleteError; }
        public string GetFnsParticipantId(Contractor contractor) { return null; }
    }
}
