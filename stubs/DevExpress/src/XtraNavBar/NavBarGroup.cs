// Stand-in for DevExpress.XtraNavBar.NavBarGroup: a group of a nav bar: a header button that expands
// or collapses the group's control container.
using System.ComponentModel;
using DevExpress.Utils;

namespace DevExpress.XtraNavBar
{
    public class NavBarGroup : Component
    {
        private string caption = "";
        private bool expanded, visible = true;
        private int groupClientHeight = 100;

        public NavBarGroup() { Appearance.Changed += (s, e) => OnChanged(); }

        public string Name { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// Only stored in this stub: an expanded, visible group always shows its ControlContainer,
        /// while in DevExpress the style decides between links and the container.
        /// </summary>
        public NavBarGroupStyle GroupStyle { get; set; }
        public NavBarGroupControlContainer ControlContainer { get; set; }
        internal NavBarControl NavBar { get; set; }

        public string Caption { get { return caption; } set { caption = value ?? ""; OnChanged(); } }
        public bool Expanded { get { return expanded; } set { expanded = value; OnChanged(); } }
        public bool Visible { get { return visible; } set { visible = value; OnChanged(); } }
        public int GroupClientHeight { get { return groupClientHeight; } set { groupClientHeight = value; OnChanged(); } }

        private void OnChanged() { if (NavBar != null) NavBar.PerformLayout(); }
    }
}
