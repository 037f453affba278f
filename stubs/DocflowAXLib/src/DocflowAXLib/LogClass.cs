// Stand-in for the SBIS DocflowAX library's LogClass (the coclass behind Log).
namespace DocflowAXLib
{
    public class LogClass : Log
    {
    }
}
