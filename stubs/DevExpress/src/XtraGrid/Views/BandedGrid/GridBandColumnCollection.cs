// Stand-in for DevExpress.XtraGrid.Views.BandedGrid.GridBandColumnCollection: the columns of a band.
using System.Collections.ObjectModel;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class GridBandColumnCollection : Collection<BandedGridColumn>
    {
        private readonly GridBand band;

        internal GridBandColumnCollection(GridBand band) { this.band = band; }

        protected override void InsertItem(int index, BandedGridColumn item)
        {
            if (item.OwnerBand != null && item.OwnerBand != band) item.OwnerBand.Columns.Remove(item);
            base.InsertItem(index, item);
            item.SetOwnerBand(band);
            band.OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].SetOwnerBand(null);
            base.RemoveItem(index);
            band.OnChanged();
        }

        protected override void ClearItems()
        {
            foreach (BandedGridColumn c in this) c.SetOwnerBand(null);
            base.ClearItems();
            band.OnChanged();
        }
    }
}
