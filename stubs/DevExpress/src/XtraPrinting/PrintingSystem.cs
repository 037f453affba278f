// Stand-in for DevExpress.XtraPrinting.PrintingSystem: the printing system a form's preview uses.
using System.ComponentModel;

namespace DevExpress.XtraPrinting
{
    public class PrintingSystem : PrintingSystemBase
    {
        public PrintingSystem() { }
    }
}
