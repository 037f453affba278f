// Stand-in for the Diadoc SDK's XmlDocumentAttachment: a formalized (XML) document sent in a message.
namespace Diadoc.Api.Proto.Events
{
    public class XmlDocumentAttachment
    {
        public SignedContent SignedContent { get; set; }
    }
}
