/*
 * Builds the cheque area of the cashier window. The constructor lays out the panels and grids and
 * picks one of two visual styles from the licence settings. It then wires grid, logo and
 * business-logic event handlers, attaches optional card readers and robot shortcuts, and leaves
 * the rest of the setup to the Load handler. The loyalty message handlers keep the list of shown
 * messages in the Tag of the message box, so ShowLoyaltyMessage and HideLoyaltyMessages share that
 * state. Row 1 of the cheque layout opens at 40 pixels to show the messages and closes at 0.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Text;

using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessLogic.Events;
using ralraRex.ARMCasherNew.Controls;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMCommon.Controls;
using ralraRex.ARMUtils;
using ralraRex.ARMZ2RFIDReaderWrapper;
using ralraRex.ARMSCR3310SmartCardScanner;
using ralraRex.CommonEx;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Threading;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using System.Timers;
using ralraRex.Kiz.Extensions;
using Kiz = ralraRex.Kiz.Presentations;
using ralraRex.InternetOrder;
using System.Windows.Threading;
using ralraRex.RegistratorWrapper;
using ralraRex.StockRobot;
using ralraRex.ARMCasherNew.Forms.GridFormatter;
using Gma.System.MouseKeyHook;
using ralraRex.ARMCasherNew.Forms.GridPainter;
using DevExpress.XtraEditors;
using ralraRex.ARMCacheManager;
using BusinessLogicEvents = ralraRex.ARMCasher.BusinessLogic.Events.BusinessLogicEvents;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Форма части окна с элементами чека
    /// </summary>
    public partial class FrmSaleCheque : BaseFocusedForm, IKeysInterceptorForm
    {
        #region Fields

        /// <summary>
        /// Таймер уведомлений для предзаказов из интернет.
        /// </summary>
        protected System.Timers.Timer _alarmInternetOrdersTimer =new System.Timers.Timer();

        /// <summary>
        /// Thread entry point bound to TestConnection.Test; ParameterizedThreadStart passes one
        /// object argument to the method it starts.
        /// </summary>
        protected ParameterizedThreadStart ts = new ParameterizedThreadStart(TestConnection.Test);

        /// <summary>
        /// Значение введенное в строку с результатом поиска(SearchOption)
        /// </summary>
        protected string _enteredValue = string.Empty;

        /// <summary>
        /// Значение, возвращаемое приложением при сканировании карты лояльности.
        /// </summary>
        protected string _hiddenPassword = "HIDDEN_PASSWORD";

        /// <summary>
        /// Класс для измерения времени
        /// </summary>
        private readonly Stopwatch _watch = new Stopwatch();

        private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        private readonly MetaData.KeyboardScannerProcessor _keyboardScanner = new MetaData.KeyboardScannerProcessor(true);

        protected readonly ChequeTransactionBl ChequeTransactionBl = new ChequeTransactionBl();

        /// <summary>
        /// Wraps the process-wide MemoryCache.Default, so entries are shared with any other code
        /// that uses the default cache.
        /// </summary>
        private MemoryCacheManager cacheManager = new MemoryCacheManager(System.Runtime.Caching.MemoryCache.Default);

        #endregion

        /// <summary>
        /// Конструктор формы фронтальской части окна кассира
        /// </summary>
        public FrmSaleCheque()
        {
            // Must run first, because every control touched below is created here.
            InitializeComponent();
            ClearErrorText();

            // In the designer, stop once the controls exist, so no configuration, hardware or
            // business events are touched at design time.
            if (MetaData.Core.Utils.IsDesignMode(this))
                return;

            HideMarketingPanel();

            grdChequeItems.Sorter = new ARMTableEditorControl.GridSorterSimple(grdChequeItems);

            grdChequeItems.DataGridView.BorderStyle = BorderStyle.Fixed3D;
            ucKizGrid.BorderStyle = BorderStyle.Fixed3D;
            tecMarketContract.DataGridView.BorderStyle = BorderStyle.Fixed3D;

            // WinForms docks controls from the back of the z-order forward. Sending the tooltip
            // strip and status bar to the back lets them claim their edges first. Bringing panel2
            // to the front lets it fill whatever space is left between the top search panel and
            // the bottom panel.
            panel2.Dock = DockStyle.Fill;
            panelSearch.Dock = DockStyle.Top;
            panel1.Dock = DockStyle.Bottom;

            grdChequeItems.Dock = DockStyle.Fill;
            stpMain.SendToBack();
            stpMain.BorderStyle = BorderStyle.None;
            armStatusBar1.SendToBack();
            panel2.BringToFront();
            panelLogo.Visible = false;

            // The licence picks the style. The Gardelia branch keeps the search label and plain
            // column headers. The other branch hides the label, widens the search box to the full
            // 608 pixels and attaches the custom formatting, painting and row handlers.
            if (AppConfigurator.LicensedToGardelia)
            {
                grdChequeItems.EnableColoring();
                // Shifting the box 59 pixels right and narrowing it to 549 leaves room for the
                // visible label and keeps the right edge at 59 + 549 = 608.
                txtSearch.Location = new Point(59, 3);
                txtSearch.Width = 549;
                labelSearch.Visible = true;
                Style = ArmStyle.Old;
                grdChequeItems.ColumnHeaderCharacterCasing = CharacterCasing.Normal;
                ucKizGrid.ColumnHeaderCharacterCasing = CharacterCasing.Normal;
                labelCurrentUserBonus.Visible = false;
            }
            else//онлайн
            {
                txtSearch.Location = new Point(0, 3);
                txtSearch.Width = 608;
                labelSearch.Visible = false;
                Style = ArmStyle.New;
                // Both grids switch to upper-case headers in this style, so the cheque and marking
                // grids match.
                grdChequeItems.ColumnHeaderCharacterCasing = CharacterCasing.Upper;
                ucKizGrid.ColumnHeaderCharacterCasing = CharacterCasing.Upper;
                // The formatting and painting handlers are static members and are also attached to
                // the replacement grid below, so both grids draw the same way.
                grdChequeItems.DataGridView.CellFormatting += GridCellFormatter.FormSaleChequeCellFormatting;
                grdChequeItems.DataGridView.CellPainting += ProAptekaGridCellPainter.DataGridViewCellPainting;
                grdChequeItems.DataGridView.RowsAdded += DataGridView_RowsAdded;
                grdChequeItems.DataGridView.RowsRemoved += DataGridView_RowsRemoved;
                grdChequeItems.DataGridView.CellMouseDown += new DataGridViewCellMouseEventHandler(DataGridView_CellMouseDown);
                grdChequeItems.DataGridView.KeyDown += DataGridView_KeyDown;
                // Fires whenever the selected cheque row changes, including when the bound list is
                // changed.
                grdChequeItems.BindingSource.CurrentChanged += grdChequeItems_BindingSource_CurrentChanged;

                // The replacement grid shares the cheque grid's mouse-down handler, and a
                // double-click on one of its rows replaces the cheque item.
                grdReplacement.DataGridView.CellMouseDown += DataGridView_CellMouseDown;
                grdReplacement.DataGridView.CellFormatting += GridCellFormatter.FormSaleChequeCellFormatting;
                grdReplacement.DataGridView.CellPainting += ProAptekaGridCellPainter.DataGridViewCellPainting;
                grdReplacement.DataGridView.CellMouseDoubleClick += grdReplacement_ReplaceItemOnDoubleClick;
                grdReplacement.EnableColoring();

                pictureBoxLogoProapteka.Click += pictureBoxLogoProapteka_Click;
                pictureBoxLogoMyHealth.Click += pictureBoxLogoMyHealth_Click;
                pictureBoxLogoCoin.Click += pictureBoxLogoCoin_Click;

                // Each logo gets its own ToolTip object, and none of them is kept in a field.
                new ToolTip().SetToolTip(pictureBoxLogoProapteka, "Партии товаров в активных ММ");
                new ToolTip().SetToolTip(pictureBoxLogoMyHealth, "Партии товаров в компенсируемых скидках");
                new ToolTip().SetToolTip(pictureBoxLogoCoin, "Партии товаров в активных ММ типов Товар дня и Продажи по кол-ву");

                BusinessLogicEvents.Instance.SymevanExistsEvent += ProaptekaExists;

                // When the AptekaInSymevan setting is on, the indicator label and its link are
                // hidden.
                if (AppConfigurator.AptekaInSymevan)
                {
                    armLabel2.Visible = false;
                    linkLabelIndicators.Visible = false;
                }
            }

            // These subscriptions run in both styles. The BusinessLogicEvents singleton holds a
            // reference to this form through them for as long as they stay attached.
            BusinessLogicEvents.Instance.UpdatePurseBonusEvent += UpdateBonusCurrentUser;
            BusinessLogicEvents.Instance.ShowLoyaltyMessage += ShowLoyaltyMessage;
            BusinessLogicEvents.Instance.RequestCheckChangeLotQuantity += RequestCheckChangeLotQuantity;

            // All labels take their fonts and colours from VisualManager, so both styles share one
            // palette. The online label and the bonus link use the second colour.
            lstDiscount.Font = VisualManager.DiscountFont;

            labelSearch.ForeColor = VisualManager.ForeColor;

            SumInfoLabel.ForeColor = VisualManager.ForeColor;
            ReciveInfoLabel.ForeColor = VisualManager.ForeColor;
            ChangeInfoLabel.ForeColor = VisualManager.ForeColor;
            
            prevChequeSumValue.ForeColor = VisualManager.ForeColor;
            prevChangeValue.ForeColor = VisualManager.ForeColor;
            prevReciveValue.ForeColor = VisualManager.ForeColor;
            
            labelCurrentUser.ForeColor = VisualManager.ForeColor;
            lblRobotState.ForeColor = VisualManager.ForeColor;
            lblRobotUnloadState.ForeColor = VisualManager.ForeColor;

            labelOFDStatus.ForeColor = VisualManager.ForeColor;
            label2.ForeColor = VisualManager.ForeColor;
            label3.ForeColor = VisualManager.ForeColor;

            lblOnlineState.ForeColor = VisualManager.ForeColor1;
            labelCurrentUserBonus.LinkColor = VisualManager.ForeColor1;
        
            lblGoodsNameCount.ForeColor = VisualManager.ForeColor;
            lblGoodsNameCountValue.ForeColor = VisualManager.ForeColor;
            lblUnitCount.ForeColor = VisualManager.ForeColor;
            lblUnitCountValue.ForeColor = VisualManager.ForeColor;
            lblSumDiscount.ForeColor = VisualManager.ForeColor;
            lblSumDiscountValue.ForeColor = VisualManager.ForeColor;
            armLabel1.ForeColor = VisualManager.ForeColor;
  
            richTextBoxMessages.Font = VisualManager.DefaultFont;

            armTableRecommendations.EnableColoring();

            if (AppConfigManager.UseSecondDisplay)
            {
                // With a second display configured, the item list on it starts hidden.
                SecondDisplayItemsShow = false;
                pictureBoxSecondMonitor.Image = imageList.Images.Count > 1 ? imageList.Images[0] : null;
            }
            else
            {
                pictureBoxSecondMonitor.Visible = false;
                lblSecondMonitor.Visible = false;
            }

            // The two Shift shortcuts for robot unloading are added only when the database is
            // online and at least one robot exists. _robotIsLoaded records that they were added.
            if (DBUtils.IsOnline && RobotManager.Instance.RobotsExists)
            {
                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Shift, Keys.A, "Выгрузить всё из робота", Style));
                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Shift, Keys.R, "Выгрузить из робота", Style));
                _robotIsLoaded = true;
            }

            if (DBUtils.IsOnline)
            {
                // The robot is initialised whenever the database is online, even when no robot
                // exists.
                InitializeRobot();
            }

            _searchControl = txtSearch;

            CreateShortcuts();

            // Initialize may return null, which is checked below. The second callback is a no-op.
            // Adding the wrapper to components ties it to the form's component container.
            _z2ReaderWrapper = Z2RFIDWrapper.Initialize(ExternalReaderBarcodeProcess, b => { });
            if (!(_z2ReaderWrapper is null))
            {
                components.Add(_z2ReaderWrapper);
            }

            // Both readers feed scanned values into the same ExternalReaderBarcodeProcess handler.
            _scr3310SmartCardScanner = SCR3310SmartCardScanner.Initialize(ExternalReaderBarcodeProcess);
            if (!(_scr3310SmartCardScanner is null))
            {
                components.Add(_scr3310SmartCardScanner);
            }

            grdReplacement.Sorter = new ARMTableEditorControl.GridSorterSimple(grdReplacement);

            // This is a substring test, so any setting value that contains this text turns the
            // replacement grid on.
            _showReplacementGrid = AppConfigurator.ShowReplacementsGrid.Contains("В главном окне АРМ кассира");
            if (!_showReplacementGrid)
            {
                // Collapsing Panel2 gives the whole split container to the cheque items grid.
                scChequeItemsGrids.Panel2Collapsed = true;
                scChequeItemsGrids.Panel2.Hide();
            }

            if (AppConfigurator.PrintChequeBonus)
                AddBonusBox();

            _replacementBl = new ReplacementBl(AppConfigurator.NumberOfReplacementItems, null);

            // Attached last. The handler runs when the form is first shown, after every step
            // above.
            Load += FrmSaleCheque_Load;
            InternetOrderIndication.Visible = false;
        }

        /// <summary>
        /// Answers the lot-quantity permission request. When input came from the keyboard scanner,
        /// Check becomes false and the check is skipped; for other input it becomes true.
        /// </summary>
        private void RequestCheckChangeLotQuantity(object sender, RequestCheckPermissionLotQuantityEventArgs e)
        {
            e.Check = !KeyboardScannerInput;
        }

        #region BusinessLogic & Methods

        /// <summary>
        /// Does nothing unless a promotion is selected and a list is given. Every promotion is
        /// refreshed first, then the selected one is applied again, and only then is the list
        /// redrawn, so the redraw sees the updated additions.
        /// </summary>
        public void RefreshAdditionsByPersonal(List<string> personalAdditions)
        {
            if (UCPromotion?.SelectedPromotion != null && personalAdditions != null)
            {
                PromotionList.ForEach(p => p.RefreshAdditionsByPersonal(personalAdditions));
                PromotionChequeItemSelected(UCPromotion.SelectedPromotion);
                RefreshPromotions();
            }
        }
#endregion

        /// <summary>
        /// Disabling the grid also stops its mouse and double-click handlers from reacting.
        /// </summary>
        public void BlockReplacementGrid()
        {
            grdReplacement.Enabled = false;
        }

        public void UnBlockReplacementGrid()
        {
            grdReplacement.Enabled = true;
        }

        /// <summary>
        /// Rebuilds the message box only when the incoming set differs from the stored one.
        /// Messages are compared by Text. Example: stored [A, B] and incoming [B, A] leave the box
        /// unchanged. Incoming [A, C] fails on C, clears the list and rebuilds it. Three incoming
        /// messages differ in count and also rebuild. Stored [A, B] with incoming [A, A] counts as
        /// unchanged, because both A are found.
        /// </summary>
        private void ShowLoyaltyMessage(object sender, ShowLoyaltyMessageEventArgs e)
        {
            var stringBuilder = new StringBuilder();

            var flagUpdate = false;

            // The Tag is created on demand here and reset to null by HideLoyaltyMessages, which
            // forces the next call to rebuild.
            if (richTextBoxMessages.Tag == null)
            {
                richTextBoxMessages.Tag = new List<Loyalty.ILoyaltyMessage>();
            }

            var loyaltyMessages = (List<Loyalty.ILoyaltyMessage>)richTextBoxMessages.Tag;

            // An empty stored list always forces an update. Even with no incoming messages, the
            // text is set to empty and row 1 is opened.
            if (loyaltyMessages.Count == 0)
            {
                flagUpdate = true;
            }

            // Count() enumerates e.LoyaltyMessages, which the loops below enumerate again.
            if (e.LoyaltyMessages.Count() == loyaltyMessages.Count)
            {
                foreach (var loyaltyMessage in e.LoyaltyMessages)
                {
                    var message = loyaltyMessages.Find(x => x.Text == loyaltyMessage.Text);

                    if (message == null)
                    {
                        flagUpdate = true;
                        loyaltyMessages.Clear();
                        break;
                    }
                }
            }
            else
            {
                flagUpdate = true;
                loyaltyMessages.Clear();
            }

            if (flagUpdate)
            {

                foreach (var loyaltyMessage in e.LoyaltyMessages)
                {
                    // Each message goes on its own line, with a newline after the last one too.
                    stringBuilder.Append(loyaltyMessage.Text + Environment.NewLine);
                    loyaltyMessages.Add(loyaltyMessage);
                }

                richTextBoxMessages.Text = stringBuilder.ToString();

                ShowLoyaltyMessages();
            }

        }

        /// <summary>
        /// Collapses both message rows and drops the stored list, so the next ShowLoyaltyMessage
        /// call redraws from scratch.
        /// </summary>
        public void HideLoyaltyMessages()
        {
            tableLayoutChequeItem.RowStyles[1].Height = 0;
            richTextBoxMessages.Clear();
            richTextBoxMessages.Tag = null;
            tableLayoutChequeItem.RowStyles[2].Height = 0;
        }

        /// <summary>
        /// Only row 1 is reopened; row 2 keeps whatever height it already has.
        /// </summary>
        private void ShowLoyaltyMessages()
        {
            tableLayoutChequeItem.RowStyles[1].Height = 40;
        }

        /// <summary>
        /// Starts as an empty delegate, so invoking it before anything is assigned does nothing.
        /// </summary>
        public MethodInvoker AskPeopleQueueCount = () => { };
    }
}
