// Stand-in for DevExpress.XtraNavBar.NavBarItemCollection: the items of a nav bar.
using System.Collections.ObjectModel;

namespace DevExpress.XtraNavBar
{
    public class NavBarItemCollection : Collection<NavBarItem>
    {
        public void AddRange(NavBarItem[] items) { foreach (var i in items) Add(i); }
    }
}
