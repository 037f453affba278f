// Stand-in for the SBIS DocflowAX library's SimpleObjectList (its coclass interface).
namespace DocflowAXLib
{
    public interface SimpleObjectList : ISimpleObjectList
    {
    }
}
