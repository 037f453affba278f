/*
 * Adds one unbound price column per supplier to a goods grid and fills each cell with that
 * supplier's bid for the row's goods item. Process finds the auction IDs in the grid's data
 * source, loads all bids and selected bids for each auction, and then ProcessBidList rebuilds the
 * supplier columns. Each column carries a SupplierInfo in its Tag, holding the bids for that
 * supplier. The grid's unbound-data event reads its cell values from that Tag, and the custom-draw
 * event paints selected bids light green. The custom-draw handler is attached only by the GridView
 * constructor, and the page-load refresh only by the GridController constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.Data;
using System.Collections;
using ralraRex.Auction.BusinessObjects;
using System.Windows.Forms;
using ralraRex.MetaData.Client;

namespace ralraRex.Auction.Client
{
    /// <summary>
    /// Класс, управляющий отображением ставок во втором гриде тендерных предложений
    /// </summary>
    public class GoodsGridManager : IDisposable
    {
        /// <summary>
        /// Контроллер грида
        /// </summary>
        private readonly GridController _grid;
        /// <summary>
        /// Грид
        /// </summary>
        private readonly GridView _gridView;

        /// <summary>
        /// Полный список ставок
        /// </summary>
        private List<AUCTION_BID> _bidList = new List<AUCTION_BID>();
        /// <summary>
        /// Выбранные ставки
        /// </summary>
        private List<AUCTION_SELECTED_BID> _selectedBidList = new List<AUCTION_SELECTED_BID>();

        /// <summary>
        /// Сгенерированные столбцы с ставками
        /// </summary>
        private readonly List<GridColumn> _generatedColumns = new List<GridColumn>();

        public GoodsGridManager(GridController grid)
        {
            _grid = grid;
            _gridView = grid.GridView;
            _gridView.CustomUnboundColumnData += GridView_CustomUnboundColumnData;

            // Each page load rebuilds the bid columns from the newly loaded auctions.
            grid.PageLoaded += OnPageLoaded;
        }

        public GoodsGridManager(GridView gridView)
        {
            _grid = null;
            _gridView = gridView;
            _gridView.CustomUnboundColumnData += GridView_CustomUnboundColumnData;
            gridView.CustomDrawCell += GridView_CustomDrawCell;
        }

        /// <summary>
        /// Supplies values for the generated unbound columns. Columns without a SupplierInfo tag,
        /// rows with a null ID_GOODS and goods without a bid from that supplier keep the default
        /// empty value.
        /// </summary>
        private void GridView_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            var info = e.Column.Tag as SupplierInfo;

            if (info == null)
            {
                return;
            }

            var row = e.Row as DataRowView;
            // Assumes the grid rows are DataRowView items over a DataTable.
            var dr = row.Row;

            if (dr.IsNull("ID_GOODS"))
            {
                return;
            }

            // Unboxing requires ID_AUCTION_GOODS to hold a long, and the value must not be DBNull.
            var idGoods = (long)dr["ID_AUCTION_GOODS"];
            var bidInfo = info.Bids.Find(x => x.ID_AUCTION_GOODS == idGoods);

            if (bidInfo == null)
            {
                return;
            }

            e.Value = bidInfo.PRICE;
        }

        private void GridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            var gridView = sender as GridView;

            if (e != null
                && e.Column != null
                && e.Column.Tag is SupplierInfo)
            {
                var dr = gridView.GetDataRow(e.RowHandle);
                var idGoods = (long)dr["ID_AUCTION_GOODS"];

                var si = e.Column.Tag as SupplierInfo;

                var bidInfo = si.Bids.Find(x => x.ID_AUCTION_GOODS == idGoods);

                if (bidInfo != null)
                {
                    // A cell is highlighted when its bid ID is in the selected-bid list loaded by
                    // Process.
                    if (_selectedBidList.Count > 0 && _selectedBidList.Exists(x => x.ID_AUCTION_BID == bidInfo.ID_AUCTION_BID))
                    {
                        var b = new SolidBrush(Color.LightGreen);
                        e.Cache.FillRectangle(b, e.Bounds);
                        // The background is filled first and the text is drawn over it. Handled
                        // then stops the grid from drawing the cell again over this.
                        e.Appearance.DrawString(e.Cache, e.DisplayText, e.Bounds);

                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Перебор таблицы заявок. Возвращает список ID_AUCTION из полученной таблицы
        /// </summary>
        /// <param name="table">Таблица заявок</param>
        /// <returns>Список ID_AUCTION</returns>
        private IEnumerable<long> GetAuctionIdList(DataTable table)
        {
            foreach (DataRow row in table.Rows)
            {
                // The iterator is lazy, so the rows are read only when Process enumerates the
                // result.
                yield return (long)row["ID_AUCTION"];
            }
        }

        private void OnPageLoaded(object sender, PageLoadEventAgrs e)
        {
            Process();
        }

        /// <summary>
        /// Поиск столбца с заданным поставщиком в коллекции столобцов грида
        /// </summary>
        /// <param name="SupplierId">ID_SUPPLIER</param>
        /// <returns>Столбец соответствующий поставщику</returns>
        private GridColumn FindColumn(long SupplierId)
        {
            foreach (GridColumn col in _gridView.Columns)
            {
                // Any column tagged with a SupplierInfo for this supplier matches, including one
                // that was not generated here.
                if (col.Tag is SupplierInfo && ((SupplierInfo)col.Tag).ID_SUPPLIER == SupplierId)
                {
                    return col;
                }
            }

            return null;
        }

        public void Process()
        {
            // The checks below run in order, and each later match overwrites auctionIdList. The
            // last matching source therefore wins: a BindingSource over a DataSet, read from its
            // AUCTION_GOODS table, takes precedence over everything else.
            IEnumerable<long> auctionIdList = null;

            if (_grid != null && _grid.DataSource != null)
            {
                auctionIdList = GetAuctionIdList(_grid.DataSource);
            }

            if (_gridView != null && _gridView.DataSource != null && _gridView.DataSource is DataTable)
            {
                auctionIdList = GetAuctionIdList((DataTable)_gridView.DataSource);
            }

            if (_gridView != null && _gridView.GridControl != null && _gridView.GridControl.DataSource is DataTable)
            {
                auctionIdList = GetAuctionIdList((DataTable)_gridView.GridControl.DataSource);
            }

            if (_gridView != null && _gridView.GridControl != null && _gridView.GridControl.DataSource is BindingSource &&
                ((BindingSource)_gridView.GridControl.DataSource).DataSource is DataTable)
            {
                auctionIdList = GetAuctionIdList((DataTable)((BindingSource)_gridView.GridControl.DataSource).DataSource);
            }

            if (_gridView != null && _gridView.GridControl != null && _gridView.GridControl.DataSource is BindingSource &&
                ((BindingSource)_gridView.GridControl.DataSource).DataSource is DataSet)
            {
                auctionIdList = GetAuctionIdList(((DataSet)((BindingSource)_gridView.GridControl.DataSource).DataSource).Tables["AUCTION_GOODS"]);
            }

            // When no supported data source is found, the existing bids and columns are left
            // unchanged.
            if (auctionIdList == null)
            {
                return;
            }

            _bidList.Clear();
            _selectedBidList.Clear();

            // Distinct makes each auction load only once, even though several goods rows share the
            // same ID_AUCTION.
            foreach (var auctionId in auctionIdList.Distinct())
            {
                _bidList.AddRange(AuctionBl.Instance.ListAuctionBids(auctionId, null));
                _selectedBidList.AddRange(AuctionBl.Instance.ListAuctionSelectedBids(auctionId));
            }

            // The columns are rebuilt only after the bids of every auction have been collected.
            ProcessBidList();
        }

        private void ProcessBidList()
        {
            // BeginUpdate batches the column changes. EndUpdate sits in finally so the grid is
            // unlocked even if a step throws.
            _gridView.BeginUpdate();
            try
            {
                foreach (GridColumn col in _generatedColumns)
                {
                    // The removed columns take their SupplierInfo with them, so recreated columns
                    // start with empty bid lists.
                    _gridView.Columns.Remove(col);
                }
                _generatedColumns.Clear();

                foreach (var bid in _bidList)
                {
                    // Columns are keyed by supplier. For example, bids from suppliers 5, 7 and 5
                    // produce two columns, gcBid5 and gcBid7.
                    var col = FindColumn(bid.ID_SUPPLIER);

                    if (col == null)
                    {
                        col = new GridColumn();
                        var colName = "gcBid" + bid.ID_SUPPLIER;

                        _gridView.Columns.Add(col);
                        _generatedColumns.Add(col);
                        col.Name = colName;
                        col.FieldName = colName;
                        col.Caption = bid.SUPPLIER_NAME;
                        col.Tag = new SupplierInfo { ID_SUPPLIER = bid.ID_SUPPLIER };
                        // With an unbound type, the cell values come from
                        // GridView_CustomUnboundColumnData instead of from a data field.
                        col.UnboundType = DevExpress.Data.UnboundColumnType.Object;
                        // The format groups the integer part by thousands with spaces and always
                        // shows two decimal places.
                        col.DisplayFormat.FormatString = "### ### ##0.00";
                        col.DisplayFormat.FormatType = FormatType.Numeric;
                        col.Visible = true;
                    }

                    var info = col.Tag as SupplierInfo;

                    if (info != null)
                    {
                        // Only the first bid for each supplier and goods pair is kept. For
                        // example, if supplier 5 bids 100 and then 120 on goods 10, the cell shows
                        // 100.
                        if (!info.Bids.Exists(x => x.ID_AUCTION_GOODS == bid.ID_AUCTION_GOODS))
                        {
                            var bi = new BidInfo();
                            bi.ID_AUCTION_GOODS = bid.ID_AUCTION_GOODS;
                            bi.ID_AUCTION_BID = bid.ID_AUCTION_BID;
                            bi.PRICE = bid.SUPPLIER_PRICE;
                            bi.QUANTITY = bid.SUPPLIER_QUANTITY;

                            info.Bids.Add(bi);
                        }
                    }
                }
            }
            finally
            {
                _gridView.EndUpdate();
            }
        }

        public void Dispose()
        {
            // Dispose only detaches the event handlers; the generated columns stay in the grid.
            if (_grid != null)
            {
                _grid.PageLoaded -= OnPageLoaded;
            }

            if (_gridView != null)
            {
                _gridView.CustomUnboundColumnData -= GridView_CustomUnboundColumnData;
                // Removing a handler that was never attached has no effect in C#, so this line is
                // harmless for the GridController constructor.
                _gridView.CustomDrawCell -= GridView_CustomDrawCell;
            }
        }
    }
}
