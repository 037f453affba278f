// Written for the build: the list's filter panel was missing from the first commit; InternetOrderStateAdd takes
// its FilterName as the new object's name.
using ralraRex.InternetOrder.Client;

namespace ralraRex.InternetOrder.InternetOrderState.Client
{
    public class InternetOrderStateFilterComponent : NameDictionaryFilterComponent
    {
    }
}
