/*
 * Fixes the generic tree control's type argument to QUERY_GROUP, giving a non-generic class.
 */
using ralraRex.QueryExecutor.BusinessObject;

namespace ralraRex.QueryExecutor.Client
{
    public class QueryGroupTreeViewBase : TreeViewUserControl<QUERY_GROUP>
    {
    }
}
