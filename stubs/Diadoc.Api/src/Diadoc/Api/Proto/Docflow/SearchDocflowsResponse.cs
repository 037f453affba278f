// Stand-in for the Diadoc SDK's SearchDocflowsResponse: the documents a search found.
using System.Collections.Generic;

namespace Diadoc.Api.Proto.Docflow
{
    public class SearchDocflowsResponse
    {
        public SearchDocflowsResponse()
        {
            Documents = new List<FoundDocument>();
        }

        public List<FoundDocument> Documents { get; set; }
    }
}
