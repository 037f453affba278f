// Stand-in for DevExpress.XtraBars.BarItemLink: a place where a bar item is shown (in a bar, menu or
// ribbon group).
namespace DevExpress.XtraBars
{
    public class BarItemLink
    {
        internal BarItemLink(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }

        public BarItem Item { get; private set; }
        public bool BeginGroup { get; set; }
        public bool Visible { get; set; } = true;
    }
}
