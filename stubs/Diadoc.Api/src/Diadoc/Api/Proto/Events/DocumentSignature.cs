// Stand-in for the Diadoc SDK's DocumentSignature: a signature put under an entity of a message.
namespace Diadoc.Api.Proto.Events
{
    public class DocumentSignature
    {
        public string ParentEntityId { get; set; }

        public byte[] Signature { get; set; }
    }
}
