// Written for the build: the list's filter panel was missing from the first commit; InternetOrderStateCommentAdd takes
// its FilterName as the new object's name.
using ralraRex.InternetOrder.Client;

namespace ralraRex.InternetOrder.InternetOrderStateComment.Client
{
    public class InternetOrderStateCommentFilterComponent : NameDictionaryFilterComponent
    {
    }
}
