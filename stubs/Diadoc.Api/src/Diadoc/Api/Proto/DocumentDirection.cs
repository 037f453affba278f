// Stand-in for the Diadoc SDK's DocumentDirection: whether a document came in or went out.
namespace Diadoc.Api.Proto
{
    public enum DocumentDirection
    {
        UnknownDocumentDirection = 0,
        Inbound,
        Outbound
    }
}
