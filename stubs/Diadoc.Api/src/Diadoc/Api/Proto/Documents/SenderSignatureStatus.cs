// Stand-in for the Diadoc SDK's SenderSignatureStatus: the state of the sender's signature.
namespace Diadoc.Api.Proto.Documents
{
    public enum SenderSignatureStatus
    {
        UnknownSenderSignatureStatus = 0,
        WaitingForSenderSignature,
        SenderSignatureUnchecked,
        SenderSignatureCheckedAndValid,
        SenderSignatureCheckedAndInvalid
    }
}
