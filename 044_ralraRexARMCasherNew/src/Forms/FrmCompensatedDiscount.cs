/*
 * Shows compensated discount rows in a maximized grid and, when Enter is pressed on a row, finds
 * the matching stock entry. Init fills the grid through SetGridDataSource, which refills the
 * grid's existing list in place and then restores the previous sort and selected row.
 * ProcessCmdKey handles the keys: Escape sets DialogResult to Cancel. Enter, while the grid has
 * focus, searches the stock cache for an entry with the selected row's ID_LOT_GLOBAL, stores it in
 * StockDetail with the row's IS_MY_HEALTH_ONLY flag copied onto it, and sets DialogResult to OK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.ARMCacheManager;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMBusinessLogic.Caches.StocksCaches;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Helpers;


namespace ralraRex.ARMCasherNew.Forms
{
    public partial class FrmCompensatedDiscount : BaseFocusedForm
    {
        /// <summary>
        /// Assigned only when Enter finds a matching stock entry; otherwise it keeps whatever value
        /// it already had.
        /// </summary>
        public STOCK_DETAIL StockDetail;
        private readonly FrmSaleCheque View;

        public FrmCompensatedDiscount(FrmSaleCheque view)
        {
            InitializeComponent();
            View = view;
            SetFocusedControl(grdCompensatedDiscount);
            WindowState = FormWindowState.Maximized;
        }

        public void Init(IEnumerable<COMPENSATED_DISCOUNT_DETAIL> compensatedDiscountDetail)
        {
            SetGridDataSource(compensatedDiscountDetail); 
        }




        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Masking off the modifier flags lets Shift+Enter or Ctrl+Escape match the same cases
            // as the plain keys.
            var key = keyData & Keys.KeyCode;
            Dictionary<Guid, STOCK_DETAIL> stockDetailCashe;
            IEnumerable<KeyValuePair<Guid, STOCK_DETAIL>> stockDetailEnumerator;
            switch (key)
            {
                case Keys.Escape:
                    DialogResult = DialogResult.Cancel;
                    break;
                case Keys.Return:
                    // Enter is always consumed by the return below, even when nothing matches, so
                    // the base never receives it and the dialog stays open.
                    if (_focusedControl == grdCompensatedDiscount)
                    {

                        if (grdCompensatedDiscount.BindingSource.Current is COMPENSATED_DISCOUNT_DETAIL compensatedDiscountDetail)
                        {
                            stockDetailCashe =
                                new StocksCache(
                                    new MemoryCacheManager(System.Runtime.Caching.MemoryCache.Default)).GetCache();
                            // Several entries can share the lot id; only the first one in
                            // dictionary order is used.
                            stockDetailEnumerator = stockDetailCashe.Where(x => x.Value.ID_LOT_GLOBAL == compensatedDiscountDetail.ID_LOT_GLOBAL);
                            if (stockDetailEnumerator.Any())
                            {
                                StockDetail = stockDetailEnumerator.First().Value;

                                if (compensatedDiscountDetail != null)
                                {
                                    // The flag is written onto the STOCK_DETAIL object that came
                                    // from the cache dictionary.
                                    StockDetail.IS_MY_HEALTH_ONLY = compensatedDiscountDetail.IS_MY_HEALTH_ONLY;
                                }

                                DialogResult = DialogResult.OK;
                            }
                        }
                    }

                    return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void grdCompensatedDiscount_Click(object sender, EventArgs e)
        {
            SetFocusedControl((Control)sender);
        }

        private void SetGridDataSource(object dataSource)
        {
            // The current row's lot id is saved so the same row can be selected again after the
            // refill; Guid.Empty means there was no row to reselect.
            Guid prevStockDetail = grdCompensatedDiscount.BindingSource.Current == null ? Guid.Empty :
                ((COMPENSATED_DISCOUNT_DETAIL)grdCompensatedDiscount.BindingSource.Current).ID_LOT_GLOBAL;

            var prevSort = grdCompensatedDiscount.BindingSource.Sort;
            // Sorting is turned off while the list is refilled and is applied again in the finally
            // block.
            grdCompensatedDiscount.BindingSource.Sort = "";

            grdCompensatedDiscount.BindingSource.SuspendBinding();
            try
            {
                List<COMPENSATED_DISCOUNT_DETAIL> dataSourceList;
                // The first call creates the list. Later calls clear and reuse it, so the grid
                // keeps the same source object.
                if (grdCompensatedDiscount.DataSource == null)
                {
                    dataSourceList = new List<COMPENSATED_DISCOUNT_DETAIL>();
                    grdCompensatedDiscount.DataSource = dataSourceList;
                }
                else
                {
                    dataSourceList = (List<COMPENSATED_DISCOUNT_DETAIL>)grdCompensatedDiscount.DataSource;
                    dataSourceList.Clear();
                }

                // Null or non-enumerable input leaves the grid empty.
                if (dataSource is IEnumerable)
                    dataSourceList.AddRange((IEnumerable<COMPENSATED_DISCOUNT_DETAIL>)dataSource);
            }
            finally
            {
                grdCompensatedDiscount.BindingSource.ResumeBinding();
                grdCompensatedDiscount.BindingSource.ResetBindings(false);
                grdCompensatedDiscount.BindingSource.Sort = prevSort;
                // Example: if the old lot sits at list index 3, the position becomes 3. If there
                // was no previous row, or the lot is gone, the index is -1 and becomes 0, the
                // first row.
                var index = prevStockDetail == Guid.Empty || !(grdCompensatedDiscount.DataSource is List<COMPENSATED_DISCOUNT_DETAIL> coll) ? -1 :
                    coll.FindIndex(x => x.ID_LOT_GLOBAL == prevStockDetail);
                index = (index < 0 ? 0 : index);
                // The check matters for an empty list, where Count is 0 and no position is set.
                if (index < grdCompensatedDiscount.BindingSource.Count)
                    grdCompensatedDiscount.BindingSource.Position = index;
            }
        }
    }
}
