// Stand-in for the Diadoc SDK's ReceiptAttachment: a signed receipt for an entity of a message.
namespace Diadoc.Api.Proto.Events
{
    public class ReceiptAttachment
    {
        public string ParentEntityId { get; set; }

        public SignedContent SignedContent { get; set; }
    }
}
