// Stand-in for DevExpress.XtraGrid.Views.BandedGrid.GridBand: a band of a banded grid view: a caption
// over a group of columns (and child bands). The stand-in grid shows the band's columns in band order.
using System.ComponentModel;
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class GridBand : Component
    {
        private bool visible = true;
        private string caption = "";

        public GridBand()
        {
            Columns = new GridBandColumnCollection(this);
            Children = new GridBandCollection(null, this);
        }

        public string Name { get; set; }
        public int Width { get; set; } = 75;
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public OptionsBand OptionsBand { get; } = new OptionsBand();
        public DevExpress.XtraGrid.Columns.FixedStyle Fixed { get; set; }

        /// <summary>The view the band belongs to.</summary>
        public BandedGridView View { get; internal set; }
        internal GridBand ParentBand { get; set; }

        public string Caption { get { return caption; } set { caption = value ?? ""; OnChanged(); } }
        public bool Visible { get { return visible; } set { visible = value; OnChanged(); } }

        /// <summary>
        /// Hidden siblings are counted as well: with bands A (hidden) and B, B reads 1 here, while
        /// DevExpress, which ranks only visible bands, gives 0; the setter likewise moves the band
        /// by collection index.
        /// </summary>
        public int VisibleIndex
        {
            get { GridBandCollection owner = ParentBand != null ? ParentBand.Children : View != null ? View.Bands : null; return owner == null || !visible ? -1 : owner.IndexOf(this); }
            set
            {
                GridBandCollection owner = ParentBand != null ? ParentBand.Children : View != null ? View.Bands : null;
                if (value < 0) { Visible = false; return; }
                visible = true;
                if (owner != null && owner.Contains(this) && owner.IndexOf(this) != value) owner.Move(this, value);
                OnChanged();
            }
        }

        public GridBandColumnCollection Columns { get; private set; }
        public GridBandCollection Children { get; private set; }

        internal void OnChanged() { if (View != null) View.OnBandsChanged(); }
    }
}
