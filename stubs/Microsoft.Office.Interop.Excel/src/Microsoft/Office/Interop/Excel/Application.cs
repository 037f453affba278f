// Stand-in for Excel's interop Application (its coclass interface: new Application() makes an ApplicationClass).
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport]
    [Guid("000208D5-0000-0000-C000-000000000046")]
    [CoClass(typeof(ApplicationClass))]
    public interface Application
    {
        Workbooks Workbooks { get; }

        void Quit();
    }
}
