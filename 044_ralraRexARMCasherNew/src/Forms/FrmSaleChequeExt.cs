/*
 * Extends the sale cheque form with replacement of goods that carry the BadItem replacement flag.
 * The form does no replacing itself: Ctrl+F2 or a double-click on the goods name raises
 * ReplaceGoodsRequest, Ctrl+Z raises UndoRequest, and outside handlers act on the current cheque
 * item. While the grid paints, items that a GetReplacedChequeItems handler reports as replaced
 * have their Analog flag turned into ReplacementAnalog. After each goods-name cell paint and each
 * key passed to the base form, the rows are rescanned for BadItem items to show or hide a red
 * banner, and the banner's visibility sets the height of panel1.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew;
using ralraRex.ARMCasherNew.Controls;
using ralraRex.ARMCasherNew.Properties;
using ralraRex.ARMCasherNew.View;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.ARMCasherNew.Forms
{
    public partial class FrmSaleChequeExt : FrmSaleCheque
    {
        #region Events

        /// <summary>
        /// The new modifier hides the inherited event of the same name, so a handler attached
        /// through a FrmSaleCheque reference lands on the base event, while this class raises only
        /// this one.
        /// </summary>
        public new event LotSearchingEventHandler ReplaceGoodsRequest;

        public event ChequeItemEventHandler UndoRequest;

        /// <summary>
        /// Asked during cell painting for the items already replaced; with no subscriber an empty
        /// list is used and no item is reclassified.
        /// </summary>
        public event GetChequeItemListEventHandler GetReplacedChequeItems;

        #endregion

        public FrmSaleChequeExt()
        {
            InitializeComponent();

            // The marketing panel is hidden only at run time, so the designer still shows it.
            if (!Utils.IsDesignMode(this))
            {
                HideMarketingPanel();
            }

            grdChequeItems.DataGridView.CellPainting += DataGridViewOnCellPainting;
            grdChequeItems.DataGridView.CellDoubleClick += DataGridViewOnCellDoubleClick;
            grdChequeItems.DataGridView.SelectionChanged += DataGridViewOnSelectionChanged;
            grdChequeItems.DataGridView.CellMouseDown += DataGridView_CellMouseDown;
            grdChequeItems.DataGridView.KeyDown += DataGridView_KeyDown;

            ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem replaceAccountChanges =
                new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.None, Keys.None, new Tuple<string, string>("Замена товара", "Зам.тов."), "Ctrl+F2", Style);

            // Index 1 puts the hint after the first existing entry; an empty list falls back to
            // index 0, where index 1 would be past the end.
            if (stpMain.Items.Count > 0)
            {
                stpMain.Items.Insert(1, replaceAccountChanges);
            }
            else
            {
                stpMain.Items.Insert(0, replaceAccountChanges);
            }

            ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem undoReplace =
                new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.None, Keys.None, new Tuple<string, string>("Отмена замены", "Отм.зам."), "Ctrl+Z", Style);
            stpMain.Items.Add(undoReplace);

            // Add our shortcuts
            stpMain.Items.Insert(0, new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Control, Keys.F2, new Tuple<string, string>("Замена товара", "Зам.тов."), Style));
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Control, Keys.Z, new Tuple<string, string>("Отмена замены", "Отм.зам."), Style));

            // The handler is attached before Hide, and is also called directly below, because Hide
            // does not raise VisibleChanged when visibility does not change, and panel1 would keep
            // its designer height.
            ChequeReplacementIcon.VisibleChanged += ChequeReplacementIconOnVisibleChanged;
            ChequeReplacementIcon.Hide();
            SetReplacementHintLabel();
            ChequeReplacementIconOnVisibleChanged(this, new EventArgs());
        }

        /// <summary>
        /// Returns whatever list the handler puts into the event args, or a new empty list when
        /// nobody subscribes.
        /// </summary>
        private List<CHEQUE_ITEM> OnGetReplacedChequeItems()
        {
            if (GetReplacedChequeItems != null)
            {
                var eventArgs = new GetChequeItemListEventArgs();
                GetReplacedChequeItems(this, eventArgs);

                return eventArgs.Items;
            }

            return new List<CHEQUE_ITEM>();
        }

        /// <summary>
        /// 173 leaves room for the banner, whose icon label starts at y 132 and is 24 high; 130
        /// collapses the panel when no bad items remain.
        /// </summary>
        private void ChequeReplacementIconOnVisibleChanged(object sender, EventArgs eventArgs)
        {
            if (ChequeReplacementIcon.Visible)
            {
                panel1.Height = 173;
                return;
            }

            panel1.Height = 130;
        }

        /// <summary>
        /// Only goods-name body cells are handled; header cells have a row or column index of -1
        /// and return early.
        /// </summary>
        private void DataGridViewOnCellPainting(object sender, DataGridViewCellPaintingEventArgs dataGridViewCellPaintingEventArgs)
        {
            var dataGrid = (DataGridViewEx)sender;

            int x = dataGridViewCellPaintingEventArgs.ColumnIndex;
            int y = dataGridViewCellPaintingEventArgs.RowIndex;

            if (x < 0 || y < 0)
            {
                return;
            }

            if (dataGrid.Columns[x].Name != "GOODS_NAME")
            {
                return;
            }

            var cell = dataGrid[x, y];
            if (cell == null)
            {
                return;
            }

            var currentChequeItem = (CHEQUE_ITEM)dataGrid.Rows[y].DataBoundItem;
            // An Analog item found in the replaced list loses the Analog bit and gains
            // ReplacementAnalog, which changes the bound CHEQUE_ITEM itself and not just how it is
            // drawn.
            if (((GarroNexBL.ReplacementStatus)currentChequeItem.GARRONEX_STATUS).HasFlag(GarroNexBL.ReplacementStatus.Analog))
            {
                List<CHEQUE_ITEM> replacedChequeItems = OnGetReplacedChequeItems();
                if (replacedChequeItems.Contains(currentChequeItem))
                {
                    currentChequeItem.GARRONEX_STATUS &= ~(int)GarroNexBL.ReplacementStatus.Analog;
                    currentChequeItem.GARRONEX_STATUS |= (int)GarroNexBL.ReplacementStatus.ReplacementAnalog;
                }
            }

            // Hint and banner are refreshed on every goods-name cell paint, and RescanBadItems
            // walks all rows each time.
            SetReplacementHintLabel();
            RescanBadItems();
        }

        private void DataGridViewOnSelectionChanged(object sender, EventArgs eventArgs)
        {
            SetReplacementHintLabel();
        }

        /// <summary>
        /// Looks only at the first selected row; false for no selection, an unbound row, or an item
        /// without the BadItem flag.
        /// </summary>
        public bool IsSelectedItemBad()
        {
            if (grdChequeItems.DataGridView.SelectedRows.Count < 1)
            {
                return false;
            }

            DataGridViewRow selectedChequeItemRow = grdChequeItems.DataGridView.SelectedRows[0];
            if (selectedChequeItemRow == null)
            {
                return false;
            }

            var chequeItem = (CHEQUE_ITEM)selectedChequeItemRow.DataBoundItem;
            if (chequeItem == null)
            {
                return false;
            }

            if (((GarroNexBL.ReplacementStatus)chequeItem.GARRONEX_STATUS).HasFlag(GarroNexBL.ReplacementStatus.BadItem))
            {
                return true;
            }

            return false;
        }

        public void SetReplacementHintLabel()
        {
            ReplacementHintLabel.Text = IsSelectedItemBad() ? Properties.Resources.ReplaceItemHint : string.Empty;
        }

        /// <summary>
        /// Stops at the first row whose item has BadItem; rows bound to anything other than
        /// CHEQUE_ITEM are skipped.
        /// </summary>
        private void RescanBadItems()
        {
            bool containsBadItems = false;
            foreach (DataGridViewRow row in grdChequeItems.DataGridView.Rows)
            {
                if (!(row.DataBoundItem is CHEQUE_ITEM))
                {
                    continue;
                }

                CHEQUE_ITEM chequeItem = (CHEQUE_ITEM)row.DataBoundItem;
                if (chequeItem != null && ((GarroNexBL.ReplacementStatus)chequeItem.GARRONEX_STATUS).HasFlag(GarroNexBL.ReplacementStatus.BadItem))
                {
                    containsBadItems = true;
                    break;
                }
            }

            if (containsBadItems)
            {
                ChequeReplacementIcon.Show();
            }
            else
            {
                ChequeReplacementIcon.Hide();
            }
        }

        /// <summary>
        /// The banner can reappear at the next goods-name cell paint or key press, because both run
        /// RescanBadItems.
        /// </summary>
        public void HideChequeReplacementIcon()
        {
            ChequeReplacementIcon.Hide();
        }

        private void DataGridViewOnCellDoubleClick(object sender, DataGridViewCellEventArgs dataGridViewCellEventArgs)
        {
            int rowIndex = dataGridViewCellEventArgs.RowIndex;
            int columnIndex = dataGridViewCellEventArgs.ColumnIndex;

            if (rowIndex < 0 || columnIndex < 0)
            {
                return;
            }

            // The column's position is found by its name, so the check holds if columns are
            // reordered or others are added.
            DataGridViewColumn goodsNameColumn = grdChequeItems.DataGridView.Columns["GOODS_NAME"];
            int goodsNameColumnIndex = grdChequeItems.DataGridView.Columns.IndexOf(goodsNameColumn);
            if (columnIndex != goodsNameColumnIndex)
            {
                return;
            }

            OnReplaceGoodsRequest();
        }

        /// <summary>
        /// Shortcuts apply only to Ctrl without Shift or Alt, and only when no flyout panel is
        /// open. For example, Ctrl+F2 raises the replace request and returns true, so the base form
        /// never sees it; Ctrl+Tab and Ctrl+X are swallowed; Ctrl+Y and all other keys go to the
        /// base.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            var key = keyData & Keys.KeyCode;
            bool noFocusedPanels = GetFlyoutPanelOperation() == FlyoutPanelOperation.None;

            if (keyData.HasFlag(Keys.Control) && !keyData.HasFlag(Keys.Shift) && !keyData.HasFlag(Keys.Alt))
            {
                if (noFocusedPanels)
                {
                    switch (key)
                    {
                        case Keys.Y:
                            break;
                        case Keys.Tab:
                        case Keys.X:
                            return true;

                        case Keys.Z:
                            OnUndoRequest();
                            return true;
                        case Keys.F2:
                            OnReplaceGoodsRequest();
                            return true;
                    }
                }
            }

            // The banner is rescanned after the base handles the key, so it reflects any rows the
            // base added or removed.
            bool processCmdKey = base.ProcessCmdKey(ref msg, keyData);
            RescanBadItems();

            return processCmdKey;
        }

        private void OnUndoRequest()
        {
            if (this.UndoRequest != null)
            {
                this.UndoRequest(this, new ChequeItemEventArgs(GetCurrentChequeItem()));
            }
        }

        private void OnReplaceGoodsRequest()
        {
            if (this.ReplaceGoodsRequest != null)
            {
                // The event carries the current cheque item, the search box text and the grid's
                // current row index.
                this.ReplaceGoodsRequest(this, new LotSearchingEventArgs(GetCurrentChequeItem(), txtSearch.Text, false, false, grdChequeItems.CurrentRowIndex, true, KeyboardScannerInput, true));
            }
        }

        /// <summary>
        /// The position argument is not used; the call goes to the base lot search with false as
        /// its first argument and the analog focus flag passed through.
        /// </summary>
        protected virtual void OnEnter(int position, bool setFocusOnAnalog)
        {
            OnLotSearchingRequest(false, setFocusOnAnalog);
        }

    }
}
