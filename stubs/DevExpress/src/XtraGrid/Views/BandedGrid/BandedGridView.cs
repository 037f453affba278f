// Stand-in for DevExpress.XtraGrid.Views.BandedGrid.BandedGridView: a grid view whose columns are
// grouped under bands; the stand-in grid shows the visible bands' visible columns, band by band.
using System.Collections.Generic;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridView : DevExpress.XtraGrid.Views.Grid.GridView
    {
        public BandedGridView() { Bands = new GridBandCollection(this, null); }

        public BandedGridView(GridControl grid) : this() { GridControl = grid; }

        public GridBandCollection Bands { get; private set; }

        public new BandedGridOptionsView OptionsView { get { return (BandedGridOptionsView)base.OptionsView; } }

        protected override DevExpress.XtraGrid.Views.Grid.GridOptionsView CreateOptionsView() { return new BandedGridOptionsView(); }

        internal static void SetView(GridBand band, BandedGridView view)
        {
            band.View = view;
            foreach (GridBand child in band.Children) SetView(child, view);
        }

        internal void OnBandsChanged() { OnColumnChanged(null); }

        /// <summary>
        /// Bands are listed in collection order whatever their Fixed value, whereas DevExpress pins
        /// left- and right-fixed bands to the grid's edges, so here a band fixed right still shows
        /// its columns ahead of a later unfixed band.
        /// </summary>
        internal override List<GridColumn> GetDisplayColumns()
        {
            var result = new List<GridColumn>();
            foreach (GridBand b in Bands) AddBandColumns(b, result);
            return result;
        }

        private void AddBandColumns(GridBand band, List<GridColumn> result)
        {
            if (!band.Visible) return;
            foreach (GridBand child in band.Children) AddBandColumns(child, result);
            var columns = new List<BandedGridColumn>();
            foreach (BandedGridColumn c in band.Columns) if (c.Visible && Columns.Contains(c)) columns.Add(c);
            columns.Sort((a, b) => a.RowIndex != b.RowIndex ? a.RowIndex.CompareTo(b.RowIndex) : a.ColVIndex.CompareTo(b.ColVIndex));
            result.AddRange(columns);
        }
    }
}
