// Stand-in for the Diadoc SDK's DocumentId: the message and entity that identify a document.
namespace Diadoc.Api.Proto.Docflow
{
    public class DocumentId
    {
        public string MessageId { get; set; }

        public string EntityId { get; set; }
    }
}
