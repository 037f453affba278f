// Stand-in for the Diadoc SDK's SearchDocflowsRequest: a full-text search of a box's documents.
namespace Diadoc.Api.Proto.Docflow
{
    public class SearchDocflowsRequest
    {
        public string QueryString { get; set; }

        public SearchScope Scope { get; set; }
    }
}
