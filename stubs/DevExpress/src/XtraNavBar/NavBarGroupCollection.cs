// Stand-in for DevExpress.XtraNavBar.NavBarGroupCollection: the groups of a nav bar.
using System.Collections.ObjectModel;

namespace DevExpress.XtraNavBar
{
    public class NavBarGroupCollection : Collection<NavBarGroup>
    {
        private readonly NavBarControl navBar;

        internal NavBarGroupCollection(NavBarControl navBar) { this.navBar = navBar; }

        public void AddRange(NavBarGroup[] groups) { foreach (var g in groups) Add(g); }

        protected override void InsertItem(int index, NavBarGroup item) { base.InsertItem(index, item); item.NavBar = navBar; navBar.OnGroupAdded(item); }
    }
}
