/*
 * Shows one auction's specification as a read-only master-detail grid, with specification items in
 * the main view and their auction goods as a detail level joined through a dataset relation.
 * RefreshData stores the auction id, reloads both tables from stored procedures and then runs the
 * goods grid manager. Every menu or toolbar action goes through an ExecuteAction_ method that
 * calls the business layer and then reloads from the stored auction id. The popup handler chooses
 * which shared menu items to show from the view's name and, in the goods view, from whether the
 * clicked column's Tag is a SupplierInfo.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

using ralraRex.MetaData.Core;
using ralraRex.Auction.Client;
using ralraRex.Auction.BusinessObjects;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Interfaces;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils.Menu;

namespace ralraRex.Auction.Controls
{
    public partial class AuctionSpecificationControl : UserControl, IPluginGridPanel
    {
        /// <summary>
        /// Wraps gridViewGoods; Process is run again after each goods reload that changes bids or
        /// winners.
        /// </summary>
        private GoodsGridManager _goodsGridManager;
        /// <summary>
        /// These three arrays are built once, and their items are reused for every popup, so each
        /// popup overwrites an item's Tag and Enabled.
        /// </summary>
        private DXMenuItem[] specificationMenuItems;
        private DXMenuItem[] goodsMenuItems;
        private DXMenuItem[] bidMenuItems;

        /// <summary>
        /// Stays -1 until RefreshData runs, and every later reload after an action passes this id.
        /// </summary>
        private long _auctionId= -1;

        public AuctionSpecificationControl()
        {
            InitializeComponent();
            InitializeMenuItems();
            _goodsGridManager = new GoodsGridManager(gridViewGoods);
        }

        /// <summary>
        /// Clears the whole dataset first, then loads specification items before goods, so the
        /// parent rows for the goods detail level are present when the goods arrive.
        /// </summary>
        public void RefreshData(long auctionId)
        {
            _auctionId = auctionId;
            auctionDataSet.Clear();
            FillSpecificationItem(auctionId);
            FillGoods(auctionId);
            _goodsGridManager.Process();
        }

        /// <summary>
        /// Lets the host place this panel by returning the control itself.
        /// </summary>
        public Control Control 
        {
            get
            { 
                return this;
            } 
        }

        /// <summary>
        /// BeginDataUpdate pauses the view while the table is replaced, and the finally block
        /// always resumes it, even when the stored procedure throws.
        /// </summary>
        private void FillSpecificationItem(long auctionId)
        {
            gridViewSpecificationItem.BeginDataUpdate();
            try
            {
                auctionDataSet.AUCTION_SPECIFICATION_ITEM.Clear();
                auctionDataSet.AUCTION_SPECIFICATION_ITEM.Load(
                    CustomDataService.ExecStoredProc(
                        "PL_AUCTION_SPECIFICATION_ITEM",
                        CustomDataService.CreateSqlParameter("@ID_AUCTION", SqlDbType.BigInt, auctionId)
                        ).AsDataSet().CreateDataReader()
                    );
            }
            finally
            {
                gridViewSpecificationItem.EndDataUpdate();
            }
        }


        /// <summary>
        /// Same pattern as FillSpecificationItem, but for the goods table and its view.
        /// </summary>
        private void FillGoods(long auctionId)
        {
            gridViewGoods.BeginDataUpdate();
            try
            {
                auctionDataSet.AUCTION_GOODS.Clear();
                auctionDataSet.AUCTION_GOODS.Load(
                    CustomDataService.ExecStoredProc(
                        "PL_AUCTION_GOODS",
                        CustomDataService.CreateSqlParameter("@ID_AUCTION", SqlDbType.BigInt, auctionId)
                        ).AsDataSet().CreateDataReader()
                    );
            }
            finally
            {
                gridViewGoods.EndDataUpdate();
            }
        }


        /// <summary>
        /// Stamps the shared items with this popup's click info and turns them back on before
        /// adding them.
        /// </summary>
        private void FillMenu(GridViewMenu menu, DXMenuItem[] items, ClickInfo clickInfo)
        {
            foreach (var item in items)
            {
                item.Tag = clickInfo;
                item.Enabled = true;
                menu.Items.Add(item);
            }
        }

        private void InitializeMenuItems()
        {
            var itemFillGoods = new DXMenuItem("Заполнить ТН", new EventHandler(ItemFillGoods_Click));
            var itemDeleteGoods = new DXMenuItem("Удалить ТН", new EventHandler(ItemDeleteGoods_Click));
            var itemEditBids = new DXMenuItem("Предложения поставщиков", new EventHandler(ItemEditBids_Click));
            var itemSelectWinner = new DXMenuItem("Выбрать поставщика", new EventHandler(ItemSelectWinner_Click));
            var itemDeleteWinner = new DXMenuItem("Отменить выбор поставщика", new EventHandler(ItemDeleteWinner_Click));

            this.specificationMenuItems = new DXMenuItem[] 
            {
                itemFillGoods,
            };

            this.goodsMenuItems = new DXMenuItem[] 
            {
                itemDeleteGoods,
                itemEditBids
            };

            this.bidMenuItems = new DXMenuItem[] 
            { 
                itemSelectWinner,
                itemDeleteWinner
            };
        }


        /// <summary>
        /// Reloads only the goods table, because the action adds goods under the given
        /// specification item.
        /// </summary>
        private void ExecuteAction_FillGoods(Guid specificationItemGuid)
        {
            AuctionSpecificationItemAction.AddAuctionSpecificationItemFromGoodsAction.Execute(specificationItemGuid);
            FillGoods(_auctionId);
        }

        private void ExecuteAction_DeleteGoods(Guid goodsGuid)
        {
            AuctionBl.Instance.DeleteAuctionGoods(goodsGuid);
            FillGoods(_auctionId);
            _goodsGridManager.Process();
        }

        /// <summary>
        /// Reloads and reprocesses only when the bid editor returns true, so a cancelled edit
        /// leaves the grid as it was.
        /// </summary>
        private void ExecuteAction_EditBids(long goodsId)
        {
            if (AuctionGoodsActions.EditAuctionBidAction.Execute(goodsId))
            {
                FillGoods(_auctionId);
                FillSpecificationItem(_auctionId);
                _goodsGridManager.Process();
            }
        }


        /// <summary>
        /// Sets the winner flag when value is true and clears it when false, then reloads both
        /// tables, because winner changes can alter the supplier sums shown at both levels.
        /// </summary>
        private void ExecuteAction_SelectWinner(long bidId, bool value)
        {
            AuctionBl.Instance.SetWinner(bidId, value);
            FillGoods(_auctionId);
            FillSpecificationItem(_auctionId);
            _goodsGridManager.Process();
        }

        #region MenuActions

        /// <summary>
        /// Acts only when exactly one row is selected and that row has the specification item's
        /// global id, so a selected goods row does nothing here. The toolbar also calls this with a
        /// null sender, which is fine because the sender is never read.
        /// </summary>
        private void ItemFillGoods_Click(object sender, EventArgs e)
        {
            DataRow[] rows = gridBids.GetSelectedDataRows();
            if (rows.Length == 1 && rows[0].HasField("ID_AUCTION_SPECIFICATION_ITEM_GLOBAL"))
            {
                this.ExecuteAction_FillGoods(rows[0].Field<Guid>("ID_AUCTION_SPECIFICATION_ITEM_GLOBAL"));
            }
        }

        /// <summary>
        /// Needs the goods row's global id, so it works only when one goods row is selected.
        /// </summary>
        private void ItemDeleteGoods_Click(object sender, EventArgs e)
        {
            DataRow[] rows = gridBids.GetSelectedDataRows();
            if (rows.Length == 1 && rows[0].HasField("ID_AUCTION_GOODS_GLOBAL"))
            {
                this.ExecuteAction_DeleteGoods(rows[0].Field<Guid>("ID_AUCTION_GOODS_GLOBAL"));
            }
        }

        private void ItemEditBids_Click(object sender, EventArgs e)
        {
            DataRow[] rows = gridBids.GetSelectedDataRows();
            if (rows.Length == 1 && rows[0].HasField("ID_AUCTION_GOODS"))
            {
                this.ExecuteAction_EditBids(rows[0].Field<long>("ID_AUCTION_GOODS"));
            }
        }

        /// <summary>
        /// Uses the menu item's column, whose Tag must be a SupplierInfo, together with the
        /// selected goods row. Example: for goods id 42, the handler looks in that supplier's Bids
        /// for the bid with ID_AUCTION_GOODS 42. If there is none, nothing happens.
        /// </summary>
        private void ItemSelectWinner_Click(object sender, EventArgs e)
        {
            DXMenuItem item = (DXMenuItem)sender;

            DataRow[] rows = gridBids.GetSelectedDataRows();
            if (rows.Length == 1 && rows[0].HasField("ID_AUCTION_GOODS"))
            {

                var column = item.GetColumn();
                if (!(column.Tag is SupplierInfo))
                    return;

                SupplierInfo supplier = (SupplierInfo)column.Tag;
                long goodsId = rows[0].Field<long>("ID_AUCTION_GOODS");

                BidInfo bid = supplier.Bids.Find(x => x.ID_AUCTION_GOODS == goodsId);
                if (bid == null)
                    return;

                long bidId = bid.ID_AUCTION_BID;
                this.ExecuteAction_SelectWinner(bidId, true);
            }
        }

        /// <summary>
        /// Follows the same lookup as ItemSelectWinner_Click but passes false, which clears the
        /// winner flag for that bid.
        /// </summary>
        private void ItemDeleteWinner_Click(object sender, EventArgs e)
        {
            DXMenuItem item = (DXMenuItem)sender;

            DataRow[] rows = gridBids.GetSelectedDataRows();
            if (rows.Length == 1 && rows[0].HasField("ID_AUCTION_GOODS"))
            {

                var column = item.GetColumn();
                if (!(column.Tag is SupplierInfo))
                    return;

                SupplierInfo supplier = (SupplierInfo)column.Tag;
                long goodsId = rows[0].Field<long>("ID_AUCTION_GOODS");

                BidInfo bid = supplier.Bids.Find(x => x.ID_AUCTION_GOODS == goodsId);
                if (bid == null)
                    return;

                long bidId = bid.ID_AUCTION_BID;
                this.ExecuteAction_SelectWinner(bidId, false);
            }
        }

        #endregion MenuActions

        #region GridEvents

        /// <summary>
        /// Runs only for clicks on a data row. It throws away the default menu and puts in this
        /// control's items, so right-clicks in headers, footers or empty space keep their normal
        /// behaviour.
        /// </summary>
        private void GridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.HitInfo.InRow)
            {
                GridView view = sender as GridView;
                int rowHandle = e.HitInfo.RowHandle;
                if (!view.IsValidRowHandle(rowHandle))
                    return;

                // Saves the data-source index next to the view's row handle in the click info,
                // because the two can differ once the rows are sorted or filtered.
                int rowIndex = view.GetDataSourceRowIndex(rowHandle);

                e.Menu.Items.Clear();

                ClickInfo clickInfo = new ClickInfo() { Column = e.HitInfo.Column, DataRowIndex = rowIndex, gridView = view, RowHandle = rowHandle };

                if (view.Name == "gridViewSpecificationItem")
                    FillMenu(e.Menu, specificationMenuItems, clickInfo);

                if (view.Name == "gridViewGoods")
                {
                    // Columns tagged with a SupplierInfo give the winner items, and every other
                    // goods column gives the delete and edit-bids items.
                    if (e.HitInfo.Column != null && e.HitInfo.Column.Tag is SupplierInfo)
                        FillMenu(e.Menu, bidMenuItems, clickInfo);
                    else
                        FillMenu(e.Menu, goodsMenuItems, clickInfo);
                }

                e.Allow = true;
            }
        }

        #endregion GridEvents


        #region GridViewGoodsEvents

        /// <summary>
        /// Double-clicking a goods row opens the same bid editor as the context-menu item.
        /// </summary>
        private void gridViewGoods_DoubleClick(object sender, EventArgs e)
        {
            DataRow[] rows = gridBids.GetSelectedDataRows();
            if (rows.Length == 1 && rows[0].HasField("ID_AUCTION_GOODS"))
            {
                this.ExecuteAction_EditBids(rows[0].Field<long>("ID_AUCTION_GOODS"));
            }
        }

        #endregion GridViewGoodsEvents

        #region IPluginGridPanel Members

        /// <summary>
        /// Does nothing; the control is loaded only through the RefreshData overload that takes an
        /// auction id.
        /// </summary>
        public void RefreshData(IGridController grid, DataRow row)
        {
        }

        #endregion

        #region Toolbar

        /// <summary>
        /// The toolbar buttons share the menu handlers, so they need the same single-row selection.
        /// </summary>
        private void toolStripButtonFillGoods_Click(object sender, EventArgs e)
        {
            ItemFillGoods_Click(null, null);
        }

        private void toolStripButtonDeleteGoods_Click(object sender, EventArgs e)
        {
            ItemDeleteGoods_Click(null, null);
        }

        #endregion Toolbar
    }
}
