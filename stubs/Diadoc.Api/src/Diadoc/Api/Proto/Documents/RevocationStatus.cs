// Stand-in for the Diadoc SDK's RevocationStatus: the state of a document's annulment.
namespace Diadoc.Api.Proto.Documents
{
    public enum RevocationStatus
    {
        UnknownRevocationStatus = 0,
        RevocationAccepted
    }
}
