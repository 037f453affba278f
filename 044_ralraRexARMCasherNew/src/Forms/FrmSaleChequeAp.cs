/*
 * Extends the base sale-cheque window with pharmacy-specific search filters, keyboard shortcuts, a
 * cheque rating display, stock-robot unload indicators and internet-order indication. The
 * constructor builds the shortcut tooltip panel and wires the search box, the cheque-item grid,
 * the cash-session-open event and the user-change event. Most shortcuts handled in ProcessCmdKey
 * either flip a flag on the ucFilterAp1 filter control or raise a public event for an outside
 * handler. The filter flags are read back whenever lot-search arguments are built, so they shape
 * every later search. The role check IsGspoOrAdmin decides the Shift+F11 shortcut at construction
 * and the grid menu-item setting at load and on each user change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessLogic.Events;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Controls;
using static ralraRex.ARMCasherNew.Controls.ARMShotcutTooltipPanel;
using ralraRex.ARMCasherNew.Notifications;
using ralraRex.ARMCasherNew.Presenter;
using ralraRex.ARMCasherNew.View;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Controls;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMUtils;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.StockRobot;
using BusinessLogicEvents = ralraRex.ARMCasher.BusinessLogic.Events.BusinessLogicEvents;

namespace ralraRex.ARMCasherNew.Forms
{
    public class FrmSaleChequeAp : FrmSaleCheque
    {
        /// <summary>
        /// Built at the end of the constructor and handed to the internet-order indication manager
        /// in OnLoad, so it must exist before OnLoad runs.
        /// </summary>
        private NotificationManager _notificationManager;
        /// <summary>
        /// Stays null unless OnLoad finds an alarm or poll interval above zero and the Loyalty
        /// module licensed; Dispose checks for null before unhooking it.
        /// </summary>
        private InternetOrderIndicationManager _internetOrderIndicationManager;

        private delegate void DeviceConnectedDelegate(object sender, EventArgs e);
        private delegate void DeviceDisconnectedDelegate(object sender, EventArgs e);

        /// <summary>
        /// Вызывается по нажатию Shift+F11 - оплата по безналу без эквайринга
        /// </summary>
        public event EventHandler NoCashPaymentWithoutAcquiringRequest;

        /// <summary>
        /// Holds the search flags (extended search, recipe, LS, PF, ordinary search) that the Ctrl
        /// shortcuts toggle and that both lot-search argument builders copy into
        /// LotSearchingApEventArgs.
        /// </summary>
        private UCFilterAp ucFilterAp1;
        private ARMLabel armLabel2;
        private ARMLabel armLabel3;
        private ARMLabel armLabel5;
        private ARMLabel armLabel4;
        private ARMLabel armLabel7;
        private ARMLabel armLabel6;
        private ARMLabel armLabel8;
        private ARMLabel lblRatingValue;
        /// <summary>
        /// The express status label and picture box are passed to the indication manager, which
        /// drives them; the label starts hidden.
        /// </summary>
        private ARMLabel lblExpressStatus;
        private PictureBox pbExpressStatus;
        private IContainer components;

        /// <summary>
        /// Событие когда фильтр изменился
        /// </summary>
        public event TextFilterEventHandler SearchingMaskChanged;
        
        /// <summary>
        /// Raised by Ctrl+F5 and when the indication manager asks to show the internet-order form;
        /// it is raised with null event arguments.
        /// </summary>
        public event ShowInternetOrdersRequestEventHandler ShowInternetOrdersRequest;
        
        public event EventHandler ShowGoodsRetailRecipeRequest;
        
        public event EventHandler EnterLegalEntityInfoRequest;

        public event EventHandler TakeSurveyEvent;

        /// <summary>
        /// Forwards straight to the filter control, so setting it here has the same effect as the
        /// Ctrl+R toggle.
        /// </summary>
        public bool RecipeExistance
        {
            get { return ucFilterAp1.RecipeExistance; }
            set { ucFilterAp1.RecipeExistance = value; }
        }

        /// <summary>
        /// Assigning Mask writes txtSearch.Text, so the TextChanged handler attached in the
        /// constructor raises SearchingMaskChanged just as typing would.
        /// </summary>
        public string Mask
        {
            get { return txtSearch.Text; }
            set { txtSearch.Text = value; }
        }

        /// <summary>
        /// Outside design mode the marketing panel and current-user display are hidden. The tooltip
        /// panel changes that follow only run outside design mode and only with the Loyalty
        /// licence, except the Ctrl+F5 item, which is always inserted first.
        /// </summary>
        public FrmSaleChequeAp()
        {
            InitializeComponent();
            if (!ralraRex.MetaData.Core.Utils.IsDesignMode(this))
            {
                HideMarketingPanel();
                HideCurrentUser();
            }

            linkLabelIndicators.Visible = false;

            grdChequeItems.Mnemocode = "AP_CHEQUE_ITEM_SALE_CHEQUE";
            // Keeps the KIZ grid in step with the selected cheque item whenever the grid's current
            // row moves.
            grdChequeItems.BindingSource.CurrentChanged += grdChequeItems_BindingSource_CurrentChanged;

            armLabel8.ForeColor = VisualManager.ForeColor;
            lblRatingValue.ForeColor = VisualManager.ForeColor;
            ucFilterAp1.ForeColor = VisualManager.ForeColor;
            txtSearch.TextChanged += TxtSearchTextChanged;
            stpMain.Items.Insert(0, new ARMShotcutTooltipPanelItem(Keys.Control, Keys.F5, "Интернет-заказы", Style));

            BusinessLogicEvents.Instance.OpenCashSessionStart += OpenCashSessionStart;
            ArmSecurityManager.UserChanged += OnUserChanged;

            if (!ralraRex.MetaData.Core.Utils.IsDesignMode(this) && LicenseChecker.TryModuleLicensed(LicensedModules.Loyalty))
            {
                // Inserted at index 1, right after the Ctrl+F5 item placed at index 0 above.
                stpMain.Items.Insert(1, new ARMShotcutTooltipPanelItem(Keys.None, Keys.F2 | Keys.Alt, "ДЛС", Style));
                stpMain.Items.RemoveAll(x => x.Modifier == Keys.Shift && x.Key == Keys.F6);
                // First requires the inherited panel to already hold a plain F9 item, as the
                // Ctrl+F11 lookup below does; if either is missing the constructor throws
                // InvalidOperationException.
                stpMain.Items.First(x => x.Modifier == Keys.None && x.Key == Keys.F9).Tooltip = "Безнал";
                // The Shift+F11 item is shown when acquiring is disabled or the current user is
                // GSPO or an administrator; otherwise it is removed. This is decided once, from
                // the user logged in when the form is built, and is not redone in OnUserChanged.
                if (!AppConfigurator.EnableAcquiring || IsGspoOrAdmin())
                {
                    var operCardKey = stpMain.Items.FirstOrDefault(x => x.Modifier == Keys.Shift && x.Key == Keys.F11);
                    if (operCardKey == null)
                    {
                        operCardKey = new ARMShotcutTooltipPanelItem(Keys.Shift, Keys.F11, "", this.Style);
                        stpMain.Items.Add(operCardKey);
                    }
                    operCardKey.Tooltip = "Оплата по безналу";
                    operCardKey.TooltipShort = operCardKey.Tooltip;
                }
                else
                {
                    stpMain.Items.RemoveAll(x => x.Modifier == Keys.Shift && x.Key == Keys.F11);
                }
                var discountCardKey = stpMain.Items.First(x => x.Modifier == Keys.Control && x.Key == Keys.F11);
                discountCardKey.Tooltip = "Льгота";
                discountCardKey.TooltipShort = discountCardKey.Tooltip;


                
                // Юр.лицо
                var tModifier1 = Keys.Alt;
                // The Alt+F12 item is reused if the base panel already has one, otherwise created,
                // so the item is never added twice.
                var tKey1 = Keys.F12;
                var legalInfoKey = stpMain.Items.FirstOrDefault(x => x.Modifier == tModifier1 && x.Key == tKey1);
                if (legalInfoKey == null)
                {
                    legalInfoKey = new ARMShotcutTooltipPanelItem(tModifier1, tKey1, "", this.Style);
                    stpMain.Items.Add(legalInfoKey);
                }
                legalInfoKey.Tooltip =  "Юр.лицо";
                legalInfoKey.TooltipShort = legalInfoKey.Tooltip;

            stpMain.Items.Add(new ARMShotcutTooltipPanelItem(Keys.Shift, Keys.S, "Пройти опрос", this.Style));

                ucFilterAp1.HideOrdinarySearchForGardelia();
            }

            // Created after the shortcut setup so that OnLoad can pass it to the indication
            // manager.
            _notificationManager = new NotificationManager(this);
        }

        private void grdChequeItems_BindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // The handler detaches itself while it runs and reattaches afterwards, so a row change
            // caused while the KIZ grid is updated does not re-enter it.
            grdChequeItems.BindingSource.CurrentChanged -= grdChequeItems_BindingSource_CurrentChanged;

            // An empty binding source gives null, which clears the KIZ grid; a current object of
            // another type also gives null through the as cast.
            var item = (grdChequeItems.BindingSource.Count > 0 ? grdChequeItems.BindingSource.Current as ARMCasher.BusinessObjects.CHEQUE_ITEM : null);
            ucKizGrid.SetChequeItem(item);

            grdChequeItems.BindingSource.CurrentChanged += grdChequeItems_BindingSource_CurrentChanged;
        }

        /// <summary>
        /// After the base clear, ordinary search is switched off, so the next search runs without
        /// it unless Ctrl+O turns it back on.
        /// </summary>
        public override void ClearSearch()
        {
            base.ClearSearch();
            if (ucFilterAp1.IsOrdinarySearch)
            {
                ucFilterAp1.IsOrdinarySearch = false;
            }
        }

        /// <summary>
        /// Wraps the base arguments in LotSearchingApEventArgs with the filter flags. The
        /// ordinary-search flag is passed only when the filter allows ordinary search, otherwise
        /// false, so a stale flag cannot take effect.
        /// </summary>
        public override LotSearchingEventArgs GetDefaultLotSearchingArgs(bool isDiscountCard,
            bool setFocusOnAnalog, bool showEmpty = true)
        {
            LotSearchingEventArgs args = base.GetDefaultLotSearchingArgs(isDiscountCard, setFocusOnAnalog);
            return new LotSearchingApEventArgs(
                args,
                ucFilterAp1.IsExtSearch,
                ucFilterAp1.RecipeExistance,
                ucFilterAp1.IsLs,
                ucFilterAp1.IsPf,
                showEmpty,
                ucFilterAp1.IsAllowOrdinarySearch() ? ucFilterAp1.IsOrdinarySearch : false);
        }

        /// <summary>
        /// Runs when a cash session opens, and only online. If unprocessed expired documents exist
        /// and the presenter says the workstation must be banned, the forming cheque is deleted and
        /// the process is killed at once, so nothing after this point runs. Any exception is logged
        /// three times (message with context, bare message, full text) and the session opening
        /// continues.
        /// </summary>
        private void OpenCashSessionStart(object sender, ArmBusinessEventArgs e)
        {
            if (DBUtils.IsOffline) return;

            try
            {
                var auditBL = new AUDIT_BL();
                var docs = auditBL.GetUnprocExpiredDocuments();
                var parameters = auditBL.GetAlarmOfUnprocDocumentsSettings();

                if (docs.Count > 0)
                {
                    using (var p = new UnprocExpiredDocumentListPresenter(new FrmUnprocExpiredDocumentList()))
                    {
                        if (p.IsARMAppNeedToBan())
                        {
                            CHEQUE_BL.DeleteFormingCheque();
                            Process.GetCurrentProcess().Kill();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ARMLogger.Error($"Не удалось получить список необработанных документов: {ex.Message}");
                ARMLogger.Error(ex.Message);
                ARMLogger.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Raised only when there is a subscriber; Shift+F11 triggers it.
        /// </summary>
        private void OnNoCashPaymentWithoutAcquiringRequest()
        {
            if (NoCashPaymentWithoutAcquiringRequest != null)
                NoCashPaymentWithoutAcquiringRequest(this, EventArgs.Empty);
        }

        /// <summary>
        /// The indication manager is built before base.OnLoad, when either the new-order alarm
        /// setting or the express poll interval is above zero and Loyalty is licensed. Its Init
        /// follows the ShowInternetOrderForm subscription, so no early request is lost.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (AppConfigurator.AlarmCashierAboutNewInternetOrders > 0 ||
                AppConfigurator.ExpressOrderNotificationSettings.PollTimerMinutes > 0)
            {
                if (LicenseChecker.TryModuleLicensed(LicensedModules.Loyalty))
                {
                    _internetOrderIndicationManager = new InternetOrderIndicationManager(
                        InternetOrderIndication, _notificationManager, lblExpressStatus, pbExpressStatus, imageList);
                    _internetOrderIndicationManager.ShowInternetOrderForm += InternetOrderIndicationManagerOnShowInternetOrderForm;
                    _internetOrderIndicationManager.Init();
                }
            }

            base.OnLoad(e);

            // Всегда этим кнопкам ставить visible.Enabled - тру потому что теперь кнопка становится активной\неактивной в зависимости от прав
            SetVisibilityMenuItemEnabled(IsGspoOrAdmin());
        }

        /// <summary>
        /// The indication manager is unhooked and disposed whatever the disposing flag is; designer
        /// components are disposed only when disposing is true. The UserChanged handler is removed
        /// after base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_internetOrderIndicationManager != null)
            {
                _internetOrderIndicationManager.ShowInternetOrderForm -= InternetOrderIndicationManagerOnShowInternetOrderForm;
                _internetOrderIndicationManager.Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);

            ArmSecurityManager.UserChanged -= OnUserChanged;
        }

        /// <summary>
        /// Without the Loyalty licence the grid's menu-item visibility setting is always enabled;
        /// with it, only GSPO users and administrators get it.
        /// </summary>
        private void SetVisibilityMenuItemEnabled(bool isGspoOrAdmin)
        {
            grdChequeItems.MenuItemVisibilitySettings.Enabled = true;
            if(!LicenseChecker.TryModuleLicensed(LicensedModules.Loyalty)) return;

            grdChequeItems.MenuItemVisibilitySettings.Enabled = isGspoOrAdmin;
        }

        private void OnUserChanged(object sender, UserChangedEvent e)
        {
            SetVisibilityMenuItemEnabled(IsGspoOrAdmin());
        }

        private void OnSearchingMaskChanged()
        {
            if (SearchingMaskChanged != null)
            {
                SearchingMaskChanged(this, new TextFilterEventArgs(txtSearch.Text));
            }
        }

        void TxtSearchTextChanged(object sender, EventArgs e)
        {
            this.OnSearchingMaskChanged();
        }

        /// <summary>
        /// keyData &amp; Keys.KeyCode strips the modifier bits, so each branch below matches one
        /// exact modifier set (Shift only, Ctrl only, Alt only, none). Shortcuts fire only when no
        /// flyout panel is open and the keys aren't coming from a keyboard scanner; any other key,
        /// or a blocked one, goes to base.ProcessCmdKey. A handled key returns true, which stops
        /// further processing even when the action does nothing, such as Shift+L with no current
        /// row or Ctrl+O when ordinary search is not allowed.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            Keys key = (keyData & Keys.KeyCode);

            bool isMenuVisible = (this.GetFlyoutPanelOperation() == FlyoutPanelOperation.None);
            if (keyData.HasFlag(Keys.Shift) && !keyData.HasFlag(Keys.Control) && !keyData.HasFlag(Keys.Alt))
            {
                if (isMenuVisible && !KeyboardScannerInput)
                {
                    switch (key)
                    {
                        case Keys.L:
                            if (grdChequeItems.BindingSource.Current != null)
                            {
                                OnShowLotoRequest();
                            }
                            return true;
                        case Keys.S:
                            TakeSurvey();
                            return true;
                        case Keys.F11:
                            // Оплата по безналу без эквайринга
                            OnNoCashPaymentWithoutAcquiringRequest();
                            return true;
                    }
                }
            }
            else if (keyData.HasFlag(Keys.Control) && !keyData.HasFlag(Keys.Shift) && !keyData.HasFlag(Keys.Alt))
            {
                if (isMenuVisible && !KeyboardScannerInput)
                {
                    switch (key)
                    {
                        case Keys.A:
                            {
                                OnCancelOrders();
                                return true;
                            }
                        case Keys.E:
                            {
                                ucFilterAp1.IsExtSearch = !ucFilterAp1.IsExtSearch;
                                return true;
                            }
                        case Keys.F:
                            OnShowGoodsRetailRecipeRequest();
                            return true;
                        case Keys.F5:
                            // #768242. ARM - Реализовать индикацию "Новые интернет-заказы" 
                            // #731757. ARM - Доработать окно со списком интернет-заказов
                            OnShowInternetOrdersRequest();
                            return true;
                        case Keys.L:
                            {
                                ucFilterAp1.IsLs = !ucFilterAp1.IsLs;
                                return true;
                            }
                        case Keys.P:
                            {
                                ucFilterAp1.IsPf = !ucFilterAp1.IsPf;
                                return true;
                            }
                        case Keys.R:
                            {
                                ucFilterAp1.RecipeExistance = !ucFilterAp1.RecipeExistance;
                                return true;
                            }
                        case Keys.O:
                            {
                                if(ucFilterAp1.IsAllowOrdinarySearch())
                                    ucFilterAp1.IsOrdinarySearch = !ucFilterAp1.IsOrdinarySearch;
                                return true;
                            }
                        case Keys.F9:
                            {
                                // печать всегда обычного чека
                                OnPrintChequeRequest(true, true, false, false);
                                return true;
                            }
                        case Keys.U:
                            {
                                OnShowLoyaltyProgramMemberInfoUpdateRequest();
                                return true;
                            }
                    }
                }
            }
            else if (keyData.HasFlag(Keys.Alt) && !keyData.HasFlag(Keys.Shift) && !keyData.HasFlag(Keys.Control))
            {
                if (isMenuVisible && !KeyboardScannerInput)
                {
                    switch (key)
                    {
                        case Keys.F12:
                            {
                                OnEnterLegalEntityInfoRequest();
                                return true;
                            }
                    }
                }
            }
            else if (!keyData.HasFlag(Keys.Control) && !keyData.HasFlag(Keys.Shift) && !keyData.HasFlag(Keys.Alt))
            {
                if (isMenuVisible && !KeyboardScannerInput)
                {
                    switch (key)
                    {
                        case Keys.F10:
                            // #762011. ARM. Создать UI управления ДК.
                            OnShowDiscountCardsRequest();
                            return true;
                    }
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnShowGoodsRetailRecipeRequest()
        {
            if (ShowGoodsRetailRecipeRequest != null)
                ShowGoodsRetailRecipeRequest(this, EventArgs.Empty);
        }

        /// <summary>
        /// If the cheque's OFD permission is still unset and electronic receipts take priority, a
        /// digital-cheque request is raised first; printing is requested either way with the F9
        /// flag set.
        /// </summary>
        protected override void OnPressKeyF9()
        {
            if (currentCheque != null)
            {
                if (!currentCheque.OFD_PERMISSION.HasValue && AppConfigurator.ElectronicReceiptsPriority)
                {
                    OnDigitalChequeRequestX();
                }
            }
            OnPrintChequeRequest(false, false, true, true);
        }

        /// <summary>
        /// Same digital-cheque step as F9, then printing is requested with the F11 flag set.
        /// </summary>
        protected override void OnPressKeyF11()
        {
            if (currentCheque != null)
            {
                if (!currentCheque.OFD_PERMISSION.HasValue && AppConfigurator.ElectronicReceiptsPriority)
                {
                    OnDigitalChequeRequestX();
                }
            }
            OnPrintChequeRequest(true, false, false, true); 
        }
        

        /// <summary>
        /// Builds the same kind of arguments as GetDefaultLotSearchingArgs from the base lot-search
        /// arguments. The ordinary-search flag again falls back to false when the filter disallows
        /// ordinary search.
        /// </summary>
        protected override LotSearchingEventArgs GetLotSearchingEventArgs(bool isDiscountCard,
            bool setFocusOnAnalog = false, bool showEmpty = true)
        {
            LotSearchingEventArgs args = base.GetLotSearchingEventArgs(isDiscountCard, setFocusOnAnalog);
            return new LotSearchingApEventArgs(
                args, ucFilterAp1.IsExtSearch, RecipeExistance, ucFilterAp1.IsLs, ucFilterAp1.IsPf, 
                ucFilterAp1.IsAllowOrdinarySearch() ? ucFilterAp1.IsOrdinarySearch : false, showEmpty);
        }

        private void OnShowInternetOrdersRequest()
        {
            if (ShowInternetOrdersRequest != null)
            {
                ShowInternetOrdersRequest(this, null);
            }
        }

        protected void OnEnterLegalEntityInfoRequest()
        {
            if (EnterLegalEntityInfoRequest != null)
                EnterLegalEntityInfoRequest(this, EventArgs.Empty);
        }

        /// <summary>
        /// After the base fills the common fields, this stops when the queue holds no cheque.
        /// Otherwise it shows the rating with two decimals ("#0.00": 3.456 gives 3.46, 0 gives 0
        /// and two zeros with the culture's separator). Robot unload indicators are updated only
        /// online; they show when any cheque item comes from a stock-robot store.
        /// </summary>
        protected override void Object2Control(RefreshMainViewEventArgs e)
        {
            base.Object2Control(e);

            if (e.ChequeQueueInfo.Cheque == null) return;

            // Установить текст рейтинга
            lblRatingValue.Text = e.ChequeQueueInfo.Cheque.RATING.ToString("#0.00");

            bool isStockRobotCheque = false;
            if (DBUtils.IsOnline)
            {
                isStockRobotCheque = e.ChequeQueueInfo.Cheque.CHEQUE_ITEMS.Any(item => RobotManager.Instance.IsStockRobot(item.ID_STORE));
                animatedThrobber.Visible = false; //Всегда присутствует на панели, скрываем при показе этой
                ArmRobotBL.RefreshUnloadState(e.ChequeQueueInfo.Cheque);
                if (isStockRobotCheque)
                {
                    pbUnloadRobot.Visible = true;
                    lblRobotUnloadState.Visible = true;
                    SetCurrectUnloadState(e.ChequeQueueInfo.Cheque);
                }
                else
                {
                    pbUnloadRobot.Visible = false;
                    lblRobotUnloadState.Visible = false;
                }
            }
        }

        /// <summary>
        /// Loads the current global user's role links, then loads each role in turn and compares
        /// its name in lower case, stopping at the first match. Failing that, a user named
        /// "администратор" in any letter case, or one flagged as admin, also counts.
        /// </summary>
        private bool IsGspoOrAdmin()
        {
            // Вроде в документации было написано что должно быть только GSPO, но оказалось что и не GSPO могут распознать карту, а также admin
            var listUser2Roles = SecurityContextEx.Context.SecurityProvider.User2RoleByUser(SecurityContextEx.Context.User.Id_user_global);
            bool hasGSPORole = false;
            foreach (User2Role u2r in listUser2Roles)
            {
                var role = SecurityContextEx.Context.SecurityProvider.RoleLoad(u2r.Id_role);
                if(role.Name.ToLower() == "гспо")
                {
                    hasGSPORole = true;
                    break;
                }
            }
            if (hasGSPORole) return true;

            if(ArmSecurityManager.CurrentUserName.ToLower() == "администратор") return true;
            if(ArmSecurityManager.CurrentUserIsAdmin) return true;

            return false;
        }

        /// <summary>
        /// Routes the indication manager's request through the same path as the Ctrl+F5 shortcut.
        /// </summary>
        private void InternetOrderIndicationManagerOnShowInternetOrderForm(object sender, EventArgs eventArgs)
        {
            OnShowInternetOrdersRequest();
        }

        /// <summary>
        /// Shows or hides every grid column bound to TAX_RATE or FULL_SUMM, matched by
        /// DataPropertyName rather than column name; other columns are untouched.
        /// </summary>
        internal void TurnPrepaymentColumns(bool show)
        {
            var columnNames = new List<string> { "TAX_RATE", "FULL_SUMM" };
            foreach (DataGridViewColumn column in grdChequeItems.DataGridView.Columns)
            {
                if (columnNames.Contains(column.DataPropertyName))
                    column.Visible = show;
            }
        }

        /// <summary>
        /// Triggered by Shift+S; the event is invoked directly, with no subscriber check.
        /// </summary>
        private void TakeSurvey()
        {
            TakeSurveyEvent.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Designer layout: adds the filter control and express status controls to the inherited
        /// search panel, and the rating caption and value to the summary panel. It also moves and
        /// resizes inherited controls. Each SetChildIndex(…, 0) call brings a control to the front,
        /// so the last one called sits on top.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmSaleChequeAp));
            this.ucFilterAp1 = new UCFilterAp();
            this.armLabel4 = new ARMLabel();
            this.armLabel2 = new ARMLabel();
            this.armLabel3 = new ARMLabel();
            this.armLabel5 = new ARMLabel();
            this.armLabel7 = new ARMLabel();
            this.armLabel6 = new ARMLabel();
            this.armLabel8 = new ARMLabel();
            this.lblRatingValue = new ARMLabel();
            this.pbExpressStatus = new PictureBox();
            this.lblExpressStatus = new ARMLabel();
            ((ISupportInitialize)(this._alarmInternetOrdersTimer)).BeginInit();
            ((ISupportInitialize)(this.pictureBox)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelSearch.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panelDiscountCardInfo.SuspendLayout();
            this.panelDiscount2MarketActions.SuspendLayout();
            ((ISupportInitialize)(this.pbRobotConnected)).BeginInit();
            ((ISupportInitialize)(this.pbUnloadRobot)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxSecondMonitor)).BeginInit();
            ((ISupportInitialize)(this.pbExpressStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // _alarmInternetOrdersTimer
            // 
            this._alarmInternetOrdersTimer.Enabled = false;
            // 
            // txtSearch
            // 
            this.txtSearch.Location = new Point(59, 5);
            this.txtSearch.Size = new Size(549, 26);
            // 
            // labelSearch
            // 
            this.labelSearch.ForeColor = Color.Black;
            // 
            // pictureBox
            // 
            this.pictureBox.Location = new Point(622, 86);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "подключен.png");
            this.imageList.Images.SetKeyName(1, "не подключен.png");
            this.imageList.Images.SetKeyName(2, "отсоединен.png");
            this.imageList.Images.SetKeyName(3, "локальное_подключение.png");
            this.imageList.Images.SetKeyName(4, "акции.png");
            // 
            // lblOnlineState
            // 
            this.lblOnlineState.Location = new Point(642, 86);
            // 
            // panel2
            // 
            this.panel2.Size = new Size(1244, 374);
            // 
            // panel1
            // 
            this.panel1.Location = new Point(0, 374);
            // 
            // panelSearch
            // 
            this.panelSearch.Controls.Add(this.lblExpressStatus);
            this.panelSearch.Controls.Add(this.pbExpressStatus);
            this.panelSearch.Controls.Add(this.ucFilterAp1);
            this.panelSearch.Controls.SetChildIndex(this.panelLogo, 0);
            this.panelSearch.Controls.SetChildIndex(this.linkLabelIndicators, 0);
            this.panelSearch.Controls.SetChildIndex(this.labelOFDStatus, 0);
            this.panelSearch.Controls.SetChildIndex(this.lblOnlineState, 0);
            this.panelSearch.Controls.SetChildIndex(this.labelSearch, 0);
            this.panelSearch.Controls.SetChildIndex(this.txtSearch, 0);
            this.panelSearch.Controls.SetChildIndex(this.pictureBox, 0);
            this.panelSearch.Controls.SetChildIndex(this.pbUnloadRobot, 0);
            this.panelSearch.Controls.SetChildIndex(this.animatedThrobber, 0);
            this.panelSearch.Controls.SetChildIndex(this.lblRobotState, 0);
            this.panelSearch.Controls.SetChildIndex(this.pbRobotConnected, 0);
            this.panelSearch.Controls.SetChildIndex(this.lblRobotUnloadState, 0);
            this.panelSearch.Controls.SetChildIndex(this.lblSecondMonitor, 0);
            this.panelSearch.Controls.SetChildIndex(this.pictureBoxSecondMonitor, 0);
            this.panelSearch.Controls.SetChildIndex(this.ucFilterAp1, 0);
            this.panelSearch.Controls.SetChildIndex(this.pbExpressStatus, 0);
            this.panelSearch.Controls.SetChildIndex(this.lblExpressStatus, 0);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lblRatingValue);
            this.panel4.Controls.Add(this.armLabel8);
            this.panel4.Size = new Size(640, 132);
            this.panel4.Controls.SetChildIndex(this.lblSummary, 0);
            this.panel4.Controls.SetChildIndex(this.armLabel8, 0);
            this.panel4.Controls.SetChildIndex(this.panelPrevChequeInfo, 0);
            this.panel4.Controls.SetChildIndex(this.panelDiscountCardInfo, 0);
            this.panel4.Controls.SetChildIndex(this.lblGoodsNameCount, 0);
            this.panel4.Controls.SetChildIndex(this.lblUnitCount, 0);
            this.panel4.Controls.SetChildIndex(this.lblSumDiscount, 0);
            this.panel4.Controls.SetChildIndex(this.lblRatingValue, 0);
            this.panel4.Controls.SetChildIndex(this.lblSumDiscountValue, 0);
            this.panel4.Controls.SetChildIndex(this.lblUnitCountValue, 0);
            this.panel4.Controls.SetChildIndex(this.lblGoodsNameCountValue, 0);
            // 
            // labelOFDStatus
            // 
            this.labelOFDStatus.Location = new Point(836, 84);
            // 
            // lblSummary
            // 
            this.lblSummary.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.lblSummary.Location = new Point(3, 11);
            this.lblSummary.Size = new Size(116, 16);
            this.lblSummary.Text = "ИТОГО ПО ЧЕКУ:";
            this.lblSummary.Visible = true;
            // 
            // lblGoodsNameCountValue
            // 
            this.lblGoodsNameCountValue.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.lblGoodsNameCountValue.ForeColor = SystemColors.ControlText;
            this.lblGoodsNameCountValue.Location = new Point(187, 11);
            this.lblGoodsNameCountValue.Size = new Size(15, 16);
            // 
            // lblSumDiscountValue
            // 
            this.lblSumDiscountValue.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.lblSumDiscountValue.ForeColor = SystemColors.ControlText;
            this.lblSumDiscountValue.Location = new Point(443, 11);
            this.lblSumDiscountValue.Size = new Size(33, 16);
            // 
            // lblSumDiscount
            // 
            this.lblSumDiscount.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.lblSumDiscount.ForeColor = SystemColors.ControlText;
            this.lblSumDiscount.Location = new Point(331, 11);
            this.lblSumDiscount.Size = new Size(116, 16);
            // 
            // lblUnitCountValue
            // 
            this.lblUnitCountValue.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.lblUnitCountValue.ForeColor = SystemColors.ControlText;
            this.lblUnitCountValue.Location = new Point(291, 11);
            this.lblUnitCountValue.Size = new Size(15, 16);
            // 
            // lblUnitCount
            // 
            this.lblUnitCount.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.lblUnitCount.ForeColor = SystemColors.ControlText;
            this.lblUnitCount.Location = new Point(228, 11);
            this.lblUnitCount.Size = new Size(67, 16);
            // 
            // lblGoodsNameCount
            // 
            this.lblGoodsNameCount.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.lblGoodsNameCount.ForeColor = SystemColors.ControlText;
            this.lblGoodsNameCount.Location = new Point(115, 11);
            this.lblGoodsNameCount.Size = new Size(76, 16);
            // 
            // panelDiscountCardInfo
            // 
            this.panelDiscountCardInfo.Controls.Add(this.armLabel2);
            this.panelDiscountCardInfo.Controls.Add(this.armLabel6);
            this.panelDiscountCardInfo.Controls.Add(this.armLabel7);
            this.panelDiscountCardInfo.Controls.Add(this.armLabel5);
            this.panelDiscountCardInfo.Controls.Add(this.armLabel3);
            this.panelDiscountCardInfo.Controls.Add(this.armLabel4);
            this.panelDiscountCardInfo.Controls.SetChildIndex(this.label2, 0);
            this.panelDiscountCardInfo.Controls.SetChildIndex(this.armLabel4, 0);
            this.panelDiscountCardInfo.Controls.SetChildIndex(this.armLabel3, 0);
            this.panelDiscountCardInfo.Controls.SetChildIndex(this.armLabel5, 0);
            this.panelDiscountCardInfo.Controls.SetChildIndex(this.armLabel7, 0);
            this.panelDiscountCardInfo.Controls.SetChildIndex(this.armLabel6, 0);
            this.panelDiscountCardInfo.Controls.SetChildIndex(this.armLabel2, 0);
            this.panelDiscountCardInfo.Controls.SetChildIndex(this.lstDiscount, 0);
            // 
            // pbRobotConnected
            // 
            this.pbRobotConnected.Location = new Point(622, 63);
            // 
            // lblRobotState
            // 
            this.lblRobotState.Location = new Point(642, 63);
            // 
            // InternetOrderIndication
            // 
            this.InternetOrderIndication.Location = new Point(1118, 0);
            this.InternetOrderIndication.Size = new Size(126, 132);
            // 
            // panel5
            // 
            this.panel5.Location = new Point(640, 0);
            this.panel5.Size = new Size(604, 132);
            // 
            // pictureBoxSecondMonitor
            // 
            this.pictureBoxSecondMonitor.Location = new Point(993, 62);
            // 
            // lblSecondMonitor
            // 
            this.lblSecondMonitor.Location = new Point(1013, 62);
            // 
            // ucFilterAp1
            // 
            this.ucFilterAp1.ForeColor = Color.FromArgb(0, 77, 117);
            this.ucFilterAp1.IsExtSearch = false;
            this.ucFilterAp1.IsLs = false;
            this.ucFilterAp1.IsOrdinarySearch = false;
            this.ucFilterAp1.IsPf = false;
            this.ucFilterAp1.Location = new Point(618, 0);
            this.ucFilterAp1.Margin = new Padding(2, 3, 2, 3);
            this.ucFilterAp1.Name = "ucFilterAp1";
            this.ucFilterAp1.RecipeExistance = false;
            this.ucFilterAp1.Size = new Size(258, 60);
            this.ucFilterAp1.TabIndex = 21;
            // 
            // armLabel4
            // 
            this.armLabel4.AutoSize = true;
            this.armLabel4.CharacterCasing = CharacterCasing.Normal;
            this.armLabel4.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.armLabel4.Location = new Point(142, 73);
            this.armLabel4.Name = "armLabel4";
            this.armLabel4.Size = new Size(36, 14);
            this.armLabel4.TabIndex = 25;
            this.armLabel4.Text = "3-ФТГ";
            // 
            // armLabel2
            // 
            this.armLabel2.AutoSize = true;
            this.armLabel2.CharacterCasing = CharacterCasing.Normal;
            this.armLabel2.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.armLabel2.Location = new Point(3, 73);
            this.armLabel2.Name = "armLabel2";
            this.armLabel2.Size = new Size(58, 14);
            this.armLabel2.TabIndex = 26;
            this.armLabel2.Text = "1-наимен.";
            // 
            // armLabel3
            // 
            this.armLabel3.AutoSize = true;
            this.armLabel3.CharacterCasing = CharacterCasing.Normal;
            this.armLabel3.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.armLabel3.Location = new Point(68, 73);
            this.armLabel3.Name = "armLabel3";
            this.armLabel3.Size = new Size(68, 14);
            this.armLabel3.TabIndex = 27;
            this.armLabel3.Text = "2-категория";
            // 
            // armLabel5
            // 
            this.armLabel5.AutoSize = true;
            this.armLabel5.CharacterCasing = CharacterCasing.Normal;
            this.armLabel5.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.armLabel5.Location = new Point(184, 73);
            this.armLabel5.Name = "armLabel5";
            this.armLabel5.Size = new Size(65, 14);
            this.armLabel5.TabIndex = 22;
            this.armLabel5.Text = "4-описание";
            // 
            // armLabel7
            // 
            this.armLabel7.AutoSize = true;
            this.armLabel7.CharacterCasing = CharacterCasing.Normal;
            this.armLabel7.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.armLabel7.Location = new Point(435, 73);
            this.armLabel7.Name = "armLabel7";
            this.armLabel7.Size = new Size(95, 14);
            this.armLabel7.TabIndex = 23;
            this.armLabel7.Text = "6-производитель";
            // 
            // armLabel6
            // 
            this.armLabel6.AutoSize = true;
            this.armLabel6.CharacterCasing = CharacterCasing.Normal;
            this.armLabel6.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.armLabel6.Location = new Point(256, 73);
            this.armLabel6.Name = "armLabel6";
            this.armLabel6.Size = new Size(171, 14);
            this.armLabel6.TabIndex = 24;
            this.armLabel6.Text = "5-МНН (ЛС) или Торг. марка (ПФ)";
            // 
            // armLabel8
            // 
            this.armLabel8.AutoSize = true;
            this.armLabel8.CharacterCasing = CharacterCasing.Upper;
            this.armLabel8.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.armLabel8.ForeColor = SystemColors.ControlText;
            this.armLabel8.Location = new Point(511, 11);
            this.armLabel8.Name = "armLabel8";
            this.armLabel8.Size = new Size(71, 16);
            this.armLabel8.TabIndex = 28;
            this.armLabel8.Text = "РЕЙТИНГ:";
            // 
            // lblRatingValue
            // 
            this.lblRatingValue.AutoSize = true;
            this.lblRatingValue.CharacterCasing = CharacterCasing.Upper;
            this.lblRatingValue.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.lblRatingValue.ForeColor = SystemColors.ControlText;
            this.lblRatingValue.Location = new Point(578, 11);
            this.lblRatingValue.Name = "lblRatingValue";
            this.lblRatingValue.Size = new Size(33, 16);
            this.lblRatingValue.TabIndex = 28;
            this.lblRatingValue.Text = "0,00";
            // 
            // pbExpressStatus
            // 
            this.pbExpressStatus.Location = new Point(621, 42);
            this.pbExpressStatus.Name = "pbExpressStatus";
            this.pbExpressStatus.Size = new Size(16, 16);
            this.pbExpressStatus.TabIndex = 37;
            this.pbExpressStatus.TabStop = false;
            // 
            // lblExpressStatus
            // 
            this.lblExpressStatus.AutoSize = true;
            this.lblExpressStatus.CharacterCasing = CharacterCasing.Normal;
            this.lblExpressStatus.Font = new Font("Arial", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.lblExpressStatus.ForeColor = Color.Black;
            this.lblExpressStatus.Location = new Point(640, 42);
            this.lblExpressStatus.Name = "lblExpressStatus";
            this.lblExpressStatus.Size = new Size(207, 16);
            this.lblExpressStatus.TabIndex = 38;
            this.lblExpressStatus.Text = "EXPRESS: ВСЕ ИЗ СОБРАНЫ";
            this.lblExpressStatus.Visible = false;
            // 
            // FrmSaleChequeAp
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.ClientSize = new Size(1264, 661);
            this.Name = "FrmSaleChequeAp";
            ((ISupportInitialize)(this._alarmInternetOrdersTimer)).EndInit();
            ((ISupportInitialize)(this.pictureBox)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelSearch.ResumeLayout(false);
            this.panelSearch.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panelDiscountCardInfo.ResumeLayout(false);
            this.panelDiscountCardInfo.PerformLayout();
            this.panelDiscount2MarketActions.ResumeLayout(false);
            ((ISupportInitialize)(this.pbRobotConnected)).EndInit();
            ((ISupportInitialize)(this.pbUnloadRobot)).EndInit();
            ((ISupportInitialize)(this.pictureBoxSecondMonitor)).EndInit();
            ((ISupportInitialize)(this.pbExpressStatus)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
