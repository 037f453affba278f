// Stand-in for the SBIS DocflowAX library's SimpleObject (its coclass interface).
namespace DocflowAXLib
{
    public interface SimpleObject : ISimpleObject
    {
    }
}
