/*
 * Shows deferred (deposited) cheques in a master grid and the items of the chosen cheque in a
 * detail grid, and passes user actions to a listener through the IDepositChequeList events.
 * Changes to the search text, the period, the filter type, the infinite-reserve checkbox, the
 * refresh button or F5 are each wrapped in a DepositChequeFilterArgs and raised as FilterChanged.
 * The listener sends data back through BindList and BindDetail. ProcessCmdKey handles deletion,
 * printing, merging, issuing and grid navigation. Any other key goes to the callback set by
 * SetHotKeyHandler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCommon;
using ralraRex.ARMUtils;
using ralraRex.CommonEx;
using ralraRex.MetaData;
using ralraRex.MetaData.Controls;
using ralraRex.MetaData.Core;

namespace ralraRex.ARMCasherNew
{
    public partial class FrmDepositChequeList : BaseFocusedForm, IDepositChequeList
    {
        /// <summary>
        /// Set to true only after a search-text change has raised a filter event, and cleared by
        /// every OnFilterChanged call. So Enter re-raises the filter only once after typing.
        /// </summary>
        private bool applyFilter = false;

        public event EventHandler<DepositChequeFilterArgs> FilterChanged;

        public event EventHandler<ChequeArgs> DeleteCheque;

        public event EventHandler<EventArgs> IssueCheque;

        public event EventHandler<ChequeArgs> PrintCashMemoReport;

        /// <summary>
        /// Set through SetHotKeyHandler and called from CustomFormKeyBinding for keys that nothing
        /// else handled.
        /// </summary>
        private Action<KeyEventArgs> HotKeyPressed { get; set; }

        public FrmDepositChequeList()
        {
            this.InitializeComponent();

            // In the designer the runtime setup below is skipped, so no events are wired and no
            // license check runs.
            if (Utils.IsDesignMode(this))
            {
                return;
            }

            // The default period runs from the start of today to the start of tomorrow, so it
            // covers exactly the current day.
            this.ucSmartPeriod.DateFrom = DateTime.Now.Date;
            this.ucSmartPeriod.DateTo = DateTime.Now.Date.AddDays(1);

            this.txtSearch.Select();
            this.txtSearch.Focus();

            this.Load += FrmDepositChequeList_Load;
            this.btnRefresh.Click += Filter_ValueChanged;
            this.txtSearch.TextChanged += txtSearch_TextChanged;
            this.ucSmartPeriod.ValueChanged += Filter_ValueChanged;

            // The F8 deletion and the F4 merge act on all selected rows, so multi-row selection is
            // needed.
            grdMaster.DataGridView.MultiSelect = true;

            // The order of these items must match the index cases in GetFilterType. The empty
            // first entry maps to the default filter type.
            FilterTypeBox.Items.Add("");
            FilterTypeBox.Items.Add("Заказчик");
            FilterTypeBox.Items.Add("№ документа");
            FilterTypeBox.Items.Add("Наименование товара");

            // When the module is unlicensed the box is hidden and SelectedIndex stays at -1, so
            // GetFilterType always returns the default type.
            FilterTypeBox.Visible = LicenseChecker.TryModuleLicensed(LicensedModules.ARM3SkladPlaningDeferredCheques);
        }

        private void Filter_ValueChanged(object sender, EventArgs e)
        {
            OnFilterChanged(new DepositChequeFilterArgs(this.txtSearch.Text, ucSmartPeriod.DateFrom, ucSmartPeriod.DateTo, GetFilterType(), checkBoxInfiniteReserve.Checked));
        }

        private void FrmDepositChequeList_Load(object sender, EventArgs e)
        {
            if (Utils.IsDesignMode(this))
            {
                return;
            }

            // The master grid is focused and moved to its last row before the first filter event,
            // which asks the listener to fill the grids.
            this.SetFocusedControl(grdMaster);
            this.grdMaster.GoToLastRow();

            OnFilterChanged(new DepositChequeFilterArgs(this.txtSearch.Text, ucSmartPeriod.DateFrom, ucSmartPeriod.DateTo, GetFilterType(), checkBoxInfiniteReserve.Checked));
        }

        private void OnDeleteCheque(ChequeArgs e)
        {
            EventHandler<ChequeArgs> handler = DeleteCheque;
            if (handler != null) handler(this, e);
        }

        private void OnPrintCashMemoReport()
        {
            // Only the first selected row is printed. Nothing is raised when no row is selected.
            var cheque = SelectedCheque;
            if (cheque == null) return;
            EventHandler<ChequeArgs> handler = PrintCashMemoReport;
            if (handler != null) handler(this, new ChequeArgs(cheque));

        }
        private void OnIssueCheque(EventArgs e)
        {
            EventHandler<EventArgs> handler = IssueCheque;
            if (handler != null) handler(this, e);
        }

        private void OnFilterChanged(DepositChequeFilterArgs e)
        {
            // The flag is cleared before the listeners run, so a filter raised by any source makes
            // a later Enter ignored until the text changes again.
            applyFilter = false;
            EventHandler<DepositChequeFilterArgs> handler = FilterChanged;
            if (handler != null) handler(this, e);
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            OnFilterChanged(new DepositChequeFilterArgs(this.txtSearch.Text, ucSmartPeriod.DateFrom, ucSmartPeriod.DateTo, GetFilterType(), checkBoxInfiniteReserve.Checked));
            // This is set after OnFilterChanged because that call clears the flag.
            applyFilter = true;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F8)
            {
                // When no row is selected or deletion is not permitted, F8 falls through to the
                // switch below, which only focuses the master grid.
                if (grdMaster.DataGridView.SelectedRows.Count > 0 && ralraRex.ARMCasher.ArmSecurityManager.AllowDeleteDeferredCheque)
                {
                    // Any answer other than Yes consumes the key without deleting anything.
                    if (UtilsArm.ShowMessageQuestionYesNoCancel(
                            $"Вы уверены в удалении {grdMaster.DataGridView.SelectedRows.Count} отложенных чеков?") != DialogResult.Yes)
                        return true;

                    // One DeleteCheque event is raised per selected row, and rows whose item is
                    // not a CHEQUE are skipped. A single filter event after the loop then asks for
                    // a reload.
                    foreach (DataGridViewRow row in grdMaster.DataGridView.SelectedRows)
                    {
                        var cheque = row.DataBoundItem as CHEQUE;
                        if (cheque != null)
                            OnDeleteCheque(new ChequeArgs(cheque));
                    }
                    OnFilterChanged(new DepositChequeFilterArgs(this.txtSearch.Text, ucSmartPeriod.DateFrom, ucSmartPeriod.DateTo, GetFilterType(), checkBoxInfiniteReserve.Checked));

                    return true;
                };
            }else if (keyData == Keys.Enter && !(this.ActiveControl is UCSmartPeriod))
            {
            // Enter issues a cheque unless the period control is active. Processing then
            // continues, so CustomFormKeyBinding may also re-raise the filter for the same
            // keypress.
            OnIssueCheque(EventArgs.Empty);
    }

            switch (keyData)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Next:
                case Keys.Prior:
                    // Arrow and paging keys go straight to the focused grid. Returning here skips
                    // the base handling and the hot-key callback.
                    return this.PostMessageToFocusedControl(msg);
                case Keys.Escape:
                    this.DialogResult = DialogResult.Cancel;
                    break;
                case Keys.Tab:
                    // Tab toggles focus between the two grids.
                    if (this._focusedControl == this.grdMaster)
                    {
                        this.SetFocusedControl(this.grdDetail);
                    }
                    else
                    {
                        this.SetFocusedControl(this.grdMaster);
                    }
                    break;
                case Keys.F3:
                    OnPrintCashMemoReport();
                    break;
                case Keys.F4:
                    this.CombineCheques();
                    break;
                case Keys.F7:
                    this.SetFocusedControl(this.grdDetail);
                    break;
                case Keys.F8:
                    this.SetFocusedControl(this.grdMaster);
                    break;
            }

            // Every key not returned above still reaches the base handling and then the custom
            // bindings.
            bool result = base.ProcessCmdKey(ref msg, keyData);

            CustomFormKeyBinding(ref msg, keyData, ref result);

            return result;
        }

        private CHEQUE SelectedCheque
        {
            get
            {
                // Returns the item of the first selected row, or null when nothing is selected or
                // that item is not a CHEQUE.
                DataGridViewSelectedRowCollection rows = grdMaster.DataGridView.SelectedRows;
                if (rows != null && rows.Count > 0)
                    return rows[0].DataBoundItem as CHEQUE;
                else
                    return null;
            }
        }

        private void CombineCheques()
        {
            if (grdMaster.DataGridView.SelectedRows.Count < 2)
            {
                UtilsArm.ShowMessageInformationOK("Для объединения отложенных чеков нужно выбрать более одного чека.");
                return;
            }

            List<CHEQUE> cheques = new List<CHEQUE>();

            foreach (DataGridViewRow row in grdMaster.DataGridView.SelectedRows)
            {
                cheques.Add((row.DataBoundItem as CHEQUE));
            }

            // The last entry of SelectedRows becomes the main cheque that the others are merged
            // into.
            CHEQUE chequeSelectedFirst = cheques.Last();
            // Null and blank names count as the same customer. For example, null with "  " passes,
            // but null with "A", or "A" with "B", blocks the merge.
            if (cheques.Exists(x => x.CUSTOMER_NAME != chequeSelectedFirst.CUSTOMER_NAME
                && ((x.CUSTOMER_NAME != null && chequeSelectedFirst.CUSTOMER_NAME != null)
                || (x.CUSTOMER_NAME != null && x.CUSTOMER_NAME.Trim() != String.Empty && chequeSelectedFirst.CUSTOMER_NAME == null)
                || (x.CUSTOMER_NAME == null && chequeSelectedFirst.CUSTOMER_NAME != null && chequeSelectedFirst.CUSTOMER_NAME.Trim() != String.Empty))))
            {
                UtilsArm.ShowMessageInformationOK("Объединение отложенных чеков должно выполняться для одного заказчика.");
                return;
            }

            // Every selected cheque must still be in the DEPOSITED state.
            if (cheques.Exists(x => x.DOCUMENT_STATE != "DEPOSITED"))
            {
                UtilsArm.ShowMessageInformationOK("Допустимо объединение только отложенных чеков.");
                return;
            }

            DialogResult result = UtilsArm.ShowMessageQuestionYesNoCancel(String.Format(@"Заказчик: {1}.{0}Количество выбранных чеков: {2}.{0}Объединить чеки?", Environment.NewLine, chequeSelectedFirst.CUSTOMER_NAME, cheques.Count));
            if (result == DialogResult.Yes)
            {
                // Builds XML with an ITEM for every selected id, the main cheque's id included,
                // followed by CHEQUE_MAIN holding the main id.
                System.Xml.Linq.XDocument xDoc = new System.Xml.Linq.XDocument(new System.Xml.Linq.XElement("XML",
                    new System.Xml.Linq.XElement("CHEQUE_LIST", from v in cheques
                                                                select new System.Xml.Linq.XElement("ITEM", v.ID_CHEQUE_GLOBAL)),
                    new System.Xml.Linq.XElement("CHEQUE_MAIN", chequeSelectedFirst.ID_CHEQUE_GLOBAL)));

                CHEQUE_BL cheque_BL = new CHEQUE_BL();
                cheque_BL.Merge(xDoc);

                // The main cheque is reloaded after the merge and the list is refreshed. Then its
                // row is found and made current on the first visible column so that it stays
                // selected.
                chequeSelectedFirst = cheque_BL.LoadDepositCheque(chequeSelectedFirst.ID_CHEQUE_GLOBAL, ServerType.InputDb, checkBoxInfiniteReserve.Checked);
                Filter_ValueChanged(null, null);
                foreach (DataGridViewRow row in this.grdMaster.DataGridView.Rows)
                {
                    var cheque = row.DataBoundItem as CHEQUE;
                    if (cheque.ID_CHEQUE_GLOBAL == chequeSelectedFirst.ID_CHEQUE_GLOBAL)
                    {
                        grdMaster.DataGridView.CurrentCell = row.Cells[this.grdMaster.DataGridView.Columns.GetFirstColumn(DataGridViewElementStates.Visible).Index];
                        break;
                    }
                }
            }
        }

        private void CustomFormKeyBinding(ref Message msg, Keys keyData, ref bool result)
        {
            switch (keyData)
            {
                case Keys.Enter:
                    // Enter refreshes only when the search text changed since the last filter
                    // event. Otherwise it falls through to the hot-key callback.
                    if (applyFilter)
                    {
                        OnFilterChanged(new DepositChequeFilterArgs(this.txtSearch.Text, ucSmartPeriod.DateFrom, ucSmartPeriod.DateTo, GetFilterType(), checkBoxInfiniteReserve.Checked));
                        return;
                    } else
                    {
                        break;
                    }
                // F5 always refreshes, and neither F5 nor a refreshing Enter reaches the hot-key
                // callback.
                case Keys.F5:
                    OnFilterChanged(new DepositChequeFilterArgs(this.txtSearch.Text, ucSmartPeriod.DateFrom, ucSmartPeriod.DateTo, GetFilterType(), checkBoxInfiniteReserve.Checked));
                    return;
            }

            OnHotKeyPressed(keyData);
        }

        private DepositChequeFilterType GetFilterType()
        {
            // Index 1, 2 and 3 select the named filter types. Index 0 (empty entry) and -1
            // (nothing selected) both fall to the default.
            switch (FilterTypeBox.SelectedIndex)
            {
                case 1:
                    return DepositChequeFilterType.CustomerFilter;
                case 2:
                    return DepositChequeFilterType.ChequeNumberFilter;
                case 3:
                    return DepositChequeFilterType.ArticleFilter;
                default:
                    return DepositChequeFilterType.CtmpBarcodeFilter;
            }
        }

        #region IDepositChequeList

        public void BindList(BindingSource bs)
        {
            this.grdMaster.DataGridView.DataSource = bs;
        }

        public void BindDetail(BindingSource bs)
        {
            this.grdDetail.DataGridView.DataSource = bs;
        }

        public void FillTotalInfo(int qty, decimal totalSum, decimal avgSum)
        {
        }

        #endregion

        #region HotKeys

        /// <summary>
        /// Each key is registered with its text through AddKeyInfo.
        /// </summary>
        public void RegHotKeys(IDictionary<Keys, string> keys)
        {
            foreach (KeyValuePair<Keys, string> key in keys)
                this.AddKeyInfo(key.Key, key.Value);
        }

        public void SetHotKeyHandler(Action<KeyEventArgs> callback)
        {
            this.HotKeyPressed = callback;
        }

        private void OnHotKeyPressed(Keys keys)
        {
            // Keys are dropped silently when no callback has been set.
            if (this.HotKeyPressed == null)
                return;

            this.HotKeyPressed(new KeyEventArgs(keys));
        }

        #endregion
    }
}
