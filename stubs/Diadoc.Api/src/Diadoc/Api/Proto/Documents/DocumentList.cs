// Stand-in for the Diadoc SDK's DocumentList: the documents of a message or of a box.
using System.Collections.Generic;

namespace Diadoc.Api.Proto.Documents
{
    public class DocumentList
    {
        public DocumentList()
        {
            Documents = new List<Document>();
        }

        public List<Document> Documents { get; set; }
    }
}
