// Stand-in for DevExpress.XtraGrid.Views.BandedGrid.GridBandCollection: the bands of a view, or the
// child bands of a band.
using System.Collections.ObjectModel;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class GridBandCollection : Collection<GridBand>
    {
        private readonly BandedGridView view;
        private readonly GridBand parent;

        internal GridBandCollection(BandedGridView view, GridBand parent) { this.view = view; this.parent = parent; }

        private BandedGridView View { get { return view ?? (parent == null ? null : parent.View); } }

        public void AddRange(GridBand[] bands) { foreach (var b in bands) Add(b); }

        internal void Move(GridBand band, int index)
        {
            Items.Remove(band);
            Items.Insert(System.Math.Min(index, Count), band);
        }

        protected override void InsertItem(int index, GridBand item)
        {
            base.InsertItem(index, item);
            item.ParentBand = parent;
            BandedGridView.SetView(item, View);
            if (View != null) View.OnBandsChanged();
        }

        protected override void RemoveItem(int index)
        {
            GridBand b = this[index];
            base.RemoveItem(index);
            BandedGridView.SetView(b, null);
            if (View != null) View.OnBandsChanged();
        }

        protected override void ClearItems()
        {
            foreach (GridBand b in this) BandedGridView.SetView(b, null);
            base.ClearItems();
            if (View != null) View.OnBandsChanged();
        }
    }
}
