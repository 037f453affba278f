/*
 * Event handlers and helpers of the cashier's main sale form cover several areas: keyboard and
 * scanner input in the search box, row navigation in the cheque grid tied to the promotion panel,
 * the flyout hint panel, the second-display toggle, the fiscal data operator status label, the
 * internet-order counter and per-user layout settings. Search input is split between scanner and
 * manual typing by a stopwatch that times successive text changes. Scanned codes then go to the
 * lot search. Grid selection changes are forwarded to the promotion selection so the promotion
 * panel follows the focused cheque line. Layout settings are written to a per-user JSON file when
 * the form closes and read back by LoadSettings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Controls;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMCasherNew.Reports;
using ralraRex.ARMCasherNew.Reports.Indicators;
using ralraRex.ARMCasherNew.View;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMUtils;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Controls;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.KKMWrapper;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Enums;
using ralraRex.NortaVel;
using ralraRex.NortaVel.UI;
using Newtonsoft.Json;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Форма основного окна приложения АРМ кассира
    /// </summary>
    public partial class FrmSaleCheque : BaseFocusedForm, IKeysInterceptorForm
    {
        /// <summary>
        /// Checks typed characters one by one against the hidden password while _passEnter is set;
        /// if every character matches in sequence, it opens the cash session list and switches the
        /// current session to the one chosen. A wrong character clears the progress and turns the
        /// mode off, so the whole sequence must be typed again after re-arming.
        /// </summary>
        protected void FrmSaleCheque_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Outside password mode the key is passed through untouched; only in password mode is
            // it consumed at the end.
            if (!_passEnter)
                return;

            // The next expected character sits at the index equal to the count already matched,
            // e.g. after two correct characters the third one is compared.
            if (_hiddenPassword[_enteredValue.Length] == e.KeyChar)
                _enteredValue += e.KeyChar;
            else
            {
                _enteredValue = string.Empty;
                _passEnter = false;
            }

            // After a mismatch _enteredValue is empty, so this comparison fails and the method
            // goes straight to marking the key handled.
            if (_enteredValue == _hiddenPassword)
            {
                // State is reset before the dialog opens, so further key presses while it is shown
                // do not continue the sequence.
                _enteredValue = string.Empty;
                _passEnter = false;
                using (FrmCashSessionList frm = new FrmCashSessionList())
                {
                    // Both dates are passed as DateTime.MinValue.
                    frm.InitForm(DateTime.MinValue, DateTime.MinValue);
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        BusinessEventsLogger.Instance.SaveMessage(string.Format("Смена текущей кассовой смены на Id = {0}",
                            frm.CashSession.ID_CASH_SESSION_GLOBAL));
                        // The switch is logged first, then applied, and IsSessionChanged is raised
                        // so other code can react to the new current session.
                        CashSessionManager.CurrentCashSession = frm.CashSession;
                        AppConfigurator.IsSessionChanged = true;
                    }
                }
            }

            // Reached only in password mode: every key typed then is swallowed, including the one
            // that broke the sequence.
            e.Handled = true;
        }

        /// <summary>
        /// Runs when the keyboard scanner reports a complete code; an empty search box is ignored.
        /// </summary>
        private void txtSearch_OnDataReceived(ScannerDataReceivedEventArgs e)
        {
            if (string.IsNullOrEmpty(txtSearch.Text) == false)
            {
                try
                {
                    // Marked as scanner input before the search so OnLotSearchingRequest treats
                    // the text as a scanned code regardless of the timing heuristic.
                    KeyboardScannerInput = true;
                    OnLotSearchingRequest(true, false, true, null, e);
                }
                catch (Exception ex)
                {
                    // Logs the short message and then the full exception with stack trace, and
                    // shows the message to the cashier instead of letting the error escape the
                    // scanner callback.
                    ARMLogger.Error(ex.Message);
                    ARMLogger.Error(ex.ToString());
                    MessageBox.Show(ex.Message);
                }
            }
        }
        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key goes to the keyboard scanner buffer, which assembles codes and raises
            // OnDataReceived.
            _keyboardScanner.ProcessKey(e.KeyData);
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            // An emptied box also clears the scanner buffer so leftover characters cannot join the
            // next code.
            if (string.IsNullOrEmpty(txtSearch.Text))
            {
                _keyboardScanner.EmptyBuffer();
            }

            // The first change of a burst only starts timing; KeyboardScannerInput keeps its
            // previous value until a second change arrives.
            if (_watch.IsRunning == false)
            {
                _watch.Start();
                return;
            }

            // The interval between two consecutive text changes decides the input source: e.g. 30
            // ms gives scanner, 200 ms gives keyboard.
            long totalMilliseconds = _watch.ElapsedMilliseconds;
            _watch.Reset();

            //если между вводом символов прошло не более 50 мс, то ввод со сканера, иначе с клавиатуры
            KeyboardScannerInput = totalMilliseconds <= 50;

            //Если ввод с клавиатуры, то останавливаем хронометр, следующий ввод начнет новый интервал
            if (KeyboardScannerInput == false)
                _watch.Stop();
        }

        private void FrmSaleCheque_Shown(object sender, EventArgs e)
        {
            if (!Utils.IsDesignMode(this))
            {
                // The flag is set only at run time, not in the designer.
                CashSessionManager.IsFrmSaleOpened = true;
            }

            SetRelatedGoodsVisibility();
        }

        private void OnShowCategoricalGroupsDictionaryRequest()
        {
            if (ShowCategoricalGroupsDictionaryRequest != null)
            {
                ShowCategoricalGroupsDictionaryRequest(this, new TextFilterEventArgs(txtSearch.Text));
            }
        }

        private void ShowBonusForm()
        {
            // The bonus form is not shown at all under this licence.
            if (AppConfigurator.IsGardeliaLic)
                return;

            // Bonus data needs the online server, so the form opens only in the Good online state.
            if (MultiServerBL.OnlineState != OnlineState.Good)
            {
                UtilsArm.ShowMessageInformationOK("Данный функционал доступен только в режиме онлайн");
                return;
            }

            using (FrmPharmacistBonus frm = new FrmPharmacistBonus("CATEGORICAL_GROUPS_BONUS"))
            {
                // Bonus requests from the dialog are forwarded through this form's own handler.
                frm.Discount2MarketActBonusesRequest += Discount2MarketActBonusesRequest;
                frm.Init(new BONUS_BL());
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Lets a child form pass its unhandled command keys to this form, so shortcuts work while
        /// the child has focus.
        /// </summary>
        public bool ProcessCmdKeyFromChildForm(ref Message msg, Keys keyData)
        {
            // Message is a struct, so the copy can be retargeted to this form's handle without
            // changing the caller's message.
            var message = msg;
            message.HWnd = Handle;

            return ProcessCmdKey(ref message, keyData);
        }

        private void labelCurrentUserBonus_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowBonusForm();
        }

        protected void HideMarketingPanel()
        {
            splitContainer.Panel2Collapsed = true;
        }

        protected void HideCurrentUser()
        {
            labelCurrentUser.Visible = false;
        }

        /// <summary>
        /// Shows the fiscal data operator queue: "no data" when the cash register is disabled or
        /// returns no status, otherwise the pending count with the first document date, or "all
        /// sent" when the count is zero.
        /// </summary>
        private void UpdateOFDStatus()
        {
            KKMOFDStatus stat = null;
            if (AppConfigurator.KKMSettings.kkmEnable)
                stat = KKMUtils.OFDStatus;
            if (stat == null)
            {
                labelOFDStatus.Text = @"ОФД: нет данных";
                return;
            }
            if (stat.NumberOfPendingDocuments > 0)
                labelOFDStatus.Text = string.Format(@"ОФД: {0} неотправл. с {1}", stat.NumberOfPendingDocuments, stat.DateOfFirstDocument);
            else
                labelOFDStatus.Text = @"ОФД: все документы отправлены";
        }

        /// <summary>
        /// Raises DigitalChequeRequest with true; OnDigitalChequeRequestX below raises the same
        /// event with false.
        /// </summary>
        protected void OnDigitalChequeRequest()
        {
            if (DigitalChequeRequest != null)
            {
                DigitalChequeRequest(this, new DigitalChequeEventArgs(true));
            }
        }

        protected void OnDigitalChequeRequestX()
        {
            if (DigitalChequeRequest != null)
            {
                DigitalChequeRequest(this, new DigitalChequeEventArgs(false));
            }
        }


        /// <summary>
        /// Copies the finished cheque's change, total and received amount into the "previous
        /// cheque" fields and hides the discount card panel.
        /// </summary>
        public void ClearSumInfo(CHEQUE cheque)
        {
            prevChangeValue.TextBox.Text = cheque.ChangeSum.ToString("#0.00");
            prevChequeSumValue.TextBox.Text = cheque.SUMM.ToString("#0.00");
            prevReciveValue.TextBox.Text = cheque.Recive.ToString("#0.00");
            panelDiscountCardInfo.Visible = false;
        }

        /// <summary>
        /// Очистка суммы наличных и сдачи
        /// </summary>
        public void ClearCashReciveAndChange(CHEQUE cheque)
        {
            // The cheque's received amount is zeroed, and both the received and change boxes are
            // filled from it, so both show 0.00.
            cheque.Recive = 0;
            txtRecive.Text = cheque.Recive.ToString("#0.00");
            txtChange.Text = cheque.Recive.ToString("#0.00");
        }

        public void ShowMessage(string text, string caption = null, MessageBoxIcon icon = MessageBoxIcon.Asterisk)
        {
            MessageBox.Show(text, caption ?? "Сообщение", MessageBoxButtons.OK, icon);
        }

        #region Выбор строки

        /// <summary>
        /// Returns null when the grid is empty or has no current row, or when the bound item is not
        /// a CHEQUE_ITEM.
        /// </summary>
        public CHEQUE_ITEM GetCurrentChequeItem()
        {
            if (grdChequeItems.DataGridView.Rows.Count < 1) return null;
            int rowIndex = grdChequeItems.CurrentRowIndex;
            if (rowIndex < 0) return null;

            return grdChequeItems.DataGridView.Rows[rowIndex].DataBoundItem as CHEQUE_ITEM;
        }

        /// <summary>
        /// A mouse press in the cheque grid focuses it and syncs the promotion panel to the pressed
        /// row; a press in any other grid using this handler focuses the replacement grid.
        /// </summary>
        public void DataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (sender as DataGridView == grdChequeItems.DataGridView)
            {
                SetFocusedControl(grdChequeItems);
                PromotionChequeItemSelected(e.RowIndex);
                return;
            }

            SetFocusedControl(grdReplacement);
        }

        public void DataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            // Only navigation keys are handled; the target row is worked out here because the key
            // event arrives before the grid moves its current row.
            if (e.KeyCode == Keys.Up
                || e.KeyCode == Keys.Down
                || e.KeyCode == Keys.PageUp
                || e.KeyCode == Keys.PageDown)
            {
                int rowIndex = -1;
                // Up moves only while the result stays above zero: from row 5 it gives 4, but from
                // row 1 the index stays -1 and is clamped to 0 below.
                if (e.KeyCode == Keys.Up
                    && grdChequeItems.CurrentRowIndex - 1 > 0)
                {
                    rowIndex = grdChequeItems.CurrentRowIndex - 1;
                }

                if (e.KeyCode == Keys.Down)
                    rowIndex = grdChequeItems.CurrentRowIndex + 1;

                if (e.KeyCode == Keys.PageUp)
                    rowIndex = grdChequeItems.CurrentRowIndex - grdChequeItems.DataGridView.DisplayedRowCount(false);

                // Page keys jump by the number of fully displayed rows, e.g. row 5 with 10 visible
                // rows and PageDown gives 15.
                if (e.KeyCode == Keys.PageDown)
                    rowIndex = grdChequeItems.CurrentRowIndex + grdChequeItems.DataGridView.DisplayedRowCount(false);

                // Clamped into range: with 12 rows the 15 above becomes 11, and negative results
                // become 0.
                if (rowIndex < 0) rowIndex = 0;
                if (grdChequeItems.DataGridView.Rows.Count > 0 && rowIndex >= grdChequeItems.DataGridView.Rows.Count)
                    rowIndex = grdChequeItems.DataGridView.Rows.Count - 1;
                PromotionChequeItemSelected(rowIndex);
            }
        }

        /// <summary>
        /// With -1 the grid's current row is used, otherwise the given row index; the matching
        /// promotion entry is found by the cheque line's global id.
        /// </summary>
        public void PromotionChequeItemSelected(int indexRow = -1)
        {
            var chequeItems = grdChequeItems.DataSource as List<CHEQUE_ITEM>;
            if (chequeItems == null || chequeItems.Count == 0)
                return;

            var ci = indexRow == -1 ? GetCurrentChequeItem() : grdChequeItems.DataGridView.Rows[indexRow].DataBoundItem as CHEQUE_ITEM;
            if (ci == null)
                return;

            // Nothing to sync when the cheque is empty, the line cannot be resolved or no
            // promotions are listed.
            if (PromotionList.Count == 0) return;
            var item = PromotionList.Find(x => x.ID_CHEQUE_ITEM_GLOBAL == ci.ID_CHEQUE_ITEM_GLOBAL);
            // If the line has no promotion, Find gives null; this returns only when the panel's
            // selection is null too.
            if (item == UCPromotion.SelectedPromotion) return; //уже выбрана активной строка
            PromotionChequeItemSelected(item);
        }
        #endregion Выбор строки

        /// <summary>
        /// Refreshes the bound list after a change, moves the cursor to the given line's position
        /// and forces a repaint.
        /// </summary>
        public void RefreshChequeItems(CHEQUE_ITEM chequeItem)
        {
            grdChequeItems.BindingSource.CurrencyManager.Refresh();
            grdChequeItems.BindingSource.Position = GetChequeGuiIndex(chequeItem);
            grdChequeItems.DataGridView.Invalidate();
        }

        public bool SecondDisplayItemsShow { get; private set; }

        /// <summary>
        /// The toggle works only when a second display is configured; it flips the flag, updates
        /// the label and icon, then notifies subscribers.
        /// </summary>
        private void lblSecondMonitor_Click(object sender, EventArgs e)
        {
            if(AppConfigManager.UseSecondDisplay)
            {
                SecondDisplayItemsShow = !SecondDisplayItemsShow;
                ChangeSecondDisplayItemsShowStatus();
                var handler = SecondMonitorDisplayGoodsEvent;
                if (handler != null) handler(sender, e);
            }
        }

        private void ChangeSecondDisplayItemsShowStatus()
        {
            if (SecondDisplayItemsShow)
            {
                // Image 1 marks open display and image 0 hidden display; with fewer than two
                // images none is shown.
                pictureBoxSecondMonitor.Image = imageList.Images.Count > 1 ? imageList.Images[1] : null;
                lblSecondMonitor.ForeColor = Color.FromArgb(235, 25, 0);
                lblSecondMonitor.Text = @"ОТКРЫТЫЙ ПОКАЗ НА 2-М ЭКРАНЕ";
            }
            else
            {
                pictureBoxSecondMonitor.Image = imageList.Images.Count > 1 ? imageList.Images[0] : null;
                lblSecondMonitor.ForeColor = VisualManager.ForeColor1;
                lblSecondMonitor.Text = @"СКРЫТЫЙ ПОКАЗ НА 2-М ЭКРАНЕ";
            }
        }

        private void pictureBoxSecondMonitor_Click(object sender, EventArgs e)
        {
            lblSecondMonitor_Click(sender, e);
        }

        private void simpleButtonCloseFlyoutPanel_Click(object sender, EventArgs e)
        {
            HideFlyoutPanel();

            if(HideFlyoutPanelByClickCloseEvent != null)
            {
                // Subscribers receive the current cheque line as sender so they know which row the
                // closed operation concerned.
                HideFlyoutPanelByClickCloseEvent(GetCurrentChequeItem(), null);
            }
        }


        #region Flyout Panel
        
        protected FlyoutPanelOperation GetFlyoutPanelOperation()
        {
            // An inactive panel reports None even if an earlier operation is still stored in it.
            return flyoutPanel.FlyoutPanelState.IsActive ? flyoutPanel.Operation : FlyoutPanelOperation.None;
        }

        public void ShowFlyoutPanel(FlyoutPanelOperation op)
        {
            // A call while the panel is already shown is ignored, so the running operation is not
            // replaced.
            if (flyoutPanel.FlyoutPanelState.IsActive == false)
            {
                flyoutPanel.Operation = op;
                // The description is cleared on each show; the caption is set only for the two
                // scan operations and otherwise keeps its previous text.
                SetFlyDescriptionText(string.Empty);

                switch (op)
                {
                    case FlyoutPanelOperation.DeleteKizByScan:
                        SetFlyCaptionText(@"Сканируйте КИЗ для удаления позиции из чека.");
                        break;
                    case FlyoutPanelOperation.ChooseDisassemledKizByScanForSetQuantity:
                        SetFlyCaptionText(@"У выбранной строки несколько киз. Сканируйте КИЗ для изменения количества.");
                        break;
                }

                // The panel is shown anchored to the search box, where the cashier scans the code.
                flyoutPanel.ShowBeakFormEx(txtSearch);
            }
        }

        public void HideFlyoutPanel()
        {
            flyoutPanel.HideBeakForm();

            // With no cheque lines left, the replacement grid is unbound so it does not show data
            // for a removed line.
            if(grdChequeItems.BindingSource.Count == 0)
            {
                grdReplacement.DataSource = null;
            }
        }

        private void flyoutPanel_ButtonClick(object sender, DevExpress.Utils.FlyoutPanelButtonClickEventArgs e)
        {
            HideFlyoutPanel();

            if (HideFlyoutPanelByClickCloseEvent != null)
            {
                HideFlyoutPanelByClickCloseEvent(GetCurrentChequeItem(), null);
            }
        }

        public void SetFlyCaptionText(string text)
        {
            progressPanelFlyout.Caption = text;
        }

        public void SetFlyDescriptionText(string text)
        {
            progressPanelFlyout.Description = text;
        }

        private void FrmSaleCheque_LocationChanged(object sender, EventArgs e)
        {
            // Moving or resizing the form repositions the flyout panel so it stays with the form.
            flyoutPanel.ChangeFlyPanelLocation(Location);
        }

        private void FrmSaleCheque_SizeChanged(object sender, EventArgs e)
        {
            flyoutPanel.ChangeFlyPanelLocation(Location);
        }

        #endregion

        private void linkLabelIndicators_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            IndicatorsHelper.Instance.ShowReport();
        }

        private void toolTipController_BeforeShow(object sender, DevExpress.Utils.ToolTipControllerShowEventArgs e)
        {
            if (e.SelectedControl.Equals(linkLabelIndicators))
            {
                IndicatorsHelper.Instance.ShowSuperTip(e.SuperTip);
            }
        }

        private void txtSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Scanner input should not depend on the keyboard's Caps Lock state.
            MetaData.KeyboardScannerProcessor.SupressCapsLock(e);
        }

        #region UISettings

        private string SettingsFilePath
        {
            get
            {
                // Settings are kept per user: a folder named after the current user's global id
                // under the settings location, holding UISettings.json.
                var baseDir = Path.Combine(Global.GetSettingsFile(), SecurityContextEx.Context.User.Id_user_global.ToString());
                var filePath = Path.Combine(baseDir, "UISettings.json");

                return filePath;
            }
        }

        private void FrmSaleCheque_FormClosed(object sender, FormClosedEventArgs e)
        {
            SaveSettings();
        }

        /// <summary>
        /// Stores only the cheque item splitter state: whether the KIZ grid is collapsed and where
        /// the splitter is.
        /// </summary>
        private void SaveSettings()
        {
            var settingsFilePath = SettingsFilePath;

            var settingsDir = Path.GetDirectoryName(settingsFilePath);

            // The folder is created on first save; an existing file is deleted first.
            if (!Directory.Exists(settingsDir))
            {
                Directory.CreateDirectory(settingsDir);
            }
            else if (File.Exists(settingsFilePath))
            {
                File.Delete(settingsFilePath);
            }

            var uiSettings = new UISettings
            {
                KizGridCollapsed = splitContainerControlChequeItems.Collapsed,
                KizGridSplitterPosition = splitContainerControlChequeItems.SplitterPosition
            };

            using (var stream = File.Open(settingsFilePath, FileMode.Create))
            using (var writer = new StreamWriter(stream))
            using (var jsonWriter = new JsonTextWriter(writer))
            {
                jsonWriter.Formatting = Formatting.Indented;
                var serializer = new JsonSerializer();
                serializer.Serialize(jsonWriter, uiSettings);
            }
        }

        /// <summary>
        /// Инициализация контролов согласно предыдущей настройки пользователя
        /// </summary>
        /// <returns></returns>
        private bool LoadSettings()
        {
            var settingsFilePath = SettingsFilePath;

            if (File.Exists(settingsFilePath))
            {
                // A file that deserializes to null is treated like a missing file and the method
                // returns false.
                UISettings settings = JsonConvert.DeserializeObject<UISettings>(File.ReadAllText(settingsFilePath));
                
                if (settings != null)
                {
                    splitContainerControlChequeItems.Collapsed = settings.KizGridCollapsed;

                    // A stored position of 0 is taken as unset and the designer position is kept.
                    if (settings.KizGridSplitterPosition != 0)
                    {
                        splitContainerControlChequeItems.SplitterPosition = settings.KizGridSplitterPosition;
                    }
                    
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region Интернет-заказы

        /// <summary>
        /// periodGetInfo is a number of days back from now, e.g. 7 asks for the last week; zero or
        /// negative passes null for both dates.
        /// </summary>
        internal void RefreshLabelInternetOrderStateStatistic(int periodGetInfo)
        {
            var endDate = periodGetInfo > 0 ? (DateTime?)DateTime.Now : null;
            var beginDate = periodGetInfo > 0 ? (DateTime?)endDate.Value.Subtract(new TimeSpan(periodGetInfo, 0, 0, 0)) : null;

            var list = new INTERNET_ORDER_BL().GetInternetOrderStateStatistic(beginDate, endDate);

            // Counts for three states are looked up by the enum name stored in DOCUMENT_STATE; a
            // missing state gives null.
            var createdState = list.Find(item => item.DOCUMENT_STATE == EDocState.Created.ToString());
            var readyForIssueState = list.Find(item => item.DOCUMENT_STATE == EDocState.ReadyForIssue.ToString());
            var gettedState = list.Find(item => item.DOCUMENT_STATE == EDocState.Getted.ToString());

            var color = Color.FromArgb(89, 186, 11);
            var colorExpi = Color.FromArgb(235, 25, 0);


            // No matching states gives 0 in green.
            if (createdState == null && readyForIssueState == null && gettedState == null)
            {
                armLabelInternetOrdersStateStatistic.ForeColor = color;
                armLabelInternetOrdersStateStatistic.Text = String.Format("Интернет-заказы: {0}", 0);
            }
            else if (readyForIssueState != null || gettedState != null)
            {
                var quantityByState = 0;
                quantityByState += createdState == null ? 0 : createdState.QUANTITY_BY_DOCUMENT_STATE;
                quantityByState += readyForIssueState == null ? 0 : readyForIssueState.QUANTITY_BY_DOCUMENT_STATE;
                quantityByState += gettedState == null ? 0 : gettedState.QUANTITY_BY_DOCUMENT_STATE;

                armLabelInternetOrdersStateStatistic.ForeColor = colorExpi;
                armLabelInternetOrdersStateStatistic.Text = String.Format("Интернет-заказы: {0}", quantityByState);

            }
            else if (createdState != null)
            {
                armLabelInternetOrdersStateStatistic.ForeColor = color;
                armLabelInternetOrdersStateStatistic.Text = String.Format("Интернет-заказы: {0}",
                    createdState.QUANTITY_BY_DOCUMENT_STATE);
            }

        }

        internal void HideLabelInternetOrderStateStatistic()
        {
            armLabelInternetOrdersStateStatistic.Visible = false;
        }

        #endregion Интернет-заказы

        /// <summary>
        /// Disposes the designer components container before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
