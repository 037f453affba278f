// Stand-in for the Diadoc SDK's IDocument: what identifies a document (the message and the entity in it).
namespace Diadoc.Api.Proto.Documents
{
    public interface IDocument
    {
        string MessageId { get; }

        string EntityId { get; }
    }
}
