using System.Collections.Generic;
using System.Data;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using ralraRex.MetaData.Interfaces;

namespace ralraRex.Auction.Controls
{
    /// <summary>
    /// Reads the grid rows and the clicked column the specification panel's menu acts on.
    /// </summary>
    public static class AuctionGridExtensions
    {
        /// <summary>
        /// The data rows selected in the grid's focused view (a specification line or, in its
        /// detail, a goods row); empty when that view holds no data rows.
        /// </summary>
        public static DataRow[] GetSelectedDataRows(this GridControl grid)
        {
            var result = new List<DataRow>();
            var view = grid.FocusedView as ColumnView;
            if (view == null)
                return result.ToArray();
            foreach (int handle in view.GetSelectedRows())
            {
                DataRow row = view.GetDataRow(handle);
                if (row != null)
                    result.Add(row);
            }
            return result.ToArray();
        }

        /// <summary>
        /// The column the menu was opened on: the panel puts a ClickInfo in each item's Tag before
        /// it shows the menu; null without one.
        /// </summary>
        public static GridColumn GetColumn(this DXMenuItem item)
        {
            var clickInfo = item.Tag as ClickInfo;
            return clickInfo == null ? null : clickInfo.Column;
        }
    }
}
