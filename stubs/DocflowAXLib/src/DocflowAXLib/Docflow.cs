// Stand-in for the SBIS DocflowAX library's Docflow (its coclass interface: new Docflow() makes a DocflowClass).
using System.Runtime.InteropServices;

namespace DocflowAXLib
{
    [ComImport]
    [Guid("22312D9E-FB2D-4F36-B8A8-CC37258EA6E8")]
    [CoClass(typeof(DocflowClass))]
    public interface Docflow : IDocflow
    {
    }
}
