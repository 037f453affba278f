/*
 * Turns keyboard shortcuts on the cashier's cheque form into requests that it raises as events for
 * subscribers to handle, and also sets the form up when it loads. ProcessCmdKey is the central
 * dispatcher. It chooses a branch by modifier combination (Ctrl+Shift, Ctrl, Alt, Shift, or none),
 * then a switch on the key code inside that branch. Most branches act only when no flyout panel
 * operation is open and the input is not coming from the keyboard scanner; keys that nothing
 * handles go to the base form. Most On... helpers raise an event only when it has subscribers,
 * passing either EventArgs.Empty or arguments built from txtSearch, the current cheque item or the
 * related-goods panel state. Shared state includes txtSearch, KeyboardScannerInput, the
 * replacement grid (cleared by several requests) and the focus list used for Tab cycling.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMBusinessLogic.Caches.CompensatedDiscountCashes;
using ralraRex.ARMCacheManager;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.DiscountMobile;
using ralraRex.ARMCasherNew.View;
using ralraRex.ARMCommon;
using ralraRex.ARMUtils;
using ralraRex.CommonEx;
using ralraRex.Hosts;
using ralraRex.Interfaces;
using ralraRex.KKMWrapper;
using ralraRex.MetaData.Core;
using KellermanSoftware.CompareNetObjects;
using Utils = ralraRex.MetaData.Core.Utils;

#endregion

namespace ralraRex.ARMCasherNew
{
    public partial class FrmSaleCheque : BaseFocusedForm, IKeysInterceptorForm
    {
        /// <summary>
        /// Packs the current search context into lot-search arguments: the selected cheque item,
        /// the raw untrimmed search text, whether the related-goods panel is visible, the
        /// scanner-input flag and the current flyout operation. The index argument is fixed at -1.
        /// </summary>
        protected virtual LotSearchingEventArgs GetLotSearchingEventArgs(bool isDiscountCard,
            bool setFocusOnAnalog = false, bool showEmpty = true)
        {
            return new LotSearchingEventArgs(GetSelectedChequeItem(), txtSearch.Text,
                panelRelatedGoods.Visible, isDiscountCard, -1, setFocusOnAnalog, KeyboardScannerInput,
                true, null, null, null, GetFlyoutPanelOperation());
        }

        /// <summary>
        /// Goods-day variant of the search arguments. It searches by an explicit goods id rather
        /// than by text, so the search string is empty and the flyout operation is always None.
        /// </summary>
        protected virtual LotSearchingGoodsDayEventArgs GetLotSearchingGoodsDayEventArgs(long idGoods, bool isDiscountCard,
            bool setFocusOnAnalog = false, bool showEmpty = true)
        {
            return new LotSearchingGoodsDayEventArgs(GetSelectedChequeItem(), string.Empty,
                panelRelatedGoods.Visible, isDiscountCard, -1, setFocusOnAnalog, KeyboardScannerInput,
                idGoods, ralraRex.ARMCasherNew.Controls.FlyoutPanelOperation.None);
        }

        /// <summary>
        /// Returns false only when all of these hold: the text is detected as a discount card,
        /// discount control is enabled, no stock detail matches the card, and the input did not
        /// come from the keyboard scanner. Every other string type, and any card when discount
        /// control is off, passes.
        /// </summary>
        protected virtual bool CheckPermissions(string filter)
        {
            StringType type = StringTypeDetector.GetStringType(filter);

            if (type == StringType.DiscountCard)
            {
                //Если считываем ДК с помощью клавиатурного сканера, то пропускаем проверку, поскольку сам факт срабатывания говорит о том, что операция согласована
                if (AppConfigurator.EnableDiscountControl)
                {
                    // Looks up stock details for the card number with no branch filter. If List
                    // returns null, the null-conditional makes the comparison false, so the card
                    // is treated as not existing.
                    bool discountCardExisted = new STOCK_DETAIL_BL().List(
                        null, 0,
                        filter,
                        null, null) // без филиала (будет проверяться в хранимой процедуре)
                        ?.Count() > 0;

                    // An unknown card typed by hand is rejected with a message box. An unknown
                    // card read by the scanner is still allowed through.
                    if (!discountCardExisted
                        && !KeyboardScannerInput)
                    {
                        UtilsArm.ShowMessageInformationOK("Ввод ДК вручную запрещен.");
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the trimmed search text. When the text contains a magnetic-stripe style track (a
        /// track-1 part, then ";digits=digits?"), only the digits before "=" in the second track
        /// are returned. For example, "%A^B^1?;4567=8?" yields "4567". The regex is not anchored,
        /// so any text around the match is discarded; text that does not match is returned
        /// unchanged apart from trimming.
        /// </summary>
        protected string GetFilter()
        {
            string searchStr = txtSearch.Text.Trim();
            Regex trk2 = new Regex(@"%.+\^.+\^\d+\?;(?<number>\d+)=\d+\?");
            if (trk2.IsMatch(searchStr))
            {
                searchStr = trk2.Match(searchStr).Groups["number"].Value;
            }

            return searchStr;
        }

        /// <summary>
        /// Raises the event only when it has at least one subscriber; without subscribers the
        /// request does nothing.
        /// </summary>
        private void OnChequeListRequest()
        {
            if (ChequeListRequest != null)
                ChequeListRequest(this, EventArgs.Empty);
        }

        private void OnFaultyChequeListRequest(FaultyChequeListRequestEventArgs e)
        {
            if (FaultyChequeListRequest != null)
                FaultyChequeListRequest(this, e);
        }

        private void OnRecipeListRequest()
        {
            if (RecipeListRequest != null)
                RecipeListRequest(this, EventArgs.Empty);
        }

        /// <summary>
        /// Copies the delegate to a local before the null check. The arguments mark the search as
        /// not a discount card and ask not to move focus to an analog.
        /// </summary>
        private void OnVoiceSearchRequest()
        {
            LotSearchingEventHandler handler = VoiceSearchRequest;
            if (handler != null)
            {
                LotSearchingEventArgs args = GetLotSearchingEventArgs(false, false, false);

                handler(this, args);
            }
        }

        private void OnPrintXReportRequest()
        {
            if (PrintXReportRequest != null)
                PrintXReportRequest(this, EventArgs.Empty);
        }

        private void OnCurrentCalculationReportRequest()
        {
            if (CurrentCalculationReportRequest != null)
                CurrentCalculationReportRequest(this, EventArgs.Empty);
        }

        private void OnPrepaymentChequeRequest()
        {
            if (PrepaymentChequeRequest != null)
                PrepaymentChequeRequest(this, EventArgs.Empty);
        }

        private void OnPrepaymentChequeSelectRequest()
        {
            if (SelectPrepaymentChequeRequest != null)
                SelectPrepaymentChequeRequest(this, EventArgs.Empty);
        }

        private void OnShowGoodsRemainsRequest()
        {
            // Passes the raw search text, untrimmed, as the filter for the goods-remains view.
            if (ShowGoodsRemainsRequest != null)
                ShowGoodsRemainsRequest(this, new TextFilterEventArgs(txtSearch.Text));
        }

        private void OnShowNetRestFormRequest()
        {
            if (ShowNetRestRequest != null)
                ShowNetRestRequest(this, new TextFilterEventArgs(txtSearch.Text));
        }

        private void OnPrintZReportRequest()
        {
            if (PrintZReportRequest != null)
                PrintZReportRequest(this, EventArgs.Empty);
        }

        private void OnAcquiringPrintReport()
        {
            if (AcquiringPrintReport != null)
                AcquiringPrintReport(this, EventArgs.Empty);
        }

        private void OnCloseAcquiringDay()
        {
            if (CloseAcquiringDay != null)
                CloseAcquiringDay(this, EventArgs.Empty);
        }

        private void OnCashInRequest()
        {
            if (CashInRequest != null)
                CashInRequest(this, EventArgs.Empty);
        }

        private void OnCashOutRequest()
        {
            if (CashOutRequest != null)
                CashOutRequest(this, EventArgs.Empty);
        }

        private void OnOpenDrawerRequest()
        {
            if (OpenDrawerRequest != null)
                OpenDrawerRequest(this, EventArgs.Empty);
        }

        private void OnShowSyncFormRequest()
        {
            if (ShowSyncFormRequest != null)
                ShowSyncFormRequest(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shows a warning that the named action is unavailable offline. The separating space is
        /// appended only for a non-empty name. "Печать" gives "Действие Печать недоступно в
        /// офлайне"; an empty or null name gives "Действие недоступно в офлайне".
        /// </summary>
        public void LockInOfflineMsg(string actionName)
        {
            var messageText = new StringBuilder();
            messageText.Append("Действие ")
                .Append(actionName)
                .Append(string.IsNullOrEmpty(actionName) ? "" : " ")
                .Append("недоступно в офлайне");
            MessageBox.Show(messageText.ToString(), "Внимание", MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
        }

        private void OnClearChequeDiscountsRequest()
        {
            if (ClearChequeDiscountsRequest != null)
                ClearChequeDiscountsRequest(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns whatever IsErased a handler set, or false when nobody is subscribed. The
        /// replacement grid is cleared after the event whether or not the cheque was actually
        /// erased.
        /// </summary>
        protected virtual bool OnEraseChequeRequest(bool needToAsk)
        {
            if (EraseChequeRequest != null)
            {
                EraseChequeRequestEventArgs e = new EraseChequeRequestEventArgs(needToAsk);
                EraseChequeRequest(this, e);
                grdReplacement.DataSource = null;

                return e.IsErased;
            }

            return false;
        }

        private void OnAuthenticateRequest()
        {
            if (AuthenticateRequest != null)
                AuthenticateRequest(this, EventArgs.Empty);
        }

        /// <summary>
        /// Ctrl+D handler. It does nothing unless discount-mobile support is enabled, refuses when
        /// the POS token is not active, and otherwise asks for OK confirmation before deleting the
        /// token. It then reports success or failure based on the boolean the delete call returns.
        /// </summary>
        private void CtrlD()
        {
            if (!AppConfigurator.EnableDiscountMobile)
                return;

            if (!DiscountMobileWorker.Instance.IsDiscountMobilePosTokenStatusActive)
            {
                MessageBox.Show("Токен не активен.", "Удаление токена", MessageBoxButtons.OK);
                return;
            }

            DialogResult apply =
                MessageBox.Show("Удалить токен Dinect?", "Удаление токена", MessageBoxButtons.OKCancel);
            if (apply == DialogResult.OK)
            {
                if (DiscountMobileWorker.Instance.DiscountMobileDeleteToken())
                    MessageBox.Show("Успешно.", "Удаление токена", MessageBoxButtons.OK);
                else
                    MessageBox.Show("Ошибка удаления.", "Удаление токена", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Clears the replacement grid before raising the pinpad test, and only when the event has
        /// a subscriber.
        /// </summary>
        private void OnTestPinpadRequest()
        {
            if (TestPinpadRequest != null)
            {
                grdReplacement.DataSource = null;
                TestPinpadRequest(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Public entry point that lets outside code route a key message through the same shortcut
        /// dispatcher the form itself uses.
        /// </summary>
        public bool WorkCmdKey(ref Message msg, Keys keyData)
        {
            return ProcessCmdKey(ref msg, keyData);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Strips the modifier bits, leaving only the key code. For example, Ctrl+Shift+L
            // becomes Keys.L, which is what the modifier branches switch on.
            Keys k = keyData & Keys.KeyCode;

            // Every key that reaches this method makes the discount-card info panel visible again.
            if (!panelDiscountCardInfo.Visible)
            {
                panelDiscountCardInfo.Visible = true;
            }

            // True when no flyout panel operation is in progress. Most shortcuts require this, so
            // keys pressed while a flyout is active are not taken as commands.
            bool blankFlyout = GetFlyoutPanelOperation() == ralraRex.ARMCasherNew.Controls.FlyoutPanelOperation.None;

            // The Ctrl+Shift branch ignores flyout state and only requires that the keys were not
            // produced by the scanner. Ctrl+Shift keys that are not listed fall through to base
            // processing at the end.
            if (keyData.HasFlag(Keys.Shift)
                && keyData.HasFlag(Keys.Control)
                && !keyData.HasFlag(Keys.Alt)
                && !KeyboardScannerInput)
            {
                switch (k)
                {
                    case Keys.L:
                        OnLsPointRequest();
                        return true;
                    case Keys.S:
                    {
                        OnShowLoyaltyRequest();
                        return true;
                    }
                    case Keys.F2:
                    {
                        OnLotSearchingWithLastFilterQueryRequest();
                        return true;
                        // Поискать в "последних" по уже введенной инфо
                    }
                    case Keys.R:

                        OnShowGoodsLgotaRecipeRequest();
                        return true;
                }
            }
            else if (keyData.HasFlag(Keys.Control)
                     && !keyData.HasFlag(Keys.Shift)
                     && !keyData.HasFlag(Keys.Alt))
            {
                // Plain Ctrl shortcuts are handled only with no flyout open and no scanner input.
                // Otherwise the key drops to base processing.
                if (blankFlyout
                    && !KeyboardScannerInput)
                {
                    switch (k)
                    {
                        case Keys.F7:
                            // When discount control is enabled, manual discount-card entry is
                            // refused. The key is consumed in both cases.
                            if (AppConfigurator.EnableDiscountControl)
                            {
                                UtilsArm.ShowMessageInformationOK("Ручной ввод ДК запрещен.");
                            }
                            else
                            {
                                OnShowDiscountCardsRequest();
                            }
                            return true;
                        case Keys.F4:
                            OnCurrentCalculationReportRequest();
                            return true;
                        case Keys.F5:
                            // With a Gardelia license the prepayment request is skipped, but the
                            // key is still reported as handled so it does not reach the base form.
                            if (!AppConfigurator.IsGardeliaLic)
                                OnPrepaymentChequeRequest();
                            return true;
                        case Keys.F6:
                            if (!AppConfigurator.IsGardeliaLic)
                                OnPrepaymentChequeSelectRequest();
                            return true;
                        case Keys.F8:
                            OnEraseChequeRequest(true);
                            return true;
                        case Keys.F9:
                            // Ctrl+F9 prints with the flag set (true, true, false, false). Plain
                            // F9 uses (true, false, false, true) and Shift+F11 uses (true, false,
                            // true, true).
                            OnPrintChequeRequest(true, true, false, false);
                            return true;
                        case Keys.F10:
                            OnPrintXReportRequest();
                            return true;
                        case Keys.F11:
                            OnAddPaymentsRequest();
                            return true;
                        // Ctrl+Enter opens the network-remains view filtered by the raw search
                        // text.
                        case Keys.Enter:
                            OnShowNetRestFormRequest();
                            return true;
                        case Keys.A:
                            OnActiveDiscountsRequest();
                            return true;
                        case Keys.B:
                            OnShowDefectGoodsRequest();
                            return true;
                        case Keys.D:
                            CtrlD();
                            return true;
                        case Keys.E:
                            OnShowGoodsRetailRecipeRequest();
                            return true;
                        case Keys.G:
                            OnShowCategoricalGroupsDictionaryRequest();
                            return true;
                        case Keys.I:
                            CtrlI();
                            return true;
                        case Keys.K:
                            OnTestPinpadRequest();
                            return true;
                        case Keys.L:
                            OnShowLotoRequest();
                            return true;
                        case Keys.S:
                            OnShowLoyaltyRequest();
                            return true;
                        case Keys.R:
                            OnCreateLgotaRecipeRequest();
                            return true;
                        case Keys.C:
                            OnCancelOrders();
                            return true;
                        case Keys.Space:
                            OnSetGoodsDescriptionRequest();
                            return true;
                        case Keys.U:
                            OnShowLoyaltyProgramMemberInfoUpdateRequest();
                            return true;
                        case Keys.Z:
                            OnRetailRecipeSaledCancel();
                            return true;
                    }
                }
            }
            else if (keyData.HasFlag(Keys.Alt)
                     && !keyData.HasFlag(Keys.Shift)
                     && !keyData.HasFlag(Keys.Control)
                     && blankFlyout
                     && !KeyboardScannerInput)
            {
                switch (k)
                {
                    case Keys.F2:
                        OnRecipeRequest();
                        return true;
                    case Keys.F3:
                        OnRecipeListRequest();
                        return true;
                    case Keys.F5:
                        OnChequeListRequest();
                        return true;
                    case Keys.F6:
                        OnFaultyChequeListRequest(new FaultyChequeListRequestEventArgs());
                        return true;
                    case Keys.F7:
                        OnVoiceSearchRequest();
                        return true;
                    case Keys.F8:
                        OnRetailRecipeConfirm();
                        return true;
                    case Keys.F10:
                        OnPrintZReportRequest();
                        return true;
                    case Keys.M:
                        OnShowSalePlanRequest();
                        return true;
                    case Keys.L:
                        ShowBonusForm();
                        return true;
                    case Keys.S:
                    {
                        // Alt+S opens the compensated-discount form only when CanShow allows it.
                        // The key is consumed either way.
                        if (CompensatedDiscount.CanShow())
                        {
                            OnShowCompensatedDiscountForm();
                        }
                        return true;
                    }
                    case Keys.A:
                    {
                        OnDiscount2MarketActBonusesRequest();
                        return true;
                    }
                    case Keys.B:
                    {
                        OnPharmacistBonusRequest();
                        return true;
                    }
                    case Keys.Enter:
                    {
                        // Alt+Enter reuses the replacement grid's double-click handler, so the
                        // keyboard replaces an item the same way a mouse double-click does.
                        grdReplacement_ReplaceItemOnDoubleClick(this, new EventArgs());
                        return true;
                    }
                    case Keys.Space:
                    {
                        OnPrintGoodsDescriptionRequest();
                        return true;
                    }
                }
            }
            else if (keyData.HasFlag(Keys.Shift)
                     && !keyData.HasFlag(Keys.Control)
                     && !keyData.HasFlag(Keys.Alt))
            {
                // Shift shortcuts are also limited to no flyout and no scanner input.
                if (blankFlyout
                    && !KeyboardScannerInput)
                {
                    switch (k)
                    {
                        case Keys.R:
                            // Shift+R and Shift+A return false even after acting. The key is
                            // therefore treated as unprocessed and continues on to the focused
                            // control as ordinary input. Shift+R unloads only when robots exist.
                            if (StockRobot.RobotManager.Instance.RobotsExists)
                                OnUnloadFromRobotRequest();
                            return false;
                        case Keys.A:
                            OnUnloadAllFromRobotRequest();
                            return false;
                        case Keys.F1:
                            OnCashInRequest();
                            return true;
                        case Keys.F2:
                            OnCashOutRequest();
                            return true;
                        case Keys.F3:
                            OnOpenDrawerRequest();
                            return true;
                        case Keys.F4:
                            OnShowSyncFormRequest();
                            return true;
                        case Keys.F5:
                            OnShowDepositChequesRequest();
                            return true;
                        case Keys.F6:
                            OnShowEshopDepositChequesRequest();
                            return true;
                        case Keys.F7:
                            OnClearChequeDiscountsRequest();
                            return true;
                        case Keys.F8:
                            OnUncheckIsKizFlagRequest();
                            return true;
                        case Keys.F9:
                            OnAcquiringPrintReport();
                            return true;
                        case Keys.F10:
                            OnCloseAcquiringDay();
                            return true;
                        case Keys.F11:
                            // Shift+F11 prints with a different flag set from F9 and Ctrl+F9; see
                            // the calls above for the values.
                            OnPrintChequeRequest(true, false, true, true);
                            return true;
                        case Keys.F12:
                            OnChangeChequeRequest();
                            return true;
                        case Keys.Enter:
                            OnShowGoodsRemainsRequest();
                            return true;
                    }
                }
            }
            else if (!keyData.HasFlag(Keys.Control)
                     && !keyData.HasFlag(Keys.Shift)
                     && !keyData.HasFlag(Keys.Alt))
            {
                // With no modifiers, the function keys, Tab and Scroll Lock act only with no
                // flyout open and no scanner input. Any key not listed falls through to the
                // Enter/Escape switch below. This switch uses keyData directly, which equals the
                // key code here because no modifier is set.
                if (blankFlyout
                    && !KeyboardScannerInput)
                {
                    switch (keyData)
                    {
                        case Keys.F2:
                            OnLotSearchingRequest(false, showEmpty: true);
                            return true;
                        case Keys.F3:
                            OnBoxSplittingRequest();
                            return true;
                        case Keys.F4:
                            OnDigitalChequeRequest();
                            return true;
                        case Keys.F5:
                            OnSetGoodsCountRequest();
                            return true;
                        case Keys.F6:
                            OnRefundRequest();
                            return true;
                        case Keys.F7:
                            OnSelectDiscountRequest();
                            return true;
                        case Keys.F8:
                            OnDeleteChequeItemRequest();
                            return true;
                        case Keys.F9:
                            OnPressKeyF9();
                            return true;
                        case Keys.F11:
                            OnPressKeyF11();
                            return true;
                        case Keys.F12:
                            OnAuthenticateRequest();
                            // After the authentication request, edit permission is re-evaluated on
                            // both the cheque grid and the contract editor.
                            grdChequeItems.CheckAllowEditGridPermission(true);
                            tecMarketContract.CheckAllowEditGridPermission(true);
                            return true;
                        case Keys.Tab:
                        {
                            SwitchActiveGrid();
                            return true;
                        }
                        case Keys.Scroll:
                        {
                            // Scroll Lock only sets the _passEnter flag and consumes the key.
                            _passEnter = true;
                            return true;
                        }
                    }
                }

                // Enter and Escape are handled regardless of flyout state or scanner input. Enter
                // runs a lot search with showEmpty false, while F2 passes true; Escape empties and
                // refocuses the search box.
                switch (keyData)
                {
                    case Keys.Enter:
                        OnLotSearchingRequest(false, showEmpty: false);
                        return true;
                    case Keys.Escape:
                        ClearSearch();
                        return true;
                }
            }

            // Every key not consumed above, including modifier combinations with no matching case,
            // goes to the base form's own command-key handling.
            return (base.ProcessCmdKey(ref msg, keyData));
        }

        /// <summary>
        /// Tab cycles focus among the visible grids in the fixed order cheque items, replacements,
        /// recommendations. The candidate list is built lazily on first use. With all three
        /// visible, focus on replacements (index 1) moves to recommendations; focus on
        /// recommendations (index 2), or on any control not in the visible list (index -1), wraps
        /// back to the cheque grid. The cheque grid is chosen even if it is hidden.
        /// </summary>
        private void SwitchActiveGrid()
        {
            if (this.focusAvailableControls == null)
            {
                this.focusAvailableControls = new List<Control>()
                {
                    this.grdChequeItems,
                    this.grdReplacement,
                    this.armTableRecommendations
                };
            }

            Control nextControl = this.grdChequeItems;
            List<Control> controlsWhichVisible =
                this.focusAvailableControls.Where(c => c.Visible).ToList();
            int index = controlsWhichVisible.IndexOf(this._focusedControl);
            if (index < controlsWhichVisible.Count - 1 && index >= 0)
            {
                nextControl = controlsWhichVisible[index + 1];
            }

            this.SetFocusedControl(nextControl);
        }

        private void OnShowCompensatedDiscountForm()
        {
            // The dialog is disposed by the using block once it closes.
            using (ralraRex.ARMCasherNew.Forms.FrmCompensatedDiscount form =
                new ralraRex.ARMCasherNew.Forms.FrmCompensatedDiscount(this))
            {
                form.Init(new CompensatedDiscountCache(cacheManager).GetCache());
                form.ShowDialog();
                // The banner event is raised, with a null sender, only when the dialog returned
                // OK, someone is subscribed, and the user actually picked a stock detail.
                if (form.DialogResult == DialogResult.OK
                    && BannerClickedEvent != null
                    && form.StockDetail != null)
                {
                    BannerClickedEvent(null,
                        new BannerClickedEventArgs(form.StockDetail));
                }
            }
        }

        /// <summary>
        /// Forwards an add-to-cheque request from the compensated-discount form as a banner click,
        /// with a null sender, matching OnShowCompensatedDiscountForm.
        /// </summary>
        private void CompensatedDiscountForm_ChequeAddRequestEvent(object sender, BannerClickedEventArgs e)
        {
            if (BannerClickedEvent != null)
            {
                BannerClickedEvent(null, e);
            }
        }

        /// <summary>
        /// Virtual so derived forms can change what plain F9 does. By default it prints with flags
        /// (true, false, false, true).
        /// </summary>
        protected virtual void OnPressKeyF9()
        {
            OnPrintChequeRequest(true, false, false, true);
        }

        /// <summary>
        /// Virtual so derived forms can change what plain F11 does. By default it raises the
        /// cash-receive request.
        /// </summary>
        protected virtual void OnPressKeyF11()
        {
            OnCashRecieveRequest();
        }

        private void OnCreateLgotaRecipeRequest()
        {
            if (CreateLgotaRecipeRequest != null)
                CreateLgotaRecipeRequest(this, EventArgs.Empty);
        }

        private void OnShowGoodsLgotaRecipeRequest()
        {
            if (ShowGoodsLgotaRecipeRequest != null)
                ShowGoodsLgotaRecipeRequest(this, EventArgs.Empty);
        }

        private void OnShowGoodsLgotaRecipeRequestIfNeeded()
        {
            if (ShowGoodsLgotaRecipeRequestIfNeeded != null)
                ShowGoodsLgotaRecipeRequestIfNeeded(this, EventArgs.Empty);
        }

        private void OnChangeChequeRequest()
        {
            if (ChangeChequeRequest != null)
                ChangeChequeRequest(this, EventArgs.Empty);
        }

        protected virtual void OnShowGoodsRetailRecipeRequest()
        {
            if (ShowGoodsRetailRecipeRequest != null)
                ShowGoodsRetailRecipeRequest(this, EventArgs.Empty);
        }

        private void OnLotSearchingWithLastFilterQueryRequest()
        {
            if (LotSearchingWithLastFilterQueryRequest != null)
                LotSearchingWithLastFilterQueryRequest(this, EventArgs.Empty); // Поискать в "последних" по уже введенной инфо
        }

        /// <summary>
        /// Empties the search box and puts the caret back in it for the next input.
        /// </summary>
        public virtual void ClearSearch()
        {
            txtSearch.Clear();
            txtSearch.Focus();
        }

        private void OnPharmacistBonusRequest()
        {
            if (PharmacistBonusRequest != null)
                PharmacistBonusRequest(this, EventArgs.Empty);
        }


        protected void OnShowLotoRequest()
        {
            // Acts only on the cheque item currently selected in the binding source. With no
            // current item, nothing is raised.
            var chequeItem = grdChequeItems.BindingSource.Current as CHEQUE_ITEM;
            if (ShowLotoInformation != null && chequeItem != null)
            {
                grdChequeItems.BindingSource.IndexOf(chequeItem);
                // Requests visibility opposite to the related-goods panel's current state, so
                // repeated Ctrl+L presses toggle the panel. Goods mode is always off for this
                // request.
                bool isVisible = !panelRelatedGoods.Visible;
                bool isGoodsMode = false;
                ShowLotoInformation(this,
                    new ShowLotoRequestEventArgs(chequeItem, isVisible, isGoodsMode));
            }
        }


        protected void OnShowDepositChequesRequest()
        {
            if (ShowDepositChequesRequest != null)
                ShowDepositChequesRequest(this, EventArgs.Empty);
        }

        protected void OnShowEshopDepositChequesRequest()
        {
            if (ShowEshopDepositChequesRequest != null)
                ShowEshopDepositChequesRequest(this, EventArgs.Empty);
        }

        protected void OnUncheckIsKizFlagRequest()
        {
            // Returns without any change when nobody is subscribed.
            if (this.UncheckIsKizFlagRequest == null) return;

            IList chequeItems = this.grdChequeItems.BindingSource.DataSource as IList;
            // An empty or non-list data source clears the replacement grid and stops.
            if (chequeItems == null || chequeItems.Count == 0)
            {
                grdReplacement.DataSource = null;
                return;
            }

            DataGridViewCell selectedCell = this.grdChequeItems.DataGridView.SelectedCells.Count > 0
                ? this.grdChequeItems.DataGridView.SelectedCells[0]
                : null;
            // Takes the row of the first selected cell, or row 0 when no cell is selected.
            int rowIndex = selectedCell?.RowIndex ?? 0;

            // A row index beyond the list falls back to the first item. For example, with 3 items
            // and row 5 selected, item 0 is used.
            CHEQUE_ITEM chequeItem = (rowIndex < chequeItems.Count
                ? chequeItems[rowIndex]
                : chequeItems[0]) as CHEQUE_ITEM;
            // A non-CHEQUE_ITEM entry also clears the replacement grid instead of raising the
            // request.
            if (chequeItem == null)
            {
                grdReplacement.DataSource = null;
                return;
            }

            this.UncheckIsKizFlagRequest(this, new UncheckIsKizFlagEvent(chequeItem));
        }

        private void OnBoxSplittingRequest()
        {
            // Box splitting is requested only for the current cheque item and only when a handler
            // is attached.
            var chequeItem = grdChequeItems.BindingSource.Current as CHEQUE_ITEM;
            if (BoxSplittingRequest != null && chequeItem != null)
                BoxSplittingRequest.Invoke(this, new ChequeItemEventArgs(chequeItem));
        }

        private void OnLsPointRequest()
        {
            if (LsPointRequest != null)
                LsPointRequest(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises the recipe request. When a handler sets a Result, the cheque is erased without
        /// asking. If the result also carries a message/key pair, that key is replayed through
        /// ProcessCmdKey, so the handler can chain straight into another shortcut.
        /// </summary>
        private void OnRecipeRequest()
        {
            if (this.RecipeRequest != null)
            {
                RecipeRequestEventArgs e = new RecipeRequestEventArgs();
                this.RecipeRequest(this, e);

                if (e.Result != null)
                {
                    // Raises EraseChequeRequest directly rather than through OnEraseChequeRequest,
                    // so the replacement grid is not cleared here.
                    this.EraseChequeRequest(this, new EraseChequeRequestEventArgs(false));
                    if (e.Result != null && e.Result.Item2 != null)
                    {
                        Message m = e.Result.Item2.Item1;
                        this.ProcessCmdKey(ref m, e.Result.Item2.Item2);
                    }
                }
            }
        }


        protected void FrmSellCheque_Load(object sender, EventArgs e)
        {
            // Skips all runtime setup in the designer, where connections, timers and licensing
            // data would not be available.
            if (Utils.IsDesignMode(this))
                return;

            splitContainer.Panel2Collapsed = true;

            // The comparer compares child objects as well and ignores ObjectDisposedException
            // during comparison. It is stored in the comparer field for use elsewhere in the form.
            ComparisonConfig config = new ComparisonConfig
            {
                CompareChildren = true,
                IgnoreObjectDisposedException = true
            };
            comparer = new CompareLogic(config);

            SetFocusedControl(grdChequeItems);

            ralraRex.Hosts.VersionFile version = ARMCasherLicensedUpdateHostClient2.Instance.Version;
            // The title shows the newest patch number, or the base version when there are no
            // patches. With three patches, Patches[2] is used.
            ralraRex.Hosts.DatedVersionNumber2 datedVersionNumber =
                version.Patches.Length == 0 ? version.Version : version.Patches[version.Patches.Length - 1];
            if (AppConfigurator.EnableProvisorInterface)
            {
                Text = string.Format("АРМ Кассира {0} Рабочее место провизора", datedVersionNumber.VersionNumber);
            }
            else
            {
                Text = "АРМ Кассира " + datedVersionNumber.VersionNumber;
            }

            // The fiscal register name is always appended in brackets after either title variant.
            Text += string.Format(" [{0}]", AppConfigurator.KKMSettings.Name);

            UpdateCurrentUser();

            // The connection info is written only when the status bar has at least two items,
            // since it goes into the second item.
            if (armStatusBar1.Items.Count >= 2)
            {
                var serverConnectionStringInfo = new ConnectionStringInfo(MultiServerBL.ServerConnectionString);
                var clientConnectionStringInfo = new ConnectionStringInfo(MultiServerBL.ClientConnectionString);
                armStatusBar1.Items[1].Text = string.Format("Сервер:{0};     Клиент:{1}",
                    serverConnectionStringInfo, clientConnectionStringInfo);
            }

            ChequeManager.ChequePrinted += ChequeManager_ChequePrinted;
            // Calls the handler once with null arguments right after subscribing, so whatever it
            // refreshes is current before the first cheque is printed.
            ChequeManager_ChequePrinted(null, null);
            DataSyncBL.Instance.SyncInit();
            this.UpdateBonusCurrentUser(DBUtils.IsOnline);

            // Starts the periodic timers once the form is loaded. Nortavel price sync is started
            // only for installations not licensed to Gardelia.
            StartStockSyncTimer();
            StartAccumulationSyncTimer();
            StartGarronexSyncTimer();
            StartDicountSyncTimer();
            StartOFDStatusTimer();
            StartClearReserveTimer();
            if (!AppConfigurator.LicensedToGardelia)
            {
                this.StartNortavelPricesSyncTimer();
            }
        }

        private void DataGridView_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView grid = (DataGridView) sender;

            // Row index -1 (a header row) is ignored. Otherwise the goods-defect shortcut is shown
            // only when the entered item is marked as defective.
            if (e.RowIndex >= 0)
            {
                CHEQUE_ITEM ci = grid.Rows[e.RowIndex].DataBoundItem as CHEQUE_ITEM;
                shortcutGoodsDefect.Visible = ci.IsGoodsDefect;
            }
        }

        /// <summary>
        /// Rebuilds the marketing-action buttons. When called from a non-UI thread, it re-invokes
        /// itself on the UI thread and returns. At most maxDisplay buttons are created, but panel
        /// visibility depends on the full array length: with 5 acts and maxDisplay 3, three buttons
        /// are shown and the panel is visible.
        /// </summary>
        public void InitDiscount2MarketActButtons(Discount2ProgramOnStartup[] acts, int maxDisplay)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new InitDiscount2MarketActButtonsDelegate(this.InitDiscount2MarketActButtons),
                    new object[] {acts, maxDisplay});
                return;
            }

            // Old buttons are removed first, so repeated calls replace the set rather than
            // appending to it.
            this.flpDiscount2MarketActions.Controls.Clear();
            for (int i = 0; i < acts.Length && i < maxDisplay; i++)
            {
                Discount2ProgramOnStartup act = acts[i];
                Button btn = new Button();
                btn.ForeColor = Color.White;
                btn.BackColor = VisualManager.ControlBackColor;
                btn.Font = VisualManager.ControlFont;
                btn.Text = act.Name.ToUpper();
                btn.FlatStyle = FlatStyle.Flat;
                btn.FlatAppearance.BorderSize = 0;
                btn.AutoEllipsis = true;
                btn.MinimumSize = new Size(0, 18);
                btn.Size = new Size(250, 40);
                btn.BackgroundImage = imageList.Images[4];
                btn.BackgroundImageLayout = ImageLayout.Stretch;
                // The act is stored in Tag so the click handler can find it from the button.
                btn.Tag = act;

                btn.Click += OnDiscount2MarketActShowAct;

                this.flpDiscount2MarketActions.BorderStyle = BorderStyle.None;
                this.flpDiscount2MarketActions.Controls.Add(btn);
            }

            this.panelDiscount2MarketActions.Visible = acts.Length > 0;
        }

        /// <summary>
        /// Forwards a marketing-action button click with the button itself as sender, so
        /// subscribers can read the act from its Tag.
        /// </summary>
        private void OnDiscount2MarketActShowAct(object sender, EventArgs e)
        {
            if (this.Discount2MarketActClickEvent != null)
                this.Discount2MarketActClickEvent(sender, e);
        }

        private void OnActiveDiscountsRequest()
        {
            if (ActiveDiscountsRequest != null)
                ActiveDiscountsRequest(this, EventArgs.Empty);
        }
    }
}
