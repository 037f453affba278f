// Stand-in for the Diadoc SDK's Document: a document (an entity of a message) with its state.
namespace Diadoc.Api.Proto.Documents
{
    /// <summary>
    /// Only these fields exist here; the SDK's Document carries many more, such as further
    /// metadata.
    /// </summary>
    public class Document : IDocument
    {
        public string MessageId { get; set; }

        public string EntityId { get; set; }

        public string CounteragentBoxId { get; set; }

        public string FromDepartmentId { get; set; }

        public string FileName { get; set; }

        public string DocumentDate { get; set; }

        public string DocumentNumber { get; set; }

        public string Version { get; set; }

        public DocumentType DocumentType { get; set; }

        public Com.DocumentType Type { get; set; }

        public DocumentDirection DocumentDirection { get; set; }

        public SenderSignatureStatus SenderSignatureStatus { get; set; }

        public RecipientResponseStatus RecipientResponseStatus { get; set; }

        public RevocationStatus RevocationStatus { get; set; }

        public bool IsDeleted { get; set; }

        public DocumentMetadata XmlTorg12Metadata { get; set; }

        public DocumentMetadata InvoiceMetadata { get; set; }
    }
}
