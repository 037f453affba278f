// Stand-in for the Diadoc SDK's SearchScope: which documents a search looks at.
namespace Diadoc.Api.Proto.Docflow
{
    public enum SearchScope
    {
        SearchScopeAny = 0,
        SearchScopeIncoming,
        SearchScopeOutgoing
    }
}
