// Stand-in for the Diadoc SDK's DocumentInfo: the description of a found document.
namespace Diadoc.Api.Proto.Docflow
{
    public class DocumentInfo
    {
        public DocumentDateAndNumber DocumentDateAndNumber { get; set; }
    }
}
