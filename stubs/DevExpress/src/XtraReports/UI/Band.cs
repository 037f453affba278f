// Stand-in for DevExpress.XtraReports.UI.Band: a horizontal strip of a report holding controls.
namespace DevExpress.XtraReports.UI
{
    public class Band : XRControl
    {
        public int Height { get; set; }

        public virtual BandKind BandKind { get { return BandKind.Detail; } }

        /// <summary>The height the band takes: its Height, or what its controls need.</summary>
        internal int LayoutHeight { get { return Height > 0 ? Height : ContentExtent().Height; } }

        /// <summary>The bottom-right corner of the band's controls.</summary>
        internal System.Drawing.Size ContentExtent()
        {
            int w = 0, h = 0;
            foreach (XRControl c in Controls) { var e = c.Extent(); w = System.Math.Max(w, e.Width); h = System.Math.Max(h, e.Height); }
            return new System.Drawing.Size(w, h);
        }
    }
}
