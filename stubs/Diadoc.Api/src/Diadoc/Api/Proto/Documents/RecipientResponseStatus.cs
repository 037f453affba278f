// Stand-in for the Diadoc SDK's RecipientResponseStatus: the state of the recipient's answer.
namespace Diadoc.Api.Proto.Documents
{
    public enum RecipientResponseStatus
    {
        UnknownRecipientResponseStatus = 0,
        WaitingForRecipientSignature,
        WithRecipientSignature
    }
}
