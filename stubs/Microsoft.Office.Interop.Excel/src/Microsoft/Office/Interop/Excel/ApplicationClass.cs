// Stand-in for Excel's interop ApplicationClass. Excel is not installed here: creating it fails as on a
// machine without Excel (COM class not registered), so callers take their error path.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public class ApplicationClass : Application
    {
        private const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

        public ApplicationClass()
        {
            throw NotInstalled();
        }

        public Workbooks Workbooks
        {
            get { throw NotInstalled(); }
        }

        public void Quit()
        {
            throw NotInstalled();
        }

        private static COMException NotInstalled()
        {
            return new COMException("Microsoft Excel не установлен: класс COM не зарегистрирован.", REGDB_E_CLASSNOTREG);
        }
    }
}
