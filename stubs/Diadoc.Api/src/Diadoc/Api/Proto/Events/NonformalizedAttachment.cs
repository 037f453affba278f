// Stand-in for the Diadoc SDK's NonformalizedAttachment: a file of free form sent in a message.
namespace Diadoc.Api.Proto.Events
{
    public class NonformalizedAttachment
    {
        public string FileName { get; set; }

        public string DocumentDate { get; set; }

        public bool NeedRecipientSignature { get; set; }

        public SignedContent SignedContent { get; set; }
    }
}
