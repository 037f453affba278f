// Stand-in for DevExpress.XtraBars.BarDockControl: the strip along a side of a form that holds the bars
// docked there; it sizes itself to them.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarDockControl : Panel
    {
        public BarManager Manager { get; set; }

        /// <summary>Shows the bars in the dock, the first bar on top.</summary>
        internal void Show(System.Collections.Generic.IList<Bar> bars)
        {
            SuspendLayout();
            Controls.Clear();
            int size = 0;
            for (int i = bars.Count - 1; i >= 0; i--)
            {
                ToolStrip strip = bars[i].Strip;
                strip.Dock = Dock == DockStyle.Left || Dock == DockStyle.Right ? DockStyle.Left : DockStyle.Top;
                if (Dock == DockStyle.Left || Dock == DockStyle.Right) strip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
                Controls.Add(strip);
                size += Dock == DockStyle.Left || Dock == DockStyle.Right ? strip.PreferredSize.Width : strip.PreferredSize.Height;
            }
            if (Dock == DockStyle.Left || Dock == DockStyle.Right) Width = size; else Height = size;
            ResumeLayout();
        }
    }
}
