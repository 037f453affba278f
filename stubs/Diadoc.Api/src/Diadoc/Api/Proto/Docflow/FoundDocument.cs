// Stand-in for the Diadoc SDK's FoundDocument: one document found by a search.
namespace Diadoc.Api.Proto.Docflow
{
    public class FoundDocument
    {
        public DocumentId DocumentId { get; set; }

        public DocumentInfo DocumentInfo { get; set; }
    }
}
