/*
 * Defines search filters that check whether typed text suits them and turn a host's filter text
 * and substring flag into a filter expression.
 */
namespace ralraRex.GlobalRests.Search {
    public enum SearchFilterType {
        Text,
        Number
    }

    public interface ISearchFilter {
        bool IsMatch (string text);
        SearchFilterType SearchType { get; }
        string GetFilter (ISearchFilterHost filterContext);
    }

    public interface ISearchFilterHost {
        bool IsSubstring { get; }
        string FilterText { get; }
    }

    public delegate void StockFilterRefreshDelegate ();
}
