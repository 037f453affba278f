// Stand-in for the Diadoc SDK's SignedContent: a file's content with its signature.
namespace Diadoc.Api.Proto.Events
{
    public class SignedContent
    {
        public byte[] Content { get; set; }

        public byte[] Signature { get; set; }
    }
}
