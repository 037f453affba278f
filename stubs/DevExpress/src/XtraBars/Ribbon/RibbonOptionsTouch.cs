// Stand-in for DevExpress.XtraBars.Ribbon.RibbonOptionsTouch: touch options of the ribbon.
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonOptionsTouch
    {
        public DefaultBoolean TouchUI { get; set; }
    }
}
