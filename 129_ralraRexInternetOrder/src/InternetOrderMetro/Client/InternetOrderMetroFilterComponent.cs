// Written for the build: the list's filter panel was missing from the first commit; InternetOrderMetroAdd takes
// its FilterName as the new object's name.
using ralraRex.InternetOrder.Client;

namespace ralraRex.InternetOrder.InternetOrderMetro.Client
{
    public class InternetOrderMetroFilterComponent : NameDictionaryFilterComponent
    {
    }
}
