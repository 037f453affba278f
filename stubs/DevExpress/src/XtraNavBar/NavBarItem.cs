// Stand-in for DevExpress.XtraNavBar.NavBarItem: an item of a nav bar.
using System.ComponentModel;

namespace DevExpress.XtraNavBar
{
    public class NavBarItem : Component
    {
        public string Name { get; set; }
        public string Caption { get; set; } = "";
    }
}
