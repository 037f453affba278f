// Stand-in for the SBIS DocflowAX library's StreamHelperClass (the coclass behind StreamHelper).
namespace DocflowAXLib
{
    public class StreamHelperClass : StreamHelper
    {
    }
}
