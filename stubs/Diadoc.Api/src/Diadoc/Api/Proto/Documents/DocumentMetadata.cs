// Stand-in for the Diadoc SDK's DocumentMetadata: the totals of a formalized document (decimal text, dot
// separator).
namespace Diadoc.Api.Proto.Documents
{
    public class DocumentMetadata
    {
        public string Total { get; set; }

        public string Vat { get; set; }
    }
}
