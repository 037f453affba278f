// Written for the build: the list's filter panel was missing from the first commit; InternetOrderDeliveryTimeAdd takes
// its FilterName as the new object's name.
using ralraRex.InternetOrder.Client;

namespace ralraRex.InternetOrder.InternetOrderDeliveryTime.Client
{
    public class InternetOrderDeliveryTimeFilterComponent : NameDictionaryFilterComponent
    {
    }
}
