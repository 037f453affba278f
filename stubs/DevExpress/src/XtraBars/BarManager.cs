// Stand-in for DevExpress.XtraBars.BarManager: owns a form's bars and items and shows each bar as a tool
// strip in the bar dock control of its side.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public class BarManager : Component, ISupportInitialize, IDXMenuManager
    {
        private int initCount;
        private Control form;

        public BarManager()
        {
            Bars = new Bars(this);
            Items = new BarItems(this, null);
            DockControls = new BarDockControls(this);
        }

        public BarManager(IContainer container) : this() { container.Add(this); }

        public Bars Bars { get; private set; }
        public BarItems Items { get; private set; }
        public BarDockControls DockControls { get; private set; }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public BarAndDockingController Controller { get; set; }
        public int MaxItemId { get; set; }
        public bool AllowQuickCustomization { get; set; } = true;
        public bool AllowShowToolbarsPopup { get; set; } = true;
        public bool AllowMoveBarOnToolbar { get; set; } = true;
        public Bar StatusBar { get; set; }
        public DevExpress.Utils.DefaultBoolean TransparentEditorsMode { get; set; }
        public bool ShowFullMenus { get; set; }

        public Control Form { get { return form; } set { form = value; Arrange(); } }

        public void BeginInit() { initCount++; }
        public void EndInit() { if (initCount > 0) initCount--; Arrange(); }

        /// <summary>Puts each bar into the dock control of its side.</summary>
        internal void Arrange()
        {
            if (initCount > 0) return;
            foreach (BarDockControl dock in DockControls)
            {
                BarDockStyle side = dock.Dock == DockStyle.Top ? BarDockStyle.Top : dock.Dock == DockStyle.Bottom ? BarDockStyle.Bottom : BarDockStyle.None;
                var bars = new List<Bar>();
                // Only top and bottom bars are shown in this stub; left and right dock controls
                // stay empty and floating bars never appear, unlike DevExpress, where bars can
                // also dock left or right or float in their own window.
                foreach (Bar b in Bars) if (b.DockStyle == side && side != BarDockStyle.None) bars.Add(b);
                bars.Sort((a, b) => a.DockRow.CompareTo(b.DockRow));
                dock.Show(bars);
            }
        }
    }
}
