/*
 * A row of a document-entity query. DocumentType is stored as an int, and DocumentId and UserId
 * are nullable, so a row may lack a document or a user.
 */
using System;

namespace ralraRex.EDM.Data.Models.Entities
{
    /// <summary>
    ///     Строка запроса DocumentEntity
    /// </summary>
    public class DocumentEntityDto
    {
        public Guid Id { get; set; }
        public Guid? DocumentId { get; set; }
        public int DocumentType { get; set; }
        public string ExternalId { get; set; }
        public string Status { get; set; }
        public string Comment { get; set; }
        public string Signer { get; set; }
        public string Error { get; set; }
        public Guid? UserId { get; set; }
    }
}
