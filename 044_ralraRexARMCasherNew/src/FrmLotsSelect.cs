/*
 * Runs a modal dialog in which the cashier picks one stock lot, for a sale or for a related action
 * such as disassembly, series entry or a robot unload. Lots come from the shared LotSelector and
 * are shown in up to three tabbed grids: all lots, compensated-discount rows matched by
 * ID_LOT_GLOBAL, and Biopark-filtered lots. The lower area holds an analog/synonym grid and a
 * replacements grid, and both are filled by background tasks that cancel each other through static
 * token sources. Typing only records the mask and sets applyFilter, so the first Enter reloads
 * through LotSelector.RefreshList and ListChanged, and a later Enter validates the focused grid's
 * row and writes it to LotSelector.CurrentStockDetail. Window placement and splitter positions are
 * kept in an XML file by the nested SettingsManager, and the checkbox and sort choices are kept in
 * FormSettings.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Caching;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMBusinessLogic.Caches.CompensatedDiscountCashes;
using ralraRex.ARMBusinessLogic.Caches.StocksCaches;
using ralraRex.ARMCacheManager;
using ralraRex.ARMCacheManager.Interfaces;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Controls;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMCasherNew.Forms.GridFormatter;
using ralraRex.ARMCasherNew.Forms.GridPainter;
using ralraRex.ARMCasherNew.Presenter;
using ralraRex.ARMCasherNew.Nortavel;
using ralraRex.ARMCommon.Controls;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMUtils;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Controls;
using ralraRex.CommonEx.Series.New.Client;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;
using ralraRex.StockRobot;
using ralraRex.StockRobot.Client;
using StockRobotSetting = ralraRex.StockRobot.Client.StockRobotSetting;

#endregion

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// The caller reads the outcome from DialogResult together with LotSelector.CurrentStockDetail:
    /// OK after a validated pick, Yes after a successful disassembly, and Cancel on Escape.
    /// </summary>
    public class FrmLotsSelect : BaseFocusedForm
    {
        /// <summary>
        /// The caller owns this selector and it outlives the form, so the form both reads from it
        /// (List, Mask, FilterLot) and writes the chosen lot and the checkbox choices back into it.
        /// </summary>
        private readonly LotSelector _lotSelector;
        /// <summary>
        /// Each text change sets this to true, and Refresh sets it back to false. While it is true,
        /// Enter reloads the list instead of picking a lot, so typing a mask and pressing Enter
        /// twice first filters and then selects.
        /// </summary>
        private bool applyFilter = false;
        /// <summary>
        /// Built in the constructor with AppConfigurator.NumberOfReplacementItems and used only by
        /// RefreshReplacements on a worker thread.
        /// </summary>
        private ralraRex.ARMBusinessLogic.ReplacementBl _replacementBl;
        /// <summary>
        /// This one instance serves the description loaders, the fresh accessible-quantity check in
        /// Enter and the analog/synonym queries that run on background tasks.
        /// </summary>
        private STOCK_DETAIL_BL stockBl = new STOCK_DETAIL_BL();
        private bool internalBarcode = false;
        private List<STOCK_DETAIL> lotsByExternalBarcodeList = new List<STOCK_DETAIL>();
        /// <summary>
        /// Read in the load handler, and only on its non-Gardelia branch, to start with focus in
        /// the analog grid.
        /// </summary>
        private bool _setFocusOnAnalog;
        /// <summary>
        /// Optional. Enter takes its ID_CHEQUE_GLOBAL for the accessible-quantity check (Guid.Empty
        /// when absent), and RefreshReplacements passes its CHEQUE_ITEMS to the replacement query.
        /// </summary>
        private CHEQUE _baseCheque;
        /// <summary>
        /// Reassigned in the constructor branches and again in the load handler. OnClosed removes
        /// whatever delegate it holds at that moment from grdDetail.
        /// </summary>
        private DataGridViewCellFormattingEventHandler customDataGridViewCellFormattingEventHandler;
        /// <summary>
        /// Only used to build a cheque item for a robot unload and to queue it.
        /// OnUnloadFromRobotRequest checks it for null first.
        /// </summary>
        private MainPresenter _mainPresenter;
        /// <summary>
        /// True only while ShiftF11 runs Enter. Enter then skips the KIZ-only check and copies the
        /// flag into IS_DAMAGED of the chosen lot.
        /// </summary>
        private bool _isDamaged;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Raised by the parameterless OnUnloadFromRobotRequest. The constructor subscribes the
        /// form's own handler, so at least that one listener is always present.
        /// </summary>
        public event ralraRex.ARMCasherNew.View.ChequeItemEventHandler UnloadFromRobotRequest;

        /// <summary>
        /// When false, LoadParamToObject forces both the analog and synonym boxes off and disables
        /// them.
        /// </summary>
        public bool WithAnalog { get; private set; }

        /// <summary>
        /// Fields are assigned before InitializeComponent, and the grids are filled before most
        /// handlers are wired. Grids given false for bindingSourceAttach get no CurrentChanged
        /// handler until the load handler attaches it.
        /// </summary>
        public FrmLotsSelect(MainPresenter mainPresenter, LotSelector lotSelector, bool withAnalog, bool setFocusOnAnalog,
            CHEQUE baseCheque = null)
        {
            _mainPresenter = mainPresenter;
            _lotSelector = lotSelector;
            _baseCheque = baseCheque;
            InitializeComponent();

            WithAnalog = withAnalog;

            // Starts from the selector's full list and narrows it only when a lot-type filter
            // other than All is active.
            IEnumerable<STOCK_DETAIL> listDetail = LotSelector.List;
            if (LotSelector.FilterLot.LotType != LotType.All)
            {
                listDetail = LotSelector.FilterLot.GetLots(LotSelector.List);
            }

            // Unless "show all remains" is checked, only the first 300 lots are bound, so 1200
            // filtered lots become 300 rows. The checkbox still has its designer state here and is
            // only set from LotSelector further down.
            SetGridDataSource<STOCK_DETAIL>(grdDetail, checkShowAllRemains.Checked ? listDetail : listDetail.Take(300), false);

            // Removed again in OnClosed. Without that, a reload of the longer-lived selector would
            // call into a closed form.
            LotSelector.ListChanged += LotSelector_ListChanged;

            _searchControl = txtSearch;
            _setFocusOnAnalog = setFocusOnAnalog;

            grdAnalog.DataGridView.Click += grdAnalog_Click;
            grdDetail.DataGridView.Click += grdDetail_Click;
            grdReplacement.DataGridView.Click += grdReplacement_Click;

            // The defect marker formatter is attached only when GoodsDefectConfig.IsNeedCheck is
            // set.
            if (GoodsDefectConfig.IsNeedCheck)
                grdDetail.DataGridView.CellFormatting += WarnGoodsDefectCellFormatting;

            // The designer subscribed FrmLotsSelectNew_Load inside InitializeComponent, which ran
            // earlier, so that handler runs before this one on the same Load event.
            Load += FrmLotsSelectOnLoad;

            //Цвет выделенной строки
            grdDetail.DataGridView.DefaultCellStyle.SelectionBackColor = AppConfigurator.SelectedRecordColor;

            // Saved settings and the remains checkbox handlers are applied only at run time, not
            // in the designer.
            if (!Utils.IsDesignMode(this))
            {
                // Loads FormSettings and applies the saved checkbox states before the remains
                // handlers below are attached.
                InitFormParam(withAnalog);

                checkShowAllRemains.CheckStateChanged += checkShowAllRemains_CheckStateChanged;
                checkShowRemainingOnly.CheckStateChanged += checkShowOnlyRemaining_CheckStateChanged;
            }

            lotDescription.SetLoader(stockBl);
            analogDescription.SetLoader(stockBl);

            // The replacements grid is enabled only when the configured option string contains
            // this phrase. The flag must be set before ShowAnalog, because SetGridsVisibility
            // reads it.
            _showReplacementsGrid = AppConfigurator.ShowReplacementsGrid.Contains("окне выбора товара");

            // Collapses or opens the lower panels to match the checkboxes and starts the first
            // analog query.
            ShowAnalog();

            _replacementBl = new ReplacementBl(AppConfigurator.NumberOfReplacementItems);

            // The handler is detached while the mask is copied in, so that loading the form
            // neither sets applyFilter nor writes the same mask back into LotSelector.
            txtSearch.TextChanged -= txtSearch_TextChanged;
            txtSearch.Text = _lotSelector.Mask;
            txtSearch.TextChanged += txtSearch_TextChanged;

            // Both boxes share one handler. F7 and F8 toggle them from the keyboard, and F9
            // toggles the description box, so keys and clicks follow the same path.
            chkShowAnalog.CheckedChanged += chkShowAnalog_CheckedChanged;
            chkShowSymonim.CheckedChanged += chkShowAnalog_CheckedChanged;
            chkShowDescr.CheckedChanged += chkShowDescr_CheckedChanged;
            // The remains handlers are already attached, so if either value differs from the
            // designer state, the change raises CheckStateChanged and echoes the same value back
            // into LotSelector.
            checkShowAllRemains.Checked = LotSelector.CheckShowAllRemains;
            checkShowRemainingOnly.Checked = LotSelector.CheckShowRemainingOnly;

            // The F2 hint appears only when a robot of this type exists, although ProcessCmdKey
            // handles F2 in every case.
            if (RobotManager.Instance.RobotsExists && RobotManager.Instance.GetCurrentRobotType() == StockRobotSetting.RobotType.Zebra)
                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.None, Keys.F2, "Выгрузить из робота", ArmStyle.Old));

            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.None, Keys.F3, "Разукомплектовать", ArmStyle.Old));
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.None, Keys.F4, "Ввод серий", ArmStyle.Old));
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.None, Keys.F10, "Добавить внешний ШК", ArmStyle.Old));

            // Hidden under the Gardelia licence, which matches the F11 branch of ProcessCmdKey
            // ignoring the key there.
            if (!AppConfigurator.LicensedToGardelia)
                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.None, Keys.F11, "Заказ Здравсити", ArmStyle.Old));

            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem("Shift + F4", "Неуд. спрос", ArmStyle.Old));

            // Shown only to admins, which matches the admin check made before ShiftF11 runs.
            if (SecurityContextEx.Context.User.Is_admin)
                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem("Shift + F11", "Выбор бракованного КИЗ", ArmStyle.Old));

            // The event is public, so other listeners can be added alongside this handler.
            UnloadFromRobotRequest += OnUnloadFromRobotRequest;

            // Stays hidden until the CurrentChanged handler finds a current lot whose
            // GARRONEX_STATUS has the Found flag.
            ChequeReplacementIcon.Visible = false;

            //БАЗА ПРО
            var cacheManager = new MemoryCacheManager(MemoryCache.Default);
            // When CompensatedDiscount.CanShow() is false, the tab is removed, but the grid object
            // still exists and other methods still fill it.
            if (CompensatedDiscount.CanShow())
            {
                var compensatedDiscountMasters = new CompensatedDiscountCache(cacheManager).GetCache();
                // Keeps only cached compensated-discount rows whose ID_LOT_GLOBAL matches a lot in
                // listDetail. The Where is lazy and is only evaluated when SetGridDataSource
                // enumerates it.
                var compensatedDiscountDetails =
                    compensatedDiscountMasters.Where(x => listDetail.Any(y => y.ID_LOT_GLOBAL == x.ID_LOT_GLOBAL));
                SetGridDataSource<COMPENSATED_DISCOUNT_DETAIL>(grdCompensatedDiscount,
                    checkShowAllRemains.Checked ? compensatedDiscountDetails : compensatedDiscountDetails.Take(300), false);

                grdCompensatedDiscount.DataGridView.DefaultCellStyle.SelectionBackColor = AppConfigurator.SelectedRecordColor;
                grdCompensatedDiscount.DataGridView.Click += grdCompensatedDiscount_Click;
                grdCompensatedDiscount.BindingSource.CurrentChanged += CompensatedDiscountDetail_BindingSource_CurrentChanged;
                grdCompensatedDiscount.DataGridView.DefaultCellStyle.SelectionBackColor =
                    AppConfigurator.SelectedRecordColor;
                grdCompensatedDiscount.DataGridView.CellPainting +=
                    ProAptekaGridCellPainter.DataGridViewCellPainting;
                // The lambda reads txtSearch.Text on every formatting call, so each cell is
                // formatted against the text as it is at paint time.
                customDataGridViewCellFormattingEventHandler =
                    (mySender, myEventArgs) =>
                    {
                        GridCellFormatter.ProAptekaPromotionCellFormatting(mySender,
                            new CustomDataGridViewCellFormattingEventArgs(myEventArgs) { SearchString = txtSearch.Text });
                    };
                grdCompensatedDiscount.DataGridView.CellFormatting += customDataGridViewCellFormattingEventHandler;
                grdCompensatedDiscount.DataGridView.CellFormatting += GridCellFormatter.FormLotsSelectCellFormattingNotGardelia;
            }
            else
            {
                // Every other reference to grdCompensatedDiscount keeps working after removal;
                // only the tab disappears from view.
                tabControlMaster.TabPages.Remove(tabPageCompensatedDiscount);
            }

            //БИОПАРК
            var lots = new FilterLot(LotType.Biopark, false).GetLots(new StocksCache(cacheManager).GetCache().Values);
            // Whether the tab is shown depends on Biopark lots existing anywhere in the stock
            // cache, while the rows shown are filtered from the current listDetail. The tab can
            // therefore be present with an empty grid.
            if (!AppConfigurator.LicensedToGardelia && lots != null && lots.Any())
            {
                customDataGridViewCellFormattingEventHandler =
                    (mySender, myEventArgs) =>
                    {
                        GridCellFormatter.FormLotsSelectCellFormatting(mySender,
                            new CustomDataGridViewCellFormattingEventArgs(myEventArgs) { SearchString = txtSearch.Text });
                    };
                grdProvisorProgramm.DataGridView.Click += grdProvisorProgramm_Click;
                grdProvisorProgramm.DataGridView.CellFormatting += customDataGridViewCellFormattingEventHandler;
                grdProvisorProgramm.DataGridView.CellPainting += ProAptekaGridCellPainter.DataGridViewCellPainting;
                grdProvisorProgramm.DataGridView.CellFormatting += GridCellFormatter.FormLotsSelectCellFormattingNotGardelia;
                   
                // Uses the same 300-row cap as the main grid.
                var lgotas = new FilterLot(LotType.Biopark, false).GetLots(listDetail);
                SetGridDataSource<STOCK_DETAIL>(grdProvisorProgramm,
                    checkShowAllRemains.Checked ? lgotas : lgotas.Take(300), false);
            }
            else
            {
                tabControlMaster.TabPages.Remove(tabPageProvisorProgramm);
            }
        }

        /// <summary>
        /// Each click handler makes its grid the _focusedControl, and CurrentStockDetail, Enter and
        /// Tab all read that field.
        /// </summary>
        private void grdReplacement_Click(object sender, EventArgs e)
        {
            SetFocusedControl(grdReplacement);
        }

        /// <summary>
        /// A new compensated-discount row has no goods of its own, so RefreshAnalogSynonym resolves
        /// it to a STOCK_DETAIL through the stock cache.
        /// </summary>
        private void CompensatedDiscountDetail_BindingSource_CurrentChanged(object sender, EventArgs e)
        {
            RefreshAnalogSynonym();
        }

        private void _ucCompensatedDiscount_ClickGridDetailEvent(object sender, EventArgs e)
        {
            SetFocusedControl(sender as Control);
        }

        private void _ucCompensatedDiscount_ClickGridMasterEvent(object sender, EventArgs e)
        {
            SetFocusedControl(sender as Control);
        }

        /// <summary>
        /// Runs after FrmLotsSelectNew_Load. The margin column checks only ever hide columns. For
        /// example, with MarginCalculation set to "MARGIN_LOT", a visible MARGIN column is hidden
        /// and a visible MARGIN_LOT column stays, while a hidden column is never turned on.
        /// </summary>
        private void FrmLotsSelectOnLoad(object sender, EventArgs eventArgs)
        {
            DataGridViewColumn col = grdDetail.DataGridView.Columns["MARGIN"];

            if (col != null && col.Visible)
            {
                col.Visible = AppConfigurator.MarginCalculation == "MARGIN_ABC";
            }

            DataGridViewColumn col_lot =
                grdDetail.DataGridView.Columns["MARGIN_LOT"];
            if (col_lot != null && col_lot.Visible)
            {
                col_lot.Visible = AppConfigurator.MarginCalculation == "MARGIN_LOT";
            }

            // When PreventStockSortModeChange is set, the user cannot resort the main or analog
            // grid by clicking headers.
            grdDetail.EnableInteractiveSorting = !AppConfigurator.PreventStockSortModeChange;
            grdAnalog.EnableInteractiveSorting = !AppConfigurator.PreventStockSortModeChange;

            DataGridViewColumn col_analog_lot =
                grdAnalog.DataGridView.Columns["MARGIN_LOT"];
            if (col_analog_lot != null && col_analog_lot.Visible)
            {
                col_analog_lot.Visible = AppConfigurator.MarginCalculation == "MARGIN_LOT";
            }

            // In internal-barcode-only mode this moves each grid to the row whose INTERNAL_BARCODE
            // equals the search text.
            UpdateBildingSourcePosition();
        }

        #region Properties

        public bool InternalBarcode
        {
            get { return internalBarcode; }
        }

        public List<STOCK_DETAIL> LotsByExternalBarcodeList
        {
            get { return lotsByExternalBarcodeList; }
        }

        /// <summary>
        /// Returns null when grdDetail is bound to anything other than a List&lt;STOCK_DETAIL&gt;.
        /// </summary>
        public List<STOCK_DETAIL> List
        {
            get { return grdDetail.DataSource as List<STOCK_DETAIL>; }
        }

        /// <summary>
        /// Reads only the focused grid. Focus on the search box or on the compensated-discount grid
        /// yields null, so Enter handles that tab separately through the stock cache.
        /// </summary>
        public STOCK_DETAIL CurrentStockDetail
        {
            get
            {
                var currentgrid = _focusedControl as ARMTableEditorControl;
                if (currentgrid != null && (currentgrid == grdDetail || currentgrid == grdAnalog 
                                               || currentgrid == grdProvisorProgramm || currentgrid == grdReplacement))
                {
                    // A null source, position -1 or a missing Current all yield null. A current
                    // row that is not a STOCK_DETAIL also yields null through the as-cast.
                    if (currentgrid.BindingSource.DataSource != null && currentgrid.BindingSource.Position != -1 &&
                        currentgrid.BindingSource.Current != null)
                    {
                        return currentgrid.BindingSource.Current as STOCK_DETAIL;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Reads grdAnalog whatever has focus. DataGridViewOnSelectionChanged uses it to find the
        /// lot behind the selected analog row.
        /// </summary>
        public STOCK_ANALOG_SYNONYM CurrentStockAnalogSynonym
        {
            get
            {
                if (grdAnalog != null && grdAnalog != null && grdAnalog.BindingSource.DataSource != null
                    && grdAnalog.BindingSource.Position != -1 && grdAnalog.BindingSource.Current != null)
                {
                    return grdAnalog.BindingSource.Current as STOCK_ANALOG_SYNONYM;
                }

                return null;
            }
        }

        /// <summary>
        /// Null when the analog grid is unbound or bound to a different list type.
        /// </summary>
        public List<STOCK_ANALOG_SYNONYM> AnalogSynonymList
        {
            get { return grdAnalog.BindingSource.DataSource as List<STOCK_ANALOG_SYNONYM>; }
        }

        public LotSelector LotSelector
        {
            get { return _lotSelector; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Setting Mask raises TextChanged, which sets applyFilter and LotSelector.Mask, and then
        /// the list is reloaded directly. applyFilter is not cleared here, so the next Enter
        /// reloads once more before it picks.
        /// </summary>
        public void SetFilter(string filter)
        {
            Mask = filter;
            _lotSelector.RefreshList(true);
        }

        /// <summary>
        /// Works on grdDetail's current row, whichever grid has focus.
        /// </summary>
        public void CommandDisasembling()
        {
            ArmSecurityManager.OperationPermitionValidation(ArmSecurityOperation.Disassembling);

            var cd = grdDetail.BindingSource.Current;
            var stockDetail = cd as STOCK_DETAIL;
            // A view-only lot is not processed. Focus returns to the search box with its text
            // selected, so the cashier can type over it.
            if (LotSelector.CheckOnlyView(stockDetail))
            {
                txtSearch.SelectAll();
                txtSearch.Focus();
                return;
            }

            // A null result means nothing was produced, and the dialog stays open unchanged.
            STOCK_DETAIL result = Disasembling.Process(stockDetail, LotSelector.LgotaRecipeSaleDate);
            if (result == null)
            {
                return;
            }

            // Rebinds grdDetail to just the new lot. CurrentStockDetail reads the focused grid, so
            // it returns this lot only when grdDetail has focus.
            grdDetail.DataSource = new List<STOCK_DETAIL> { result };
            LotSelector.CurrentStockDetail = CurrentStockDetail;
            this.DialogResult = DialogResult.Yes;
        }

        /// <summary>
        /// Copies the checkbox state into LotSelector. The only caller passes that same state as
        /// the argument.
        /// </summary>
        public void ShowRemaining(bool value)
        {
            LotSelector.CheckShowRemainingOnly = checkShowRemainingOnly.Checked;
        }

        /// <summary>
        /// Hides Control.Refresh. F5 and an Enter after typing land here. RefreshList runs first,
        /// and its ListChanged repopulates the grids, so the analog, description and replacement
        /// refreshes then see the new current row. applyFilter is cleared last.
        /// </summary>
        public new void Refresh()
        {
            LotSelector.RefreshList(true);
            RefreshAnalogSynonym();
            RefreshLotDescr();
            RefreshReplacements();
            applyFilter = false;
        }

        private void CtrlEnter()
        {
            NetRestManager.ShowNetRestForm(Mask);
        }

        #region Overrides of Form

        /// <summary>
        /// Returning true consumes a key; unhandled keys fall through to the base class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // проверка комбинации клавиш Ctrl + Enter
            Keys keyCode = keyData & Keys.KeyCode;
            // Ctrl+Enter is tested before the switch, because keyData then carries the Control bit
            // and would not match case Keys.Return.
            if (keyCode == Keys.Return && ((keyData & Keys.Control) != 0))
            {
                CtrlEnter();
                return true;
            }
            
            // The switch compares the whole keyData, so any key held with a modifier skips these
            // cases. Shift+F4, for example, equals Keys.F4 | Keys.Shift and reaches the default
            // branch.
            switch (keyData)
            {
                case Keys.Escape:
                    // Setting DialogResult on a modal form closes it, and the break then reports
                    // the key as handled.
                    this.DialogResult = DialogResult.Cancel;
                    break;

                case Keys.Return:
                    Enter();
                    return true;

                // Pressed without Shift; Shift+F2 is handled in the default branch instead.
                case Keys.F2: // выгрузить из робота
                    OnUnloadFromRobotRequest();
                    break;

                case Keys.F3:
                    CommandDisasembling();
                    break;

                case Keys.F4:
                    SetSeries();
                    break;

                case Keys.F5:
                    Refresh();
                    break;

                // F6 is swallowed so that the base form does not act on it.
                case Keys.F6:
                    break;

                case Keys.F7:
                    chkShowAnalog.Checked = !chkShowAnalog.Checked;
                    break;

                case Keys.F8:
                    chkShowSymonim.Checked = !chkShowSymonim.Checked;
                    break;
                    
                case Keys.F9:
                    chkShowDescr.Checked = !chkShowDescr.Checked;
                    break;

                // Opens the external-barcode dialog for the focused grid's lot, prefilled with its
                // goods id, name and producer. Nothing happens when no lot is current.
                case Keys.F10:
                    if (CurrentStockDetail != null)
                    {
                        using (var frm = new FrmAddGoodsBarcode())
                        {
                            frm.Goods.ID_GOODS = CurrentStockDetail.ID_GOODS;
                            frm.Goods.GOODS_NAME = CurrentStockDetail.GOODS_NAME;
                            frm.Goods.PRODUCER_NAME = CurrentStockDetail.PRODUCER_NAME;
                            frm.ShowDialog();
                        }
                    }
                    break;

                // Under the Gardelia licence F11 is consumed and does nothing.
                case Keys.F11:
                    if (AppConfigurator.LicensedToGardelia)
                        break;

                    ZdrFormController zdrFormController = new ZdrFormController();
                    zdrFormController.Execute();
                    break;

                case Keys.Tab:
                    // Tab cycles focus through the visible grids. With replacements shown and
                    // analogs on, the order is main grid, then replacements, then analogs, then
                    // back to the main grid. With neither shown, Tab on the main grid is consumed
                    // and focus stays where it is.
                    var currentGrid = GetCurrentGrid(); // выбор текущего грида на основании того, что открыло окно выбора товара
                    var searchAnalog = chkShowAnalog.Checked || chkShowSymonim.Checked || AppConfigurator.EnableGarroNex;
                    // Each of the three main-tab grids counts as the start of the cycle.
                    if (_focusedControl == grdDetail || _focusedControl == grdCompensatedDiscount || _focusedControl == grdProvisorProgramm)
                    {
                        if (_showReplacementsGrid)
                        {
                            SetFocusedControl(grdReplacement);
                        }
                        else if (searchAnalog)
                        {
                            SetFocusedControl(grdAnalog);
                        }
                    }
                    else if (_focusedControl == grdReplacement)
                    {
                        // From the replacements grid, focus moves to the analogs when they are
                        // active; otherwise it returns to the grid of the selected tab.
                        SetFocusedControl(searchAnalog ? grdAnalog : currentGrid);
                    }
                    else if (_focusedControl == grdAnalog)
                    {
                        // From the analog grid, focus goes back to the grid chosen by the selected
                        // tab, not to the grid that had focus before.
                        SetFocusedControl(currentGrid);
                    }
                    break;

                default:
                    // The Shift checks below run in order, and the key then still goes on to the
                    // base class.
                    if (keyCode == Keys.F4 && ((keyData & Keys.Shift) != 0))
                    {
                        ShiftF4();
                    }

                    if (keyCode == Keys.F11 && ((keyData & Keys.Shift) != 0) && SecurityContextEx.Context.User.Is_admin)
                    {
                        ShiftF11();
                    }

                    // Shift+F2 toggles the remaining-only box, whose CheckStateChanged handler
                    // passes the new value to LotSelector when the lots tab is selected.
                    if (keyCode == Keys.F2 && ((keyData & Keys.Shift) != 0))
                    {
                        checkShowRemainingOnly.Checked = !checkShowRemainingOnly.Checked;
                    }

                    // Only modified or otherwise unlisted keys reach this return, so each of them
                    // also gets base-class handling.
                    return base.ProcessCmdKey(ref msg, keyData);
            }

            return true;
        }

        #endregion


        /// <summary>
        /// Reads grdDetail's current row whatever has focus. With no subscribers, or when offline,
        /// it returns silently; the remaining guards show a message instead.
        /// </summary>
        private void OnUnloadFromRobotRequest()
        {
            if (UnloadFromRobotRequest == null)
            {
                // Нет UnloadFromRobotRequest - ошибка
                return;
            }

            // Offline mode skips the robot unload without telling the user.
            if (DBUtils.IsOffline)
                return;            

            var stockDetail = grdDetail.BindingSource.Current as STOCK_DETAIL;
            if (stockDetail == null)
            {
                UtilsArm.ShowMessageInformationOK("Не выбрано ни одной позиции");
                return;
            }

            if (_mainPresenter == null)
            {
                UtilsArm.ShowMessageInformationOK("Не задан _mainPresenter");
                return;
            }

            // The (int) cast drops any fractional part, so an accessible amount of 2.5 asks for 2
            // units.
            var chequeItem = _mainPresenter.CreateChequeItemByStockDetail((int)stockDetail.ACCESSIBLE, stockDetail);
            if (chequeItem == null)
            {
                UtilsArm.ShowMessageInformationOK("Не удалось создать CHEQUE_ITEM");
                return;
            }

            // The form's own handler is among the subscribers, so this call reaches
            // OnUnloadFromRobotRequest(object, ChequeItemEventArgs) below.
            UnloadFromRobotRequest(this, new ralraRex.ARMCasherNew.View.ChequeItemEventArgs(chequeItem));
        }

        /// <summary>
        /// Queues the unload for the cheque item. Items with zero or negative quantity are skipped.
        /// </summary>
        private void OnUnloadFromRobotRequest(object sender, ralraRex.ARMCasherNew.View.ChequeItemEventArgs e)
        {
            if (e.ChequeItem.QUANTITY <= 0)
                return;

            // isFirst is true for a quantity of 1 or less and false otherwise, so a quantity of 3
            // passes false.
            bool isFirst = e.ChequeItem.QUANTITY <= 1 ? true : false;
            _mainPresenter.TestAndAddForUnloadOrder(e.ChequeItem, true, isFirst);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Detaches the handlers that link the grids and the longer-lived LotSelector to this form.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            this.checkShowAllRemains.CheckStateChanged -= checkShowAllRemains_CheckStateChanged;
            // The box is unchecked after its handler is removed, so this reset does not reach
            // LotSelector.CheckShowAllRemains.
            checkShowAllRemains.Checked = false;
            this.checkShowRemainingOnly.CheckStateChanged -= checkShowOnlyRemaining_CheckStateChanged;
            grdAnalog.DataGridView.Click -= grdAnalog_Click;
            grdDetail.DataGridView.Click -= grdDetail_Click;
            Load -= FrmLotsSelectOnLoad;
            grdDetail.DataGridView.CellFormatting -= customDataGridViewCellFormattingEventHandler;
            grdDetail.DataGridView.CellPainting -= ProAptekaGridCellPainter.DataGridViewCellPainting;
            grdAnalog.DataGridView.CellFormatting -= GridCellFormatter.ProAptekaLotsSelectCellFormatting;
            grdAnalog.DataGridView.CellPainting -= ProAptekaGridCellPainter.DataGridViewCellPainting;
            grdDetail.BindingSource.CurrentChanged -= grdDetail_BindingSource_CurrentChanged;
            grdAnalog.BindingSource.CurrentChanged -= grdAnalog_BindingSource_CurrentChanged;
            grdCompensatedDiscount.BindingSource.CurrentChanged -= grdDetail_BindingSource_CurrentChanged;
            grdProvisorProgramm.BindingSource.CurrentChanged -= grdDetail_BindingSource_CurrentChanged;

            // After this, a reload of the selector can no longer touch the disposed grids.
            LotSelector.ListChanged -= LotSelector_ListChanged;

            base.OnClosed(e);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Assigning Mask raises TextChanged unless the caller detaches that handler first, as the
        /// constructor and the load handler do.
        /// </summary>
        private string Mask
        {
            get { return txtSearch.Text; }
            set { txtSearch.Text = value; }
        }

        /// <summary>
        /// Длительность выполнения запроса на получение остатков
        /// </summary>
        public TimeSpan QueryDuration
        {
            // The difference between the selector's two query timestamps.
            get { return LotSelector.StockQueryEnd - LotSelector.StockQueryStart; }
        }

        /// <summary>
        /// Repopulates the grid's existing list in place, so the BindingSource keeps the same list
        /// object, and tries to keep the cursor on the same lot. The precondition is that
        /// grid.DataSource is either null or already a List&lt;T&gt;.
        /// </summary>
        private void SetGridDataSource<T>(ARMTableEditorControl grid, object dataSource, bool bindingSourceAttach = true) where T : class
        {
            // Id лота, на котором стоит курсор, чтобы вернуться к нему после обновления источника
            Guid prevStockDetail = Guid.Empty; // Id лота, на котором стоит курсор
            // Records the ID_LOT_GLOBAL of the current row. Only STOCK_DETAIL and
            // COMPENSATED_DISCOUNT_DETAIL are recognised; for any other T the id stays Guid.Empty
            // and the cursor goes to the first row.
            if (typeof(T) == typeof(STOCK_DETAIL))
                prevStockDetail = grid.BindingSource.Current == null ? Guid.Empty : (grid.BindingSource.Current as STOCK_DETAIL).ID_LOT_GLOBAL;
            else if (typeof(T) == typeof(COMPENSATED_DISCOUNT_DETAIL))
                prevStockDetail = grid.BindingSource.Current == null ? Guid.Empty : (grid.BindingSource.Current as COMPENSATED_DISCOUNT_DETAIL).ID_LOT_GLOBAL;

            // The sort is cleared while the list changes and restored afterwards.
            string prevSoring = grid.BindingSource.Sort;
            grid.BindingSource.Sort = "";

            // Binding is suspended during the clear and refill, so the grid does not react to the
            // list while it is half built.
            grid.BindingSource.SuspendBinding();
            try
            {

                List<T> result;
                // On first use a new List<T> becomes the data source. Later calls clear that same
                // list and refill it.
                if (grid.DataSource == null)
                {
                    result = new List<T>();
                    grid.DataSource = result;
                }
                else
                {
                    // A direct cast, so a grid bound to a different list type throws here.
                    result = (List<T>)grid.DataSource;
                    result.Clear();
                }

                // Если параметр dataSource - последовательность элементов, добавляем её к списку
                if (dataSource is System.Collections.IEnumerable)
                    result.AddRange((IEnumerable<T>)dataSource);
            }
            finally
            {
                // The CurrentChanged handler is always detached before binding resumes, so the
                // reset and the repositioning below do not trigger analog or replacement queries.
                // When bindingSourceAttach is false it stays detached.
                grid.BindingSource.CurrentChanged -= grdDetail_BindingSource_CurrentChanged;
                grid.BindingSource.ResumeBinding();
                // Resets the bindings so the grid redraws from the refilled list; false means the
                // schema is unchanged.
                grid.BindingSource.ResetBindings(false);
                // The saved sort string is reapplied after the refresh.
                grid.BindingSource.Sort = prevSoring;

                // Установка позиции
                int newPos = 0;
                // The saved id is looked up in the underlying list. An empty id, a different list
                // type or a lot that is no longer present gives -1.
                if (typeof(T) == typeof(STOCK_DETAIL))
                    newPos = prevStockDetail == Guid.Empty || !(grid.DataSource is List<STOCK_DETAIL>) ? -1 :
                         (grid.DataSource as List<STOCK_DETAIL>).FindIndex(x => x.ID_LOT_GLOBAL == prevStockDetail);
                else if (typeof(T) == typeof(COMPENSATED_DISCOUNT_DETAIL))
                    newPos = prevStockDetail == Guid.Empty || !(grid.DataSource is List<COMPENSATED_DISCOUNT_DETAIL>) ? -1 :
                         (grid.DataSource as List<COMPENSATED_DISCOUNT_DETAIL>).FindIndex(x => x.ID_LOT_GLOBAL == prevStockDetail);

                // Any miss is mapped to the first row. For example, a lot found at index 5 keeps
                // position 5, and a vanished lot moves the cursor to 0.
                newPos = newPos < 0 ? 0 : newPos;
                // With an empty list Count is 0, so the position is left alone.
                if (newPos < grid.BindingSource.Count)
                {
                    grid.BindingSource.Position = newPos;
                }

                // Only callers that pass true get the handler back after the update.
                if (bindingSourceAttach)
                    grid.BindingSource.CurrentChanged += grdDetail_BindingSource_CurrentChanged;
            }
        }

        /// <summary>
        /// Picks the lot under the cursor and closes the dialog with OK. After typing, the first
        /// call reloads the list instead.
        /// </summary>
        private void Enter()
        {
            // Pending typed text is applied first. The cashier then sees the new rows and presses
            // Enter again to pick.
            if (applyFilter)
            {
                Refresh();
                return;
            }

            // Acts only when the focused control is a grid with a current row. Focus on the search
            // box does nothing beyond the reload above.
            if (_focusedControl is ARMTableEditorControl && (_focusedControl as ARMTableEditorControl).BindingSource.Current != null)
            {
                STOCK_DETAIL detail = null;

                // Compensated rows are not STOCK_DETAIL, so the matching lot is fetched from the
                // stock cache by ID_LOT_GLOBAL.
                if (tabControlMaster.SelectedTab == tabPageCompensatedDiscount && _focusedControl == grdCompensatedDiscount)
                {
                    // The cd value is read inside the cache query below before the null check, and
                    // a row that cannot be cast yields null here.
                    var cd = grdCompensatedDiscount.BindingSource.Current as COMPENSATED_DISCOUNT_DETAIL;

                    var cacheManager = new MemoryCacheManager(MemoryCache.Default);
                    var stocks = new StocksCache(cacheManager).GetCache();
                    var foundLot = stocks.Where(x => x.Value.ID_LOT_GLOBAL == cd.ID_LOT_GLOBAL);
                    if (foundLot.Any())
                    {
                        // This is the cached STOCK_DETAIL object itself, so the flag set next is
                        // written onto the shared cache entry.
                        detail = foundLot.First().Value;

                        if (cd != null)
                        {
                            // Carries the compensated row's IS_MY_HEALTH_ONLY onto the lot before
                            // it is returned to the caller.
                            detail.IS_MY_HEALTH_ONLY = cd.IS_MY_HEALTH_ONLY;
                        }
                    }
                }

                else if (_isDamaged)
                {
                    // A damaged-KIZ pick skips the KIZ-only restriction that applies to ordinary
                    // picks.
                    detail = CurrentStockDetail;
                }
                else
                {
                    detail = CurrentStockDetail;

                    // Some goods can only be chosen by scanning their KIZ. For those, Enter
                    // returns without picking.
                    if (LotSelector.IsGoodsChooseOnlyByKiz(detail))
                        return;
                }

                if (detail == null) return;

                if (LotSelector.CheckOnlyView(detail))
                {
                    txtSearch.SelectAll();
                    txtSearch.Focus();
                    return;
                }

                // With no base cheque, Guid.Empty is passed as the cheque id.
                Guid chequeId = _baseCheque != null ? _baseCheque.ID_CHEQUE_GLOBAL : Guid.Empty;
                var accessible = stockBl.GetAccessible(detail.ID_LOT_GLOBAL, chequeId);
                detail.ACCESSIBLE = accessible;

                // The quantity is fetched fresh rather than taken from the grid, so a lot emptied
                // since the list loaded is refused. For example, goods id 123 with accessible 0
                // shows the message and the dialog stays open. Rows with ID_GOODS 0 are exempt.
                if (detail != null && detail.ACCESSIBLE <= 0 && detail.ID_GOODS != 0)
                {
                    UtilsArm.ShowMessageInformationOK(String.Format("Товар '{0}' не может быть выбран т.к. доступное количество '{1}'", detail.GOODS_NAME, detail.ACCESSIBLE));
                    return;
                }

                // The type of the search text determines which search permission must be
                // validated: barcode or short internal barcode.
                StringType retStringType = StringTypeDetector.GetStringType(txtSearch.Text);

                switch (retStringType)
                {
                    case StringType.Barcode:
                        ArmSecurityManager.OperationPermitionValidation(ArmSecurityOperation.SearchByBarcode);
                        break;

                    case StringType.InternalBarcodeShort:
                        ArmSecurityManager.OperationPermitionValidation(ArmSecurityOperation.SearchByBarcodeInternal);
                        break;
                }

                // In internal-barcode-only mode the pick must come from an internal barcode. With
                // IsConfirmChooseByBarcode also set, the typed text must equal this lot's
                // INTERNAL_BARCODE exactly.
                if (AppConfigurator.IsSearchByInternalBarcodeOnly)
                {
                    if (StringTypeDetector.GetStringType(txtSearch.Text) != StringType.InternalBarcode
                        || (AppConfigurator.IsConfirmChooseByBarcode && detail != null
                            && txtSearch.Text != detail.INTERNAL_BARCODE))
                    {
                        UtilsArm.ShowMessageInformationOK("Подбор товара в чек возможен только по внутреннему ШК");
                        return;
                    }
                }

                // The lot is handed back through the shared selector. IS_DAMAGED is set on the
                // same object, and setting DialogResult closes the modal form.
                LotSelector.CurrentStockDetail = detail;
                LotSelector.CurrentStockDetail.IS_DAMAGED = _isDamaged;
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Opens the unmet-demand card, prefilled from grdDetail's current lot. Without a current
        /// lot, only the name is filled, taken from the search text.
        /// </summary>
        private void ShiftF4()
        {
            if (DBUtils.IsOffline)
            {
                UtilsArm.ShowMessageInformationOK("Невозможно занесение неудовлетворенного спроса в офф-лайн режиме");
                return;
            }

            using (var frm = new FrmGoodsCard())
            {
                // grdDetail is read whatever grid has focus, and the cast assumes its rows are
                // STOCK_DETAIL.
                if (grdDetail.BindingSource.Current != null)
                {
                    var cd = (STOCK_DETAIL)grdDetail.BindingSource.Current;
                    frm.Item.GOODS_NAME = cd.GOODS_NAME;
                    frm.Item.PRODUCER_NAME = cd.PRODUCER_NAME;
                    frm.Item.ID_GOODS = cd.ID_GOODS;
                }
                else
                {
                    frm.Item.GOODS_NAME = txtSearch.Text;
                }
                frm.ShowDialog();
            }
        }

        //выбор бракованного КИЗа для замены товара
        private void ShiftF11()
        {
            // Runs the normal Enter path with _isDamaged raised, so the chosen lot is returned
            // marked IS_DAMAGED. The flag is lowered right after. Nothing happens when no lot is
            // current.
            if (CurrentStockDetail != null)
            {
                if (CurrentStockDetail.IS_KIZ)
                {
                    _isDamaged = true;

                    // Enter may close the dialog with OK, or may return early on any of its
                    // checks, in which case the flag is simply reset.
                    Enter();

                    _isDamaged = false;
                }
                else
                {
                    MessageBox.Show(@"Товар не имеет КИЗ", @"Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }


        #region Interactive methods

        /// <summary>
        /// Applies saved FormSettings to the checkboxes. Each handler is detached while its box is
        /// set, so restoring a state does not start analog queries.
        /// </summary>
        private void LoadParamToObject(bool withAnalog)
        {
            var synonim = FormSettings.ContainsKey("checkFindSub");
            // The analog box is restored only when a saved value exists. Saved "False", no
            // marketing data and withAnalog true give an unchecked box; any marketing data turns
            // it on whenever withAnalog is true.
            if (FormSettings.ContainsKey("chkShowAnalog"))
            {
                chkShowAnalog.CheckedChanged -= chkShowAnalog_CheckedChanged;
                // Garronex marketing events force analogs on even if they were saved as off.
                chkShowAnalog.Checked = withAnalog && (Utils.GetBool(FormSettings["chkShowAnalog"])
                    || GarroNexBL.HasGarroNexMarketingEventData);
                // With withAnalog false the box is disabled and its handler is left detached, so
                // the cashier cannot turn analogs on.
                if (!withAnalog)
                    chkShowAnalog.Enabled = false;
                else 
                    chkShowAnalog.CheckedChanged += chkShowAnalog_CheckedChanged;
            }

            if (FormSettings.ContainsKey("chkShowDescr"))
            {
                chkShowDescr.CheckedChanged -= chkShowDescr_CheckedChanged;
                chkShowDescr.Checked = Utils.GetBool(FormSettings["chkShowDescr"]);
                chkShowDescr.CheckedChanged += chkShowDescr_CheckedChanged;
            }

            // Follows the same rules as the analog box, and shares the same handler.
            if (FormSettings.ContainsKey("chkShowSymonim"))
            {
                chkShowSymonim.CheckedChanged -= chkShowAnalog_CheckedChanged;
                chkShowSymonim.Checked = withAnalog && (Utils.GetBool(FormSettings["chkShowSymonim"])
                    || GarroNexBL.HasGarroNexMarketingEventData);
                if (!withAnalog)
                    chkShowSymonim.Enabled = false;
                else
                    chkShowSymonim.CheckedChanged += chkShowAnalog_CheckedChanged;
            }
                

            // The saved sort of grdDetail is restored unless sorting is locked by configuration.
            if (FormSettings.ContainsKey("sort") && !AppConfigurator.PreventStockSortModeChange)
            {
                grdDetail.BindingSource.Sort = FormSettings["sort"];
            }
        }

        /// <summary>
        /// GetFormSettings must run first, because LoadParamToObject reads FormSettings.
        /// </summary>
        private void InitFormParam(bool withAnalog)
        {
            GetFormSettings();
            LoadParamToObject(withAnalog);
        }

        /// <summary>
        /// Opens the series editor for grdDetail's current lot. Offline mode is refused with a
        /// message, and rows with ID_GOODS 0 are ignored.
        /// </summary>
        private void SetSeries()
        {
            if (DBUtils.IsOffline)
            {
                UtilsArm.ShowMessageInformationOK("Невозможно занесение серий в офф-лайн режиме");
                return;
            }

            STOCK_DETAIL item = grdDetail.BindingSource.Current as STOCK_DETAIL;

            if (item != null)
            {
                if (item.ID_GOODS == 0)
                {
                    return;
                }

                IDataService dataService = new DataService_BL(MultiServerBL.ServerConnectionString);
                  
                // With DisableEditKizLotSeries set, KIZ lots open the editor with series editing
                // disabled.
                var disableKizSeries = AppConfigurator.DisableEditKizLotSeries && item.IS_KIZ;   

                SeriesController seriesController =new SeriesController(dataService,Guid.Empty, disableKizSeries,item.ID_GOODS);
                DataRowItem dataRowItem = new DataRowItem(item.ID_SERIES, Guid.Empty, string.Empty, string.Empty);
                DialogResult result = seriesController.EditDialog(dataRowItem, EEditMode.Edit);
                if (result != DialogResult.OK)
                    return;

                // The series is assigned and synced only for lots with a real global id, but the
                // list reloads after any OK.
                if (item.ID_LOT_GLOBAL != Guid.Empty)
                {
                    seriesController.Assign(item.ID_LOT_GLOBAL, dataRowItem);
                    DataSyncBL.Instance.SyncStockDetail();
                }
                // The reload goes through ListChanged, so the grids show the updated series.
                _lotSelector.RefreshList(true);
            }
        }

        /// <summary>
        /// Collapses or opens both description panels together, then reloads the lot description.
        /// </summary>
        private void ShowDescription()
        {
            scLot.Panel2Collapsed = !chkShowDescr.Checked;
            scAnalog.Panel2Collapsed = !chkShowDescr.Checked;
            LoadDescription();
        }

        /// <summary>
        /// Runs when the analog or synonym box changes, and once from the constructor.
        /// </summary>
        private void ShowAnalog()
        {
            // The lower area stays open while GarroNex is enabled even with both boxes off,
            // because that mode can still return rows.
            bool hideAnalogGrid = !chkShowAnalog.Checked && !chkShowSymonim.Checked && !AppConfigurator.EnableGarroNex;
            SetGridsVisibility(hideAnalogGrid);

            // With both boxes off on the lots tab, focus returns to the main grid so that keys act
            // on lots.
            if (!chkShowAnalog.Checked && !chkShowSymonim.Checked && tabControlMaster.SelectedTab == tabPageLots)
            {
                SetFocusedControl(grdDetail);
            }

            RefreshAnalogSynonym();
        }

        /// <summary>
        /// With the replacements grid enabled, only the analog half collapses. Otherwise the whole
        /// lower area follows hideAnalogGrid and the replacements half is always collapsed.
        /// </summary>
        private void SetGridsVisibility(bool hideAnalogGrid)
        {
            if (_showReplacementsGrid)
            {
                scReplacementAndAnalogGrids.Panel2Collapsed = hideAnalogGrid;
            }
            else
            {
                scMain.Panel2Collapsed = hideAnalogGrid;
                scReplacementAndAnalogGrids.Panel1Collapsed = true;
            }
        }

        /// <summary>
        /// Maps the selected tab to its grid and returns null for any other tab. Tab,
        /// RefreshReplacements and RefreshAnalogSynonym use it.
        /// </summary>
        private ARMTableEditorControl GetCurrentGrid()
        {
            if (tabControlMaster.SelectedTab == tabPageLots)
            {
                return grdDetail;
            }
            else if (tabControlMaster.SelectedTab == tabPageCompensatedDiscount)
            {
                return grdCompensatedDiscount;
            }
            else if (tabControlMaster.SelectedTab == tabPageProvisorProgramm)
            {
                return grdProvisorProgramm;
            }

            return null;
        }

        /// <summary>
        /// Static, so it is shared by every instance of this form. A new replacement query cancels
        /// the previous one, even one started by an earlier dialog.
        /// </summary>
        private static CancellationTokenSource cancellationTokenSourceReplacement;
        private bool _showReplacementsGrid;

        /// <summary>
        /// Static in the same way. Each analog/synonym query cancels the previous one, and
        /// FormClosing cancels the last.
        /// </summary>
        private static CancellationTokenSource cancellationTokenSourceSynonym;

        /// <summary>
        /// Fills the replacements grid for the current row of the selected tab's grid.
        /// </summary>
        private void RefreshReplacements()
        {
            // Cancelling the old source stops only its continuation; a query already running still
            // finishes in the background.
            if (cancellationTokenSourceReplacement != null)
                cancellationTokenSourceReplacement.Cancel();

            cancellationTokenSourceReplacement = new CancellationTokenSource();

            var gridFor = GetCurrentGrid();

            // Nothing is queried when the replacements grid is off or the grid is empty, and
            // grdReplacement then keeps its previous rows.
            if (_showReplacementsGrid && gridFor.BindingSource.Count > 0)
            {
                var sd = gridFor.BindingSource.Current as STOCK_DETAIL;
                if (sd != null)
                {
                    // The query runs on the thread pool. Its continuation is scheduled on the UI
                    // synchronization context captured here, so the grid is updated on the UI
                    // thread. An empty result unbinds the grid.
                    Task.Factory.StartNew(() =>
                    {
                        return _replacementBl.ListReplacements(sd, _baseCheque != null ? _baseCheque.CHEQUE_ITEMS : null);
                    }).ContinueWith(t =>
                    {
                        // The continuation observes the token, so a superseded replacement
                        // query never writes to the grid.
                        grdReplacement.DataSource = t.Result.Count == 0 ? null : t.Result;
                    }, cancellationTokenSourceReplacement.Token, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext());
                }
            }
        }

        /// <summary>
        /// Fills grdAnalog in one of two ways. If the selected tab's grid has rows, it queries by
        /// the goods id of the current row. If the grid is empty, it queries by the search mask, so
        /// analogs can be found when no lot matched.
        /// </summary>
        private void RefreshAnalogSynonym()
        {
            // A pending query is cancelled before the new source is created.
            if (cancellationTokenSourceSynonym != null)
                cancellationTokenSourceSynonym.Cancel();

            cancellationTokenSourceSynonym = new CancellationTokenSource();
            var token = cancellationTokenSourceSynonym.Token;

            ARMTableEditorControl grid;
            STOCK_DETAIL sd = null;
            COMPENSATED_DISCOUNT_DETAIL compDiscount = null;

            // The compensated row is captured before the task starts and is used later to decide
            // where focus goes.
            grid = GetCurrentGrid();
            compDiscount = grid.BindingSource.Current as COMPENSATED_DISCOUNT_DETAIL;

            // With analog, synonym and GarroNex all off, no query runs and grdAnalog keeps
            // whatever it holds.
            if (chkShowAnalog.Checked || chkShowSymonim.Checked || AppConfigurator.EnableGarroNex)
            {
                // A compensated-discount row carries no goods id, so it is resolved through the
                // stock cache by ID_LOT_GLOBAL.
                if (grid.BindingSource.Count > 0)
                {
                    sd = grid.BindingSource.Current as STOCK_DETAIL;
                    if (sd == null && compDiscount != null)
                    {
                        var stockDetails =
                            new StocksCache(new MemoryCacheManager(MemoryCache.Default)).GetCache();
                        var items = stockDetails.Where(x => x.Value.ID_LOT_GLOBAL == compDiscount.ID_LOT_GLOBAL);
                        if (items.Any())
                        {
                            sd = items.First().Value;
                        }
                    }
                    
                    if (sd != null)
                    {
                        // The goods id is copied into a local before the task starts, so the query
                        // uses the row that was current at this moment.
                        var goodsId = sd.ID_GOODS;

                        // The token goes both to the task and to ListAnalogSynonym. Continuations
                        // of a superseded call do not run.
                        Task.Factory.StartNew(() =>
                        {
                            return stockBl.ListAnalogSynonym(goodsId, null, chkShowAnalog.Checked, chkShowSymonim.Checked,
                                LotSelector.LgotaRecipeSeriaNumber, token);
                        }, token).ContinueWith(t =>
                        {
                            var analogSynonym = from i in t.Result
                                                where true
                                                select i;

                            // The logo-box filter is applied again only when at least one logo box
                            // is checked.
                            if (t.Result != null)
                            {
                                if (ucLogoProaptekaCheckBox.chkLogoSymevan.Checked || ucLogoMyHealthCheckBox.chkLogoMyHealth.Checked || ucLogoCoinCheckBox.chkLogoCoin.Checked)
                                {
                                    // Делаем ещё раз фильтрацию, т.к. в списке могут быть лоты из других источников (например, лоты из обычного источника для всплывающих аналогов)
                                    analogSynonym = LotSelector.FilterLot.GetLots(t.Result);
                                }
                            }

                            // проверяем признак того, что нужно показать записи согласно скидке Лгота Краснодар
                            if (!String.IsNullOrEmpty(LotSelector.LgotaRecipeSeriaNumber))
                            {
                                ICacheManager cacheManager = new MemoryCacheManager(MemoryCache.Default);
                                var stockDetailFilter = new StockDetailByLgotaSerialNumberFilter(LotSelector.LgotaRecipeSeriaNumber, 0, cacheManager);
                                stockDetailFilter.ApplyFilter(ref analogSynonym);
                            }

                            // The cancellation check is made right before the UI is touched, so a
                            // superseded result is dropped even after all the filtering.
                            if (token.IsCancellationRequested)
                                return;

                            grdAnalog.BindingSource.DataSource = analogSynonym.ToList();
                            // The tab title depends on the unfiltered result count, so it can
                            // announce analogs when filtering left none.
                            tabPageLots.Text = t.Result.Count == 0 ? "Партии:" : "Партии (подобраны с учетом аналогов и синонимов):";

                            // Focus returns to the main grid only for lot rows. For a compensated
                            // row the focused control stays unchanged.
                            if (compDiscount == null)
                            {
                                SetFocusedControl(grid);
                            }

                            // With analogs and synonyms off, the lower area still opens if the
                            // query found anything, as the garronex path can return rows.
                            if (!chkShowAnalog.Checked && !chkShowSymonim.Checked && t.Result.Count == 0)
                            {
                                SetGridsVisibility(true);
                            }
                            else
                            {
                                SetGridsVisibility(false);
                            }
                        }, token, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext());

                        return;
                    }

                    // The grid has rows but no lot could be resolved, for example a compensated
                    // row missing from the cache. The analog grid is then cleared.
                    grdAnalog.BindingSource.DataSource = null;
                    return;
                }

                // Turns the typed mask into a pattern: each "*" becomes "%" and a "%" is appended,
                // so "asp*in" becomes "asp%in%". Goods id 0 selects this mask search.
                var mask = Mask.Replace("*", "%") + "%";
                // Runs when the selected tab's grid is empty, with the same cancellation and
                // filtering as the goods-id query above.
                Task.Factory.StartNew(() =>
                { 
                   return  stockBl.ListAnalogSynonym(0, mask, chkShowAnalog.Checked, chkShowSymonim.Checked,
                       LotSelector.LgotaRecipeSeriaNumber, token);
                }, token).ContinueWith(t =>
                {
                    var analogSynonym = from i in t.Result
                        where true
                        select i;

                    if (t.Result != null)
                    {
                        if (ucLogoProaptekaCheckBox.chkLogoSymevan.Checked || ucLogoMyHealthCheckBox.chkLogoMyHealth.Checked || ucLogoCoinCheckBox.chkLogoCoin.Checked)
                        {
                            // Делаем ещё раз фильтрацию, т.к. в списке могут быть лоты из других источников (например, лоты из обычного источника для всплывающих аналогов)
                            analogSynonym = LotSelector.FilterLot.GetLots(t.Result);
                        }
                    }

                    // проверяем признак того, что нужно показать записи согласно скидке Лгота Краснодар
                    if (!String.IsNullOrEmpty(LotSelector.LgotaRecipeSeriaNumber))
                    {
                        ICacheManager cacheManager = new MemoryCacheManager(MemoryCache.Default);
                        var stockDetailFilter = new StockDetailByLgotaSerialNumberFilter(LotSelector.LgotaRecipeSeriaNumber, 0, cacheManager);
                        stockDetailFilter.ApplyFilter(ref analogSynonym);
                    }

                    if (token.IsCancellationRequested)
                        return;

                    grdAnalog.BindingSource.DataSource = analogSynonym.ToList();
                    tabPageLots.Text = t.Result.Count == 0 ? "Партии:" : "Партии (подобраны с учетом аналогов и синонимов):";

                    // The main grid is empty on this path, so focus moves to the analogs whenever
                    // the query found anything.
                    if (t.Result.Count > 0)
                    {
                        SetFocusedControl(grdAnalog);
                    }
                }, token, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        /// <summary>
        /// Runs only while descriptions are shown. Without a current lot, goods id 0 is passed.
        /// </summary>
        private void RefreshLotDescr()
        {
            if (chkShowDescr.Checked)
            {
                var currentStockDetail = grdDetail.BindingSource.Current as STOCK_DETAIL;

                lotDescription.GoodsId = currentStockDetail != null ? currentStockDetail.ID_GOODS : 0;
            }
        }

        /// <summary>
        /// Both the analog and replacement grids feed the same analogDescription panel, so the grid
        /// whose row changed last decides what it shows.
        /// </summary>
        private void RefreshAnalogSynonymDescr(ARMTableEditorControl grid)
        {
            if (chkShowDescr.Checked)
            {
                // Analog rows are STOCK_ANALOG_SYNONYM and replacement rows are STOCK_DETAIL, so
                // each grid is cast separately.
                if (grid == grdAnalog)
                {
                    var cd = grid.BindingSource.Current as STOCK_ANALOG_SYNONYM;
                    analogDescription.GoodsId = cd != null ? cd.ID_GOODS : 0;
                }


                if (grid == grdReplacement)
                {
                    var currentStockDetailSubstitute = grid.BindingSource.Current as STOCK_DETAIL;
                    analogDescription.GoodsId = currentStockDetailSubstitute != null ? currentStockDetailSubstitute.ID_GOODS : 0;
                }
            }
        }

        /// <summary>
        /// The value is passed to LotSelector only while the lots tab is selected. Tab selection
        /// replays this handler.
        /// </summary>
        private void checkShowAllRemains_CheckStateChanged(object sender, EventArgs e)
        {
            if (tabControlMaster.SelectedTab == tabPageLots)
            {
                LotSelector.CheckShowAllRemains = checkShowAllRemains.Checked;
            }
        }

        /// <summary>
        /// Updates the shared description panel from the newly selected analog row.
        /// </summary>
        private void grdAnalog_BindingSource_CurrentChanged(object sender, EventArgs e)
        {
            RefreshAnalogSynonymDescr(grdAnalog);
        }

        /// <summary>
        /// Shared handler for the three main grids. Events from a grid whose tab is not selected
        /// are ignored. The others reload description, replacements and analogs, and show the
        /// replacement hint for a lot whose garronex status has the Found flag.
        /// </summary>
        private void grdDetail_BindingSource_CurrentChanged(object sender, EventArgs e)
        {
            var bindingSource = (sender as BindingSource);
            if (bindingSource == grdDetail.BindingSource && tabControlMaster.SelectedTab != tabPageLots)
            {
                return;
            }
            if (bindingSource == grdCompensatedDiscount.BindingSource && tabControlMaster.SelectedTab != tabPageCompensatedDiscount)
            {
                return;
            }
            if (bindingSource == grdProvisorProgramm.BindingSource && tabControlMaster.SelectedTab != tabPageProvisorProgramm)
            {
                return;
            }

            // The analog grid is cleared first, so rows of the previous lot are not shown while
            // the new query runs.
            grdAnalog.DataSource = null;
            LoadDescription();
            RefreshReplacements();
            RefreshAnalogSynonym();

            var currentIndex = grdDetail.CurrentRowIndex;
            if (currentIndex < 0)
                return;

            if (bindingSource == null)
                return;

            var stockDetail = bindingSource.Current as STOCK_DETAIL;
            if (stockDetail == null)
                return;

            // GARRONEX_STATUS is treated as flags, so any status that includes Found shows the
            // hint, even with other bits set.
            ChequeReplacementIcon.Visible = ((GarroNexBL.ReplacementStatus)stockDetail.GARRONEX_STATUS).HasFlag(GarroNexBL.ReplacementStatus.Found);
        }

        /// <summary>
        /// For an analog row whose REC_TYPE is "Z", finds its lot in the stock cache and asks
        /// Promotion for a substitute linking it to the main grid's lot, then shows that
        /// promotion's key phrase. Any other row clears the label.
        /// </summary>
        private void DataGridViewOnSelectionChanged(object sender, EventArgs eventArgs)
        {
            if (CurrentStockAnalogSynonym != null && CurrentStockAnalogSynonym.REC_TYPE == "Z")
            {
                var cacheManager = new MemoryCacheManager(MemoryCache.Default);
                var stockDetails = new StocksCache(cacheManager).GetCache();
                var items =
                    stockDetails.Where(x => x.Value.ID_LOT_GLOBAL == CurrentStockAnalogSynonym.ID_LOT_GLOBAL);

                // The promotion is built with the analog lot as its only substitute. If the cache
                // lookup fails or no main lot is current, the label keeps its previous text.
                var promotion = new Promotion();
                if (items.Any())
                {
                    var currentStockDetail = items.Select(x => x.Value).First();
                    var promotionItem = new PROMOTION_ITEM(currentStockDetail, PROMOTION_ITEM.EType1.SUBSTITUTE);
                    promotion.Substitutes.Add(promotionItem);

                    var lot = grdDetail.BindingSource.Current as STOCK_DETAIL;
                    if (lot != null)
                    {
                        var substitute = promotion.GetPromotion(currentStockDetail.ID_GOODS_GLOBAL, Promotion.EType.SUBSTITUTE,
                            lot.ID_GOODS_GLOBAL);
                        if (substitute != null)
                        {
                            labelKeyPhraseSubstitute.Text = substitute.KEY_PHRASE_SUBSTITUTE;
                        }
                        else
                        {
                            labelKeyPhraseSubstitute.Text = String.Empty;
                        }
                    }
                }
            }
            else
            {
                labelKeyPhraseSubstitute.Text = String.Empty;
            }

        }

        /// <summary>
        /// Refreshes only the lot description. The analog description follows its own
        /// CurrentChanged handlers.
        /// </summary>
        private void LoadDescription()
        {
            RefreshLotDescr();
        }

        /// <summary>
        /// Reloads the list through the selector, but leaves applyFilter as it is.
        /// </summary>
        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            _lotSelector.RefreshList(true);
        }

        /// <summary>
        /// No reload happens per keystroke. The new mask takes effect on the next Enter or F5.
        /// </summary>
        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            applyFilter = true;
            LotSelector.Mask = txtSearch.Text;
        }

        /// <summary>
        /// Main load setup: restores options, fills an empty list, wires the selection handlers,
        /// adds formatting unless the licence is Gardelia, then restores splitter positions and fits
        /// the window to the screen.
        /// </summary>
        private void FrmLotsSelectNew_Load(object sender, EventArgs e)
        {
            if (!MetaData.Core.Utils.IsDesignMode(this))
            {
                // Reapplies the saved checkbox states, without reloading FormSettings.
                LoadParamToObject(WithAnalog);

                SetFocusedControl(grdDetail);

                // если еще не выполняли обновление остатков в данной БД, то делаем это
                if (grdDetail.DataSource == null || grdDetail.BindingSource.Count == 0)
                {
                    // The reload goes through ListChanged, which fills the grids.
                    LotSelector.RefreshList(true);
                }

                if (!chkShowAnalog.Checked && !chkShowSymonim.Checked)
                {
                    SetFocusedControl(grdDetail);
                }

                scLot.Panel2Collapsed = !chkShowDescr.Checked;
                scAnalog.Panel2Collapsed = !chkShowDescr.Checked;

                // All three main grids share one CurrentChanged handler. It ignores grids whose
                // tab is not selected.
                grdDetail.BindingSource.CurrentChanged += grdDetail_BindingSource_CurrentChanged;
                grdCompensatedDiscount.BindingSource.CurrentChanged += grdDetail_BindingSource_CurrentChanged;
                grdProvisorProgramm.BindingSource.CurrentChanged += grdDetail_BindingSource_CurrentChanged;
                // Invoked once by hand, so the initial row gets its description, replacements and
                // analogs without waiting for the cursor to move.
                grdDetail_BindingSource_CurrentChanged(grdDetail.BindingSource, new EventArgs());
                grdAnalog.BindingSource.CurrentChanged += grdAnalog_BindingSource_CurrentChanged;
                grdReplacement.BindingSource.CurrentChanged += grdReplacement_BindingSource_CurrentChanged;
                // The mask is set again without marking applyFilter. Selecting all of it lets the
                // first keystroke replace the text.
                txtSearch.TextChanged -= txtSearch_TextChanged;
                txtSearch.Text = LotSelector.Mask;
                txtSearch.TextChanged += txtSearch_TextChanged;

                if (!string.IsNullOrEmpty(txtSearch.Text))
                {
                    txtSearch.SelectionStart = 0;
                    txtSearch.SelectionLength = txtSearch.Text.Length;
                }
                
                // With the Gardelia licence, grids only get the grid's own coloring and the logo
                // filter boxes are hidden. Every other licence gets the custom formatters and
                // painters and the logo filters.
                if (AppConfigurator.LicensedToGardelia) 
                {
                    grdDetail.EnableColoring();
                    ucLogoProaptekaCheckBox.Visible = false;
                    ucLogoMyHealthCheckBox.Visible = false;
                    ucLogoCoinCheckBox.Visible = false;
                }
                else
                {
                    // The formatter reads txtSearch.Text on every cell, so each cell is formatted
                    // against the current search text.
                    customDataGridViewCellFormattingEventHandler =
                            (mySender, myEventArgs) =>
                            {
                                GridCellFormatter.FormLotsSelectCellFormatting(mySender,
                                    new CustomDataGridViewCellFormattingEventArgs(myEventArgs) { SearchString = txtSearch.Text });
                            };
                    grdDetail.DataGridView.CellFormatting += customDataGridViewCellFormattingEventHandler;

                    grdDetail.DataGridView.CellPainting += ProAptekaGridCellPainter.DataGridViewCellPainting;
                    grdAnalog.DataGridView.CellFormatting +=
                        (mySender, myEventArgs) =>
                        {
                            GridCellFormatter.FormLotsSelectCellFormatting(mySender,
                                new CustomDataGridViewCellFormattingEventArgs(myEventArgs) { SourceColorSetting = ColorSettingsUtils.SourceColorSetting.Stock });
                        };
                    grdAnalog.DataGridView.CellPainting += ProAptekaGridCellPainter.DataGridViewCellPainting;

                    grdAnalog.DataGridView.SelectionChanged += DataGridViewOnSelectionChanged;
                    grdAnalog.DataGridView.SelectionChanged += DataGridViewOnSelectionChanged;

                    grdReplacement.DataGridView.CellPainting += ProAptekaGridCellPainter.DataGridViewCellPainting;
                    grdReplacement.EnableColoring();

                    // All three logo boxes share one handler, which recomputes the lot-type filter
                    // from their combined state.
                    ucLogoProaptekaCheckBox.chkLogoSymevan.CheckedChanged += chkLogoProapteka_CheckedChanged;
                    ucLogoMyHealthCheckBox.chkLogoMyHealth.CheckedChanged += chkLogoProapteka_CheckedChanged;
                    ucLogoCoinCheckBox.chkLogoCoin.CheckedChanged += chkLogoProapteka_CheckedChanged;

                    // если запущены из модуля заказа
                    if (LotSelector.FilterLot.IsExternCall)
                    {
                        // Each comparison requires an exact single lot type, so a combined flags
                        // value checks none of the boxes. The handler is already attached, so each
                        // box checked here refilters the grids.
                        if (LotSelector.FilterLot.LotType == LotType.ProApteka)
                            ucLogoProaptekaCheckBox.chkLogoSymevan.Checked = true;
                        if (LotSelector.FilterLot.LotType == LotType.MyHealth)
                            ucLogoMyHealthCheckBox.chkLogoMyHealth.Checked = true;
                        if (LotSelector.FilterLot.LotType == LotType.Biopark)
                            ucLogoCoinCheckBox.chkLogoCoin.Checked = true;
                    }

                    // Focus starts in the analog grid when the caller asked for it, and only on
                    // this non-Gardelia branch.
                    if (_setFocusOnAnalog)
                    {
                        grdAnalog.Focus();
                        SetFocusedControl(grdAnalog);
                    }
                }

                grdDetail.DataGridView.CellFormatting += GridCellFormatter.FormLotsSelectCellFormattingNotGardelia;
                grdAnalog.DataGridView.CellFormatting += GridCellFormatter.FormLotsSelectCellFormattingNotGardelia;

                // Zero means "not saved", and then a fraction of the current size is used. For
                // example, an scMain height of 661 gives a splitter at (int)330.5, which is 330.
                var settings = new SettingsManager().LoadSettings();
                scMain.SplitterDistance = settings == null || settings.SplitterDistanceMain == 0 ?
                    (int)(0.5 * scMain.Height) : settings.SplitterDistanceMain;
                scLot.SplitterDistance = settings == null || settings.SplitterDistanceLot == 0 ?
                    (int)(0.8 * scLot.Width) : settings.SplitterDistanceLot;
                scAnalog.SplitterDistance = settings == null || settings.SplitterDistanceAnalog == 0 ?
                    (int)(0.8 * scAnalog.Width) : settings.SplitterDistanceAnalog;
                scReplacementAndAnalogGrids.SplitterDistance = settings == null || settings.SplitterDistanceReplacement == 0 ?
                    (int)(0.4 * scReplacementAndAnalogGrids.Height) : settings.SplitterDistanceReplacement;


                // Fits the window into the primary screen's working area. A 1920-pixel-wide form
                // on a 1366-pixel area becomes 1366 wide and moves to (0, 0).
                var bounds = Screen.PrimaryScreen.WorkingArea;
                var x = this.Width >= bounds.Width ? bounds.Width : this.Width;
                var y = this.Height >= bounds.Height ? bounds.Height : this.Height;

                // The form moves to the corner only when it was too large; otherwise its placement
                // is kept.
                if (this.Width >= bounds.Width || this.Height >= bounds.Height)
                    Location = new Point(0, 0);

                Size = new Size(x, y);
            }
        }

        private void grdReplacement_BindingSource_CurrentChanged(object sender, EventArgs e)
        {
            RefreshAnalogSynonymDescr(grdReplacement);
        }

        private void chkShowAnalog_CheckedChanged(object sender, EventArgs e)
        {
            ShowAnalog();
        }

        private void chkShowDescr_CheckedChanged(object sender, EventArgs e)
        {
            ShowDescription();
        }

        /// <summary>
        /// A scan arrives as a DataReceived event. If the scan changed the text, applyFilter is set
        /// and this Enter reloads rather than picks.
        /// </summary>
        private void txtSearch_OnDataReceived(ScannerDataReceivedEventArgs e)
        {
            Enter();
        }

        /// <summary>
        /// Rebuilds FilterLot.LotType from the three logo boxes and refilters the main and
        /// compensated grids from the full LotSelector.List. Unlike ListChanged, no 300-row cap
        /// applies here.
        /// </summary>
        private void chkLogoProapteka_CheckedChanged(object sender, EventArgs e)
        {
            // The checked boxes are OR-ed into a flags value, so Symevan plus MyHealth gives
            // ProApteka | MyHealth. With no box checked the type becomes All.
            LotType lotType = LotType.None;
            if (ucLogoProaptekaCheckBox.chkLogoSymevan.Checked || ucLogoMyHealthCheckBox.chkLogoMyHealth.Checked || ucLogoCoinCheckBox.chkLogoCoin.Checked)
            {
                if (ucLogoProaptekaCheckBox.chkLogoSymevan.Checked)
                    lotType |= LotType.ProApteka;
                if (ucLogoMyHealthCheckBox.chkLogoMyHealth.Checked)
                    lotType |= LotType.MyHealth;
                if (ucLogoCoinCheckBox.chkLogoCoin.Checked)
                    lotType |= LotType.Biopark;
            }
            else
            {
                lotType = LotType.All;
            }

            // применяем анализатор выборки источников
            LotSelector.FilterLot.LotType = lotType;

            // Nothing is rebound until the selector has loaded a list.
            if (LotSelector.List != null)
            {
#region Подобрать все записи Компенсируемых скидок

                var cacheManager = new MemoryCacheManager(MemoryCache.Default);
                IEnumerable<STOCK_DETAIL> listDetail = LotSelector.FilterLot.GetLots(LotSelector.List);
                IEnumerable<COMPENSATED_DISCOUNT_DETAIL> listCompDiscounts =
                    new CompensatedDiscountCache(cacheManager).GetCache()
                        .Where(x =>
                        {
                            return listDetail.Any(y => y.ID_LOT_GLOBAL == x.ID_LOT_GLOBAL);
                        });
#endregion

                if (listDetail != null)
                {
                    if (ucLogoProaptekaCheckBox.chkLogoSymevan.Checked || ucLogoMyHealthCheckBox.chkLogoMyHealth.Checked || ucLogoCoinCheckBox.chkLogoCoin.Checked)
                    {
                        // A second pass of the same filter runs over both lists when any box is
                        // checked.
                        listDetail =
                            LotSelector.FilterLot.GetLots(listDetail);
                        listCompDiscounts =
                            LotSelector.FilterLot.GetLots(listCompDiscounts);
                    }
                }

                // The handlers are detached here, and SetGridDataSource reattaches them because
                // bindingSourceAttach defaults to true.
                grdDetail.BindingSource.CurrentChanged -= grdDetail_BindingSource_CurrentChanged;
                grdCompensatedDiscount.BindingSource.CurrentChanged -= grdDetail_BindingSource_CurrentChanged;
                // An empty result still calls SetGridDataSource with null, which clears the grid
                // instead of keeping stale rows.
                if (listDetail != null && listDetail.Any())
                {
                    SetGridDataSource<STOCK_DETAIL>(grdDetail, listDetail);
                }
                else
                {
                    SetGridDataSource<STOCK_DETAIL>(grdDetail, null);
                }

                // The compensated rows are rebound even when their tab was removed.
                if (listCompDiscounts != null && listCompDiscounts.Any())
                {
                    SetGridDataSource<COMPENSATED_DISCOUNT_DETAIL>(grdCompensatedDiscount, listCompDiscounts);
                }
                else
                {
                    SetGridDataSource<COMPENSATED_DISCOUNT_DETAIL>(grdCompensatedDiscount, null);
                }

                RefreshAnalogSynonym();
            }

        }

        /// <summary>
        /// Cancels both pending background queries, so their continuations skip the grids, and then
        /// saves the options.
        /// </summary>
        private void FrmLotsSelectNew_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (cancellationTokenSourceReplacement != null)
                cancellationTokenSourceReplacement.Cancel();

            if (cancellationTokenSourceSynonym != null)
                cancellationTokenSourceSynonym.Cancel();

            // Сохранение настроек формы
            FormSettings["chkShowAnalog"] = chkShowAnalog.Checked.ToString();
            FormSettings["chkShowDescr"] = chkShowDescr.Checked.ToString();
            FormSettings["chkShowSymonim"] = chkShowSymonim.Checked.ToString();
            FormSettings["sort"] = grdDetail.BindingSource.Sort;
            // Writes the checkbox states and grdDetail's sort, which LoadParamToObject reads when
            // the form is next shown.
            WriteFormSettings(FormSettings);
        }

        /// <summary>
        /// Clicking the analog grid moves focus there only from the main or compensated grid, and
        /// only while analogs are active.
        /// </summary>
        private void grdAnalog_Click(object sender, EventArgs e)
        {
            if ((_focusedControl == grdDetail || _focusedControl == grdCompensatedDiscount)
                && (chkShowAnalog.Checked || chkShowSymonim.Checked || AppConfigurator.EnableGarroNex))
            {
                SetFocusedControl(grdAnalog);
            }
        }

        private void grdDetail_Click(object sender, EventArgs e)
        {
            SetFocusedControl(grdDetail);
        }

        private void grdCompensatedDiscount_Click(object sender, EventArgs e)
        {
            SetFocusedControl(grdCompensatedDiscount);
        }

        private void grdProvisorProgramm_Click(object sender, EventArgs e)
        {
            SetFocusedControl(grdProvisorProgramm);
        }
        #endregion

        /// <summary>
        /// Attached only when GoodsDefectConfig.IsNeedCheck is set. For lots with a valid defect,
        /// it prefixes the GOODS_NAME cell with the marker and colours it pink.
        /// </summary>
        void WarnGoodsDefectCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e == null) return;
            var grid = (DataGridView)sender;
            // Header cells (index -1) and every column other than GOODS_NAME are left untouched.
            if (e.ColumnIndex >= 0 && grid.Columns[e.ColumnIndex].Name == "GOODS_NAME" && e.RowIndex >= 0)
            {
                try
                {
                    var record = grid.Rows[e.RowIndex].DataBoundItem as STOCK_DETAIL;
                    // If anything inside fails, for example a row that is not a STOCK_DETAIL, the
                    // exception is swallowed and the cell keeps its default formatting.
                    if (record.IsGoodsDefectValid)
                    {
                        e.Value = "[БРАК] " + (e.Value == null ? "" : e.Value.ToString());
                        e.CellStyle.BackColor = System.Drawing.Color.Pink;
                        e.FormattingApplied = true;
                    }
                }
                catch { }
            }
        }

        #endregion

        /// <summary>
        /// Runs after every LotSelector.RefreshList. It rebuilds all three main grids from the new
        /// list, restores cursor positions and requeries analogs.
        /// </summary>
        private void LotSelector_ListChanged(object sender, ListChangedArgs e)
        {
            grdDetail.BindingSource.CurrentChanged -= grdDetail_BindingSource_CurrentChanged;
            grdCompensatedDiscount.BindingSource.CurrentChanged -= grdDetail_BindingSource_CurrentChanged;

            // Filters with the selector's current lot type, so the logo boxes stay in effect
            // across reloads.
            var listDetail = LotSelector.FilterLot.GetLots(e.List);
            // The 300-row cap applies unless "show all remains" is checked. Passing true
            // reattaches the CurrentChanged handler after the update.
            SetGridDataSource<STOCK_DETAIL>(grdDetail, checkShowAllRemains.Checked ? listDetail : listDetail.Take(300), true);

            ////БАЗА ПРО 
            var cacheManager = new MemoryCacheManager(MemoryCache.Default);
            // The compensated grid is rebuilt here without checking CompensatedDiscount.CanShow().
            var compensatedDiscountMasters = new CompensatedDiscountCache(cacheManager).GetCache();
            var compensatedDiscountDetails =
                compensatedDiscountMasters.Where(x => listDetail.Any(y => y.ID_LOT_GLOBAL == x.ID_LOT_GLOBAL));
            SetGridDataSource<COMPENSATED_DISCOUNT_DETAIL>(grdCompensatedDiscount,
                checkShowAllRemains.Checked ? compensatedDiscountDetails : compensatedDiscountDetails.Take(300), true);

            ////БИОПАРК
            IEnumerable<STOCK_DETAIL> lots =
                new FilterLot(LotType.Biopark, false).GetLots(listDetail);
            // The Biopark grid is filtered from the already filtered list and uses the same cap.
            SetGridDataSource<STOCK_DETAIL>(grdProvisorProgramm, checkShowAllRemains.Checked ? lots : lots.Take(300), true);

            // Barcode positioning runs after all rebinds, so it overrides the cursor restored by
            // SetGridDataSource.
            UpdateBildingSourcePosition();
            RefreshAnalogSynonym();
        }

        /// <summary>
        /// Acts only in internal-barcode-only mode. In each grid it moves to the row whose
        /// INTERNAL_BARCODE equals the search text, or to the first row when none matches.
        /// </summary>
        private void UpdateBildingSourcePosition()
        {
            var position = 0;
            if (AppConfigurator.IsSearchByInternalBarcodeOnly)
            {
                if (grdDetail.DataSource is List<STOCK_DETAIL>)
                {
                    // FindIndex searches the underlying list, and its result is used as the
                    // BindingSource position.
                    position = (grdDetail.DataSource as List<STOCK_DETAIL>).FindIndex(x => x.INTERNAL_BARCODE == txtSearch.Text);
                    grdDetail.BindingSource.Position = position < 0 ? 0 : position;
                }

                if (grdCompensatedDiscount.DataSource is List<COMPENSATED_DISCOUNT_DETAIL>)
                {
                    position = (grdCompensatedDiscount.DataSource as List<COMPENSATED_DISCOUNT_DETAIL>).FindIndex(x => x.INTERNAL_BARCODE == txtSearch.Text);
                    grdCompensatedDiscount.BindingSource.Position = position < 0 ? 0 : position;
                }

                if (grdProvisorProgramm.DataSource is List<STOCK_DETAIL>)
                {
                    position = (grdProvisorProgramm.DataSource as List<STOCK_DETAIL>).FindIndex(x => x.INTERNAL_BARCODE == txtSearch.Text);
                    grdProvisorProgramm.BindingSource.Position = position < 0 ? 0 : position;
                }
            }
        }

        /// <summary>
        /// Builds the form, applies the saved window placement, shows it modally and saves the
        /// placement after it closes. The using block disposes the form after its placement is
        /// read.
        /// </summary>
        public static DialogResult ShowDialog(MainPresenter mainPresenter, LotSelector lotSelector, bool withAnalog, bool focusOnAnalog, CHEQUE baseCheque = null)
        {
            var sm = new SettingsManager();
            using (var frm = new FrmLotsSelect(mainPresenter, lotSelector, withAnalog, focusOnAnalog, baseCheque))
            {
                // Only window state, location and size are applied here. The splitters are applied
                // by the load handler, which reads the same file again.
                sm.ApplySettings(frm, sm.LoadSettings());
                var result = frm.ShowDialog();
                // Saving happens after the dialog closes, whatever its result.
                sm.SaveSettings(sm.GetSettings(frm));

                return result;
            }
        }

        /// <summary>
        /// Convenience overload that always passes withAnalog as true.
        /// </summary>
        public static DialogResult ShowDialog(MainPresenter mainPresenter, LotSelector lotSelector, bool focusOnAnalog = false, CHEQUE baseCheque = null)
        {
            return ShowDialog(mainPresenter, lotSelector, true, focusOnAnalog, baseCheque);
        }

        /// <summary>
        /// Updates LotSelector only while the lots tab is selected. Tab selection replays it with
        /// null arguments.
        /// </summary>
        private void checkShowOnlyRemaining_CheckStateChanged(object sender, EventArgs e)
        {
            if (tabControlMaster.SelectedTab == tabPageLots)
            {
                ShowRemaining(checkShowRemainingOnly.Checked);
            }
        }

        /// <summary>
        /// Each tab change requeries analogs, because the analog source depends on the active grid.
        /// </summary>
        private void tabControlMaster_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (e.TabPage == tabPageCompensatedDiscount)
            {
                RefreshAnalogSynonym();
            }
            else if (e.TabPage == tabPageLots)
            {
                // Replays both checkbox handlers, so LotSelector receives the current remains
                // options when the lots tab is chosen.
                this.checkShowAllRemains_CheckStateChanged(null, null);
                this.checkShowOnlyRemaining_CheckStateChanged(null, null);

                RefreshAnalogSynonym();
            }
            else if (e.TabPage == tabPageProvisorProgramm)
            {
                RefreshAnalogSynonym();
            }
        }

        /// <summary>
        /// Passes each key press in the search box to KeyboardScannerProcessor.SupressCapsLock.
        /// </summary>
        private void txtSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            MetaData.KeyboardScannerProcessor.SupressCapsLock(e);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gpbSearch = new ralraRex.ARMCommon.Controls.ARMGroupBox();
            this.txtSearch = new ralraRex.ARMCommon.Controls.ARMBarcodeTextBox();
            this.buttonRefresh = new ralraRex.ARMCommon.Controls.ARMButton();
            this.armStatusBar1 = new ralraRex.ARMCasherNew.Controls.ARMStatusBar();
            this.checkShowAllRemains = new ralraRex.ARMCommon.Controls.ARMCheckBox();
            this.scMain = new System.Windows.Forms.SplitContainer();
            this.scLot = new System.Windows.Forms.SplitContainer();
            this.tabControlMaster = new System.Windows.Forms.TabControl();
            this.tabPageLots = new System.Windows.Forms.TabPage();
            this.grdDetail = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.tabPageCompensatedDiscount = new System.Windows.Forms.TabPage();
            this.grdCompensatedDiscount = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.tabPageProvisorProgramm = new System.Windows.Forms.TabPage();
            this.grdProvisorProgramm = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.lotDescription = new ralraRex.ARMCasherNew.Controls.ARMGoodsDescription();
            this.scAnalog = new System.Windows.Forms.SplitContainer();
            this.scReplacementAndAnalogGrids = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.armLabel1 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.grdReplacement = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.ChequeReplacementIcon = new System.Windows.Forms.Label();
            this.grdAnalog = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.panelAnalog = new System.Windows.Forms.Panel();
            this.label3 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.labelKeyPhraseSubstitute = new System.Windows.Forms.Label();
            this.analogDescription = new ralraRex.ARMCasherNew.Controls.ARMGoodsDescription();
            this.checkShowRemainingOnly = new ralraRex.ARMCommon.Controls.ARMCheckBox();
            this.chkShowAnalog = new ralraRex.ARMCommon.Controls.ARMCheckBox();
            this.chkShowDescr = new ralraRex.ARMCommon.Controls.ARMCheckBox();
            this.chkShowSymonim = new ralraRex.ARMCommon.Controls.ARMCheckBox();
            this.ucLogoMyHealthCheckBox = new ralraRex.ARMCasherNew.Controls.UCLogoMyHealthCheckBox();
            this.ucLogoCoinCheckBox = new ralraRex.ARMCasherNew.Controls.UCLogoCoinCheckBox();
            this.ucLogoProaptekaCheckBox = new ralraRex.ARMCasherNew.Controls.UСLogoSymevanCheckBox();
            this.gpbSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).BeginInit();
            this.scMain.Panel1.SuspendLayout();
            this.scMain.Panel2.SuspendLayout();
            this.scMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scLot)).BeginInit();
            this.scLot.Panel1.SuspendLayout();
            this.scLot.Panel2.SuspendLayout();
            this.scLot.SuspendLayout();
            this.tabControlMaster.SuspendLayout();
            this.tabPageLots.SuspendLayout();
            this.tabPageCompensatedDiscount.SuspendLayout();
            this.tabPageProvisorProgramm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scAnalog)).BeginInit();
            this.scAnalog.Panel1.SuspendLayout();
            this.scAnalog.Panel2.SuspendLayout();
            this.scAnalog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scReplacementAndAnalogGrids)).BeginInit();
            this.scReplacementAndAnalogGrids.Panel1.SuspendLayout();
            this.scReplacementAndAnalogGrids.Panel2.SuspendLayout();
            this.scReplacementAndAnalogGrids.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.panelAnalog.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpbSearch
            // 
            this.gpbSearch.Controls.Add(this.txtSearch);
            this.gpbSearch.Controls.Add(this.buttonRefresh);
            this.gpbSearch.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gpbSearch.Location = new System.Drawing.Point(3, 2);
            this.gpbSearch.Name = "gpbSearch";
            this.gpbSearch.Size = new System.Drawing.Size(305, 41);
            this.gpbSearch.TabIndex = 0;
            this.gpbSearch.TabStop = false;
            this.gpbSearch.Text = "Поиск";
            // 
            // txtSearch
            // 
            this.txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSearch.AutoValidating = false;
            this.txtSearch.BarcodeType = ralraRex.CommonEx.Controls.BarcodeType.EAN13;
            this.txtSearch.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.txtSearch.Location = new System.Drawing.Point(2, 16);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.SendDataRecivedOnEnter = false;
            this.txtSearch.Size = new System.Drawing.Size(186, 22);
            this.txtSearch.TabIndex = 1;
            this.txtSearch.UseBarcodeValidation = false;
            this.txtSearch.DataReceived += new ralraRex.CommonEx.Controls.ScannerDataReceivedHandler(this.txtSearch_OnDataReceived);
            this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
            this.txtSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearch_KeyPress);
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRefresh.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonRefresh.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonRefresh.Location = new System.Drawing.Point(188, 15);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(116, 23);
            this.buttonRefresh.TabIndex = 2;
            this.buttonRefresh.Text = "Обновить (F5)";
            this.buttonRefresh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // armStatusBar1
            // 
            this.armStatusBar1.Location = new System.Drawing.Point(0, 715);
            this.armStatusBar1.Name = "armStatusBar1";
            this.armStatusBar1.Size = new System.Drawing.Size(1065, 24);
            this.armStatusBar1.TabIndex = 7;
            // 
            // checkShowAllRemains
            // 
            this.checkShowAllRemains.AutoSize = true;
            this.checkShowAllRemains.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkShowAllRemains.Location = new System.Drawing.Point(312, -1);
            this.checkShowAllRemains.Name = "checkShowAllRemains";
            this.checkShowAllRemains.Size = new System.Drawing.Size(188, 20);
            this.checkShowAllRemains.TabIndex = 3;
            this.checkShowAllRemains.Text = "Отображать все остатки";
            this.checkShowAllRemains.UseVisualStyleBackColor = true;
            // 
            // scMain
            // 
            this.scMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.scMain.Location = new System.Drawing.Point(3, 45);
            this.scMain.Name = "scMain";
            this.scMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // scMain.Panel1
            // 
            this.scMain.Panel1.Controls.Add(this.scLot);
            // 
            // scMain.Panel2
            // 
            this.scMain.Panel2.Controls.Add(this.scAnalog);
            this.scMain.Size = new System.Drawing.Size(1062, 661);
            this.scMain.SplitterDistance = 331;
            this.scMain.TabIndex = 8;
            // 
            // scLot
            // 
            this.scLot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scLot.Location = new System.Drawing.Point(0, 0);
            this.scLot.Name = "scLot";
            // 
            // scLot.Panel1
            // 
            this.scLot.Panel1.Controls.Add(this.tabControlMaster);
            // 
            // scLot.Panel2
            // 
            this.scLot.Panel2.Controls.Add(this.lotDescription);
            this.scLot.Size = new System.Drawing.Size(1062, 331);
            this.scLot.SplitterDistance = 845;
            this.scLot.TabIndex = 0;
            // 
            // tabControlMaster
            // 
            this.tabControlMaster.Controls.Add(this.tabPageLots);
            this.tabControlMaster.Controls.Add(this.tabPageCompensatedDiscount);
            this.tabControlMaster.Controls.Add(this.tabPageProvisorProgramm);
            this.tabControlMaster.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlMaster.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tabControlMaster.Location = new System.Drawing.Point(0, 0);
            this.tabControlMaster.Name = "tabControlMaster";
            this.tabControlMaster.SelectedIndex = 0;
            this.tabControlMaster.Size = new System.Drawing.Size(845, 331);
            this.tabControlMaster.TabIndex = 6;
            this.tabControlMaster.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControlMaster_Selecting);
            // 
            // tabPageLots
            // 
            this.tabPageLots.Controls.Add(this.grdDetail);
            this.tabPageLots.Location = new System.Drawing.Point(4, 25);
            this.tabPageLots.Name = "tabPageLots";
            this.tabPageLots.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageLots.Size = new System.Drawing.Size(837, 302);
            this.tabPageLots.TabIndex = 0;
            this.tabPageLots.Text = "Партии";
            this.tabPageLots.UseVisualStyleBackColor = true;
            // 
            // grdDetail
            // 
            this.grdDetail.ApplyMarginSortByDefault = false;
            this.grdDetail.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.grdDetail.DataSource = null;
            this.grdDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdDetail.DoNotUseCustomRowHeader = true;
            this.grdDetail.Location = new System.Drawing.Point(3, 3);
            this.grdDetail.Margin = new System.Windows.Forms.Padding(4);
            this.grdDetail.Mnemocode = "STOCK_DETAIL";
            this.grdDetail.Name = "grdDetail";
            this.grdDetail.ObjectList = null;
            this.grdDetail.SearchingEnabled = false;
            this.grdDetail.Size = new System.Drawing.Size(831, 296);
            this.grdDetail.SupportsSorting = true;
            this.grdDetail.TabIndex = 1;
            this.grdDetail.TabStop = false;
            // 
            // tabPageCompensatedDiscount
            // 
            this.tabPageCompensatedDiscount.Controls.Add(this.grdCompensatedDiscount);
            this.tabPageCompensatedDiscount.Location = new System.Drawing.Point(4, 25);
            this.tabPageCompensatedDiscount.Margin = new System.Windows.Forms.Padding(2);
            this.tabPageCompensatedDiscount.Name = "tabPageCompensatedDiscount";
            this.tabPageCompensatedDiscount.Size = new System.Drawing.Size(837, 302);
            this.tabPageCompensatedDiscount.TabIndex = 1;
            this.tabPageCompensatedDiscount.Text = "Компенсируемые скидки";
            this.tabPageCompensatedDiscount.UseVisualStyleBackColor = true;
            // 
            // grdCompensatedDiscount
            // 
            this.grdCompensatedDiscount.ApplyMarginSortByDefault = false;
            this.grdCompensatedDiscount.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.grdCompensatedDiscount.DataSource = null;
            this.grdCompensatedDiscount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdCompensatedDiscount.DoNotUseCustomRowHeader = true;
            this.grdCompensatedDiscount.Location = new System.Drawing.Point(0, 0);
            this.grdCompensatedDiscount.Margin = new System.Windows.Forms.Padding(5);
            this.grdCompensatedDiscount.Mnemocode = "DISCOUNT_DETAIL";
            this.grdCompensatedDiscount.Name = "grdCompensatedDiscount";
            this.grdCompensatedDiscount.ObjectList = null;
            this.grdCompensatedDiscount.SearchingEnabled = false;
            this.grdCompensatedDiscount.Size = new System.Drawing.Size(837, 302);
            this.grdCompensatedDiscount.SupportsSorting = true;
            this.grdCompensatedDiscount.TabIndex = 3;
            this.grdCompensatedDiscount.TabStop = false;
            this.grdCompensatedDiscount.Tag = "";
            // 
            // tabPageProvisorProgramm
            // 
            this.tabPageProvisorProgramm.Controls.Add(this.grdProvisorProgramm);
            this.tabPageProvisorProgramm.Location = new System.Drawing.Point(4, 25);
            this.tabPageProvisorProgramm.Name = "tabPageProvisorProgramm";
            this.tabPageProvisorProgramm.Size = new System.Drawing.Size(837, 302);
            this.tabPageProvisorProgramm.TabIndex = 2;
            this.tabPageProvisorProgramm.Text = "Программа провизора";
            this.tabPageProvisorProgramm.UseVisualStyleBackColor = true;
            // 
            // grdProvisorProgramm
            // 
            this.grdProvisorProgramm.ApplyMarginSortByDefault = false;
            this.grdProvisorProgramm.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.grdProvisorProgramm.DataSource = null;
            this.grdProvisorProgramm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdProvisorProgramm.DoNotUseCustomRowHeader = true;
            this.grdProvisorProgramm.Location = new System.Drawing.Point(0, 0);
            this.grdProvisorProgramm.Margin = new System.Windows.Forms.Padding(5);
            this.grdProvisorProgramm.Mnemocode = "STOCK_DETAIL";
            this.grdProvisorProgramm.Name = "grdProvisorProgramm";
            this.grdProvisorProgramm.ObjectList = null;
            this.grdProvisorProgramm.SearchingEnabled = false;
            this.grdProvisorProgramm.Size = new System.Drawing.Size(837, 302);
            this.grdProvisorProgramm.SupportsSorting = true;
            this.grdProvisorProgramm.TabIndex = 2;
            this.grdProvisorProgramm.TabStop = false;
            // 
            // lotDescription
            // 
            this.lotDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lotDescription.Location = new System.Drawing.Point(0, 0);
            this.lotDescription.Margin = new System.Windows.Forms.Padding(0);
            this.lotDescription.Name = "lotDescription";
            this.lotDescription.Padding = new System.Windows.Forms.Padding(2);
            this.lotDescription.Size = new System.Drawing.Size(213, 331);
            this.lotDescription.TabIndex = 0;
            // 
            // scAnalog
            // 
            this.scAnalog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scAnalog.Location = new System.Drawing.Point(0, 0);
            this.scAnalog.Name = "scAnalog";
            // 
            // scAnalog.Panel1
            // 
            this.scAnalog.Panel1.Controls.Add(this.scReplacementAndAnalogGrids);
            // 
            // scAnalog.Panel2
            // 
            this.scAnalog.Panel2.Controls.Add(this.analogDescription);
            this.scAnalog.Size = new System.Drawing.Size(1062, 326);
            this.scAnalog.SplitterDistance = 845;
            this.scAnalog.TabIndex = 0;
            // 
            // scReplacementAndAnalogGrids
            // 
            this.scReplacementAndAnalogGrids.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scReplacementAndAnalogGrids.Location = new System.Drawing.Point(0, 0);
            this.scReplacementAndAnalogGrids.Name = "scReplacementAndAnalogGrids";
            this.scReplacementAndAnalogGrids.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // scReplacementAndAnalogGrids.Panel1
            // 
            this.scReplacementAndAnalogGrids.Panel1.Controls.Add(this.tableLayoutPanel1);
            // 
            // scReplacementAndAnalogGrids.Panel2
            // 
            this.scReplacementAndAnalogGrids.Panel2.Controls.Add(this.tableLayoutPanel);
            this.scReplacementAndAnalogGrids.Size = new System.Drawing.Size(845, 326);
            this.scReplacementAndAnalogGrids.SplitterDistance = 172;
            this.scReplacementAndAnalogGrids.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.grdReplacement, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.20935F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 87.79065F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(845, 172);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.armLabel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(839, 14);
            this.panel1.TabIndex = 32;
            // 
            // armLabel1
            // 
            this.armLabel1.AutoSize = true;
            this.armLabel1.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.armLabel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.armLabel1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.armLabel1.Location = new System.Drawing.Point(0, 0);
            this.armLabel1.Name = "armLabel1";
            this.armLabel1.Size = new System.Drawing.Size(103, 16);
            this.armLabel1.TabIndex = 30;
            this.armLabel1.Text = "Список замен:";
            // 
            // grdReplacement
            // 
            this.grdReplacement.ApplyMarginSortByDefault = false;
            this.grdReplacement.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.grdReplacement.DataSource = null;
            this.grdReplacement.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdReplacement.DoNotUseCustomRowHeader = true;
            this.grdReplacement.Location = new System.Drawing.Point(3, 23);
            this.grdReplacement.Mnemocode = "CATEGORICAL_GROUPS";
            this.grdReplacement.Name = "grdReplacement";
            this.grdReplacement.ObjectList = null;
            this.grdReplacement.SearchingEnabled = false;
            this.grdReplacement.Size = new System.Drawing.Size(839, 146);
            this.grdReplacement.SupportsSorting = true;
            this.grdReplacement.TabIndex = 2;
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.ChequeReplacementIcon, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.grdAnalog, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.panelAnalog, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.labelKeyPhraseSubstitute, 0, 0);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 4;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(845, 150);
            this.tableLayoutPanel.TabIndex = 29;
            // 
            // ChequeReplacementIcon
            // 
            this.ChequeReplacementIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ChequeReplacementIcon.AutoSize = true;
            this.ChequeReplacementIcon.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.ChequeReplacementIcon.ForeColor = System.Drawing.Color.Red;
            this.ChequeReplacementIcon.Image = ralraRex.ARMCasherNew.Properties.Resources.BadItem;
            this.ChequeReplacementIcon.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ChequeReplacementIcon.Location = new System.Drawing.Point(3, 134);
            this.ChequeReplacementIcon.Name = "ChequeReplacementIcon";
            this.ChequeReplacementIcon.Size = new System.Drawing.Size(483, 16);
            this.ChequeReplacementIcon.TabIndex = 35;
            this.ChequeReplacementIcon.Text = "          Данный товар может быть заменен на наиболее предпочтительный";
            this.ChequeReplacementIcon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grdAnalog
            // 
            this.grdAnalog.ApplyMarginSortByDefault = false;
            this.grdAnalog.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.grdAnalog.DataSource = null;
            this.grdAnalog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdAnalog.DoNotUseCustomRowHeader = true;
            this.grdAnalog.Location = new System.Drawing.Point(4, 44);
            this.grdAnalog.Margin = new System.Windows.Forms.Padding(4);
            this.grdAnalog.Mnemocode = "ANALOG_STOCK_DETAIL";
            this.grdAnalog.Name = "grdAnalog";
            this.grdAnalog.ObjectList = null;
            this.grdAnalog.SearchingEnabled = false;
            this.grdAnalog.Size = new System.Drawing.Size(837, 84);
            this.grdAnalog.SupportsSorting = true;
            this.grdAnalog.TabIndex = 3;
            this.grdAnalog.TabStop = false;
            // 
            // panelAnalog
            // 
            this.panelAnalog.Controls.Add(this.label3);
            this.panelAnalog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAnalog.Location = new System.Drawing.Point(3, 23);
            this.panelAnalog.Name = "panelAnalog";
            this.panelAnalog.Size = new System.Drawing.Size(839, 14);
            this.panelAnalog.TabIndex = 31;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.label3.Dock = System.Windows.Forms.DockStyle.Left;
            this.label3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 16);
            this.label3.TabIndex = 30;
            this.label3.Text = "Партии:";
            // 
            // labelKeyPhraseSubstitute
            // 
            this.labelKeyPhraseSubstitute.AutoSize = true;
            this.labelKeyPhraseSubstitute.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelKeyPhraseSubstitute.ForeColor = System.Drawing.SystemColors.Highlight;
            this.labelKeyPhraseSubstitute.Location = new System.Drawing.Point(3, 0);
            this.labelKeyPhraseSubstitute.Name = "labelKeyPhraseSubstitute";
            this.labelKeyPhraseSubstitute.Size = new System.Drawing.Size(0, 16);
            this.labelKeyPhraseSubstitute.TabIndex = 34;
            // 
            // analogDescription
            // 
            this.analogDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.analogDescription.Location = new System.Drawing.Point(0, 0);
            this.analogDescription.Margin = new System.Windows.Forms.Padding(0);
            this.analogDescription.Name = "analogDescription";
            this.analogDescription.Padding = new System.Windows.Forms.Padding(2);
            this.analogDescription.Size = new System.Drawing.Size(213, 326);
            this.analogDescription.TabIndex = 0;
            // 
            // checkShowRemainingOnly
            // 
            this.checkShowRemainingOnly.AutoSize = true;
            this.checkShowRemainingOnly.Checked = true;
            this.checkShowRemainingOnly.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkShowRemainingOnly.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkShowRemainingOnly.Location = new System.Drawing.Point(312, 15);
            this.checkShowRemainingOnly.Name = "checkShowRemainingOnly";
            this.checkShowRemainingOnly.Size = new System.Drawing.Size(191, 20);
            this.checkShowRemainingOnly.TabIndex = 5;
            this.checkShowRemainingOnly.Text = "Только остатки (Shift+F2)";
            this.checkShowRemainingOnly.UseVisualStyleBackColor = true;
            // 
            // chkShowAnalog
            // 
            this.chkShowAnalog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkShowAnalog.AutoSize = true;
            this.chkShowAnalog.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.chkShowAnalog.Location = new System.Drawing.Point(497, -1);
            this.chkShowAnalog.Name = "chkShowAnalog";
            this.chkShowAnalog.Size = new System.Drawing.Size(108, 20);
            this.chkShowAnalog.TabIndex = 29;
            this.chkShowAnalog.Text = "Аналоги (F7)";
            this.chkShowAnalog.UseVisualStyleBackColor = true;
            // 
            // chkShowDescr
            // 
            this.chkShowDescr.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkShowDescr.AutoSize = true;
            this.chkShowDescr.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.chkShowDescr.Location = new System.Drawing.Point(497, 31);
            this.chkShowDescr.Name = "chkShowDescr";
            this.chkShowDescr.Size = new System.Drawing.Size(119, 20);
            this.chkShowDescr.TabIndex = 28;
            this.chkShowDescr.Text = "Описание (F9)";
            this.chkShowDescr.UseVisualStyleBackColor = true;
            // 
            // chkShowSymonim
            // 
            this.chkShowSymonim.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkShowSymonim.AutoSize = true;
            this.chkShowSymonim.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.chkShowSymonim.Location = new System.Drawing.Point(497, 15);
            this.chkShowSymonim.Name = "chkShowSymonim";
            this.chkShowSymonim.Size = new System.Drawing.Size(123, 20);
            this.chkShowSymonim.TabIndex = 27;
            this.chkShowSymonim.Text = "Синонимы (F8)";
            this.chkShowSymonim.UseVisualStyleBackColor = true;
            // 
            // ucLogoMyHealthCheckBox
            // 
            this.ucLogoMyHealthCheckBox.Location = new System.Drawing.Point(613, 16);
            this.ucLogoMyHealthCheckBox.Name = "ucLogoMyHealthCheckBox";
            this.ucLogoMyHealthCheckBox.Size = new System.Drawing.Size(34, 16);
            this.ucLogoMyHealthCheckBox.TabIndex = 37;
            // 
            // ucLogoCoinCheckBox
            // 
            this.ucLogoCoinCheckBox.Location = new System.Drawing.Point(613, 32);
            this.ucLogoCoinCheckBox.Name = "ucLogoCoinCheckBox";
            this.ucLogoCoinCheckBox.Size = new System.Drawing.Size(34, 16);
            this.ucLogoCoinCheckBox.TabIndex = 38;
            // 
            // ucLogoProaptekaCheckBox
            // 
            this.ucLogoProaptekaCheckBox.Location = new System.Drawing.Point(613, -1);
            this.ucLogoProaptekaCheckBox.Name = "ucLogoProaptekaCheckBox";
            this.ucLogoProaptekaCheckBox.Size = new System.Drawing.Size(34, 16);
            this.ucLogoProaptekaCheckBox.TabIndex = 39;
            // 
            // FrmLotsSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1065, 782);
            this.Controls.Add(this.ucLogoProaptekaCheckBox);
            this.Controls.Add(this.ucLogoCoinCheckBox);
            this.Controls.Add(this.ucLogoMyHealthCheckBox);
            this.Controls.Add(this.chkShowDescr);
            this.Controls.Add(this.scMain);
            this.Controls.Add(this.gpbSearch);
            this.Controls.Add(this.armStatusBar1);
            this.Controls.Add(this.chkShowSymonim);
            this.Controls.Add(this.chkShowAnalog);
            this.Controls.Add(this.checkShowRemainingOnly);
            this.Controls.Add(this.checkShowAllRemains);
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(5);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(642, 495);
            this.Name = "FrmLotsSelect";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Выбор товара";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmLotsSelectNew_FormClosing);
            this.Load += new System.EventHandler(this.FrmLotsSelectNew_Load);
            this.Controls.SetChildIndex(this.checkShowAllRemains, 0);
            this.Controls.SetChildIndex(this.checkShowRemainingOnly, 0);
            this.Controls.SetChildIndex(this.chkShowAnalog, 0);
            this.Controls.SetChildIndex(this.chkShowSymonim, 0);
            this.Controls.SetChildIndex(this.armStatusBar1, 0);
            this.Controls.SetChildIndex(this.gpbSearch, 0);
            this.Controls.SetChildIndex(this.scMain, 0);
            this.Controls.SetChildIndex(this.chkShowDescr, 0);
            this.Controls.SetChildIndex(this.ucLogoMyHealthCheckBox, 0);
            this.Controls.SetChildIndex(this.ucLogoCoinCheckBox, 0);
            this.Controls.SetChildIndex(this.ucLogoProaptekaCheckBox, 0);
            this.gpbSearch.ResumeLayout(false);
            this.gpbSearch.PerformLayout();
            this.scMain.Panel1.ResumeLayout(false);
            this.scMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).EndInit();
            this.scMain.ResumeLayout(false);
            this.scLot.Panel1.ResumeLayout(false);
            this.scLot.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scLot)).EndInit();
            this.scLot.ResumeLayout(false);
            this.tabControlMaster.ResumeLayout(false);
            this.tabPageLots.ResumeLayout(false);
            this.tabPageCompensatedDiscount.ResumeLayout(false);
            this.tabPageProvisorProgramm.ResumeLayout(false);
            this.scAnalog.Panel1.ResumeLayout(false);
            this.scAnalog.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scAnalog)).EndInit();
            this.scAnalog.ResumeLayout(false);
            this.scReplacementAndAnalogGrids.Panel1.ResumeLayout(false);
            this.scReplacementAndAnalogGrids.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scReplacementAndAnalogGrids)).EndInit();
            this.scReplacementAndAnalogGrids.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.panelAnalog.ResumeLayout(false);
            this.panelAnalog.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ralraRex.ARMCommon.Controls.ARMGroupBox gpbSearch;
        private ralraRex.ARMCasherNew.Controls.ARMStatusBar armStatusBar1;
        private ralraRex.ARMCommon.Controls.ARMButton buttonRefresh;
        private ralraRex.ARMCommon.Controls.ARMCheckBox checkShowAllRemains;
        private System.Windows.Forms.SplitContainer scMain;
        private System.Windows.Forms.SplitContainer scLot;
        private System.Windows.Forms.SplitContainer scAnalog;
        private ralraRex.ARMCommon.Controls.ARMBarcodeTextBox txtSearch;
        private ralraRex.ARMCommon.Controls.ARMCheckBox checkShowRemainingOnly;
        private System.Windows.Forms.TabControl tabControlMaster;
        private System.Windows.Forms.TabPage tabPageLots;
        /// <summary>
        /// Main lot grid. Its current row drives the description, replacement and analog queries,
        /// and the robot, disassembly and series commands read it directly.
        /// </summary>
        private ralraRex.ARMCasherNew.Controls.ARMTableEditorControl grdDetail;
        private System.Windows.Forms.TabPage tabPageCompensatedDiscount;
        private ralraRex.ARMCasherNew.Controls.ARMGoodsDescription lotDescription;
        private ralraRex.ARMCasherNew.Controls.ARMGoodsDescription analogDescription;
        private ralraRex.ARMCommon.Controls.ARMCheckBox chkShowAnalog;
        private ralraRex.ARMCommon.Controls.ARMCheckBox chkShowDescr;
        private ralraRex.ARMCommon.Controls.ARMCheckBox chkShowSymonim;
        private ralraRex.ARMCasherNew.Controls.UCLogoMyHealthCheckBox ucLogoMyHealthCheckBox;
        private ralraRex.ARMCasherNew.Controls.UCLogoCoinCheckBox ucLogoCoinCheckBox;
        private ralraRex.ARMCasherNew.Controls.UСLogoSymevanCheckBox ucLogoProaptekaCheckBox;
        private System.Windows.Forms.TabPage tabPageProvisorProgramm;
        private ralraRex.ARMCasherNew.Controls.ARMTableEditorControl grdProvisorProgramm;
        public ralraRex.ARMCasherNew.Controls.ARMTableEditorControl grdCompensatedDiscount;
        private System.Windows.Forms.SplitContainer scReplacementAndAnalogGrids;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Label ChequeReplacementIcon;
        /// <summary>
        /// Bound to STOCK_ANALOG_SYNONYM rows by RefreshAnalogSynonym, and cleared whenever a main
        /// grid's row changes.
        /// </summary>
        private ralraRex.ARMCasherNew.Controls.ARMTableEditorControl grdAnalog;
        private System.Windows.Forms.Panel panelAnalog;
        private ralraRex.ARMCommon.Controls.ARMLabel label3;
        private System.Windows.Forms.Label labelKeyPhraseSubstitute;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private ralraRex.ARMCommon.Controls.ARMLabel armLabel1;
        /// <summary>
        /// Bound to STOCK_DETAIL rows from ReplacementBl, or to null when none are found.
        /// </summary>
        private ralraRex.ARMCasherNew.Controls.ARMTableEditorControl grdReplacement;
        #endregion

        #region [Settings]
        /// <summary>
        /// Описывает настройки положения окна
        /// </summary>
        [Serializable]
        public class Settings
        {
            /// <summary>
            /// Location and Size are only filled when the window was in Normal state. After a
            /// maximized session they keep their default values.
            /// </summary>
            public Point Location { get; set; }

            public Size Size { get; set; }

            public FormWindowState WindowState { get; set; }

            /// <summary>
            /// Zero means "not saved", and the load handler then falls back to a fraction of the
            /// splitter container's size.
            /// </summary>
            public Int32 SplitterDistanceMain { get; set; }

            public Int32 SplitterDistanceLot { get; set; }

            public Int32 SplitterDistanceAnalog { get; set; }

            public Int32 SplitterDistanceReplacement { get; set; }
        }

        /// <summary>
        /// Управляющий объект для сохранения настроек и загрузки настроек
        /// </summary>
        private class SettingsManager
        {
            // путь к файлу, в котором сохраняются настройки
            private readonly string _settingsFilePath;

            // объект-сериализатор настроек в XML
            private readonly XmlSerializer _serializer;

            // конструктор
            public SettingsManager()
            {
                // Settings live in a Config folder next to the executable, which is created if
                // missing, so every user of that install shares one file.
                string dir = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Config");
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                // One fixed file name, so each FrmLotsSelect instance reads and overwrites the
                // same placement.
                _settingsFilePath = Path.Combine(dir, "FrmLotsSelectPlacement.xml");
                _serializer = new XmlSerializer(typeof(Settings));
            }

            // Записывает в возвращаемый объект настройки положения в заданной и определённой формах
            public Settings GetSettings(FrmLotsSelect frm)
            {
                // Captures the placement as it is right after the dialog closes.
                var settings = new Settings();
                settings.WindowState = frm.WindowState;

                // Position and size are recorded only for a normal window. A maximized or
                // minimized window keeps only its state.
                if (settings.WindowState == FormWindowState.Normal)
                {
                    settings.Location = frm.Location;
                    settings.Size = frm.Size;
                }

                // The splitter positions are recorded in every window state.
                settings.SplitterDistanceMain = frm.scMain.SplitterDistance;
                settings.SplitterDistanceLot = frm.scLot.SplitterDistance;
                settings.SplitterDistanceAnalog = frm.scAnalog.SplitterDistance;
                settings.SplitterDistanceReplacement = frm.scReplacementAndAnalogGrids.SplitterDistance;

                return settings;
            }

            // Применяет настройки заданного объекта к форме. Если параметр settings равен null, ничего не происходит
            public void ApplySettings(FrmLotsSelect frm, Settings settings)
            {
                // A missing or unreadable file leaves the form at its designer defaults (centred
                // screen).
                if (settings == null)
                {
                    return;
                }

                frm.WindowState = settings.WindowState;
                if (frm.WindowState == FormWindowState.Normal)
                {
                    // Manual start position is required; otherwise CenterScreen would override the
                    // restored location.
                    frm.StartPosition = FormStartPosition.Manual;
                    frm.Location = settings.Location;
                    frm.Size = settings.Size;
                }
            }

            // Возвращает настройки, сохранённые в соответствующем файле. Если в файле не сохранены окна,
            //    если файл не существует или если в файле ошибка, возвращает null
            public Settings LoadSettings()
            {
                // A missing file is not an error; it just means no settings have been saved yet.
                if (!File.Exists(_settingsFilePath))
                {
                    return null;
                }

                try
                {
                    // The reader prohibits DTDs and uses no resolver, so the file cannot pull in
                    // external content.
                    using (StreamReader reader = new StreamReader(_settingsFilePath))
                    using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                    {
                        return (Settings)_serializer.Deserialize(xmlReader);
                    }
                }
                catch (Exception e)
                {
                    // Any read or parse failure is logged, and null is returned, so the caller
                    // falls back to defaults.
                    ARMLogger.Error(e.Message);
                    ARMLogger.Error(e.ToString());
                    return null;
                }
            }

            // Сохраняет заданные настройки в файл
            public void SaveSettings(Settings settings)
            {
                // A null settings object leaves the existing file as it is.
                if (settings == null)
                {
                    return;
                }

                // The file is overwritten each time. Write errors are not caught here and surface
                // from ShowDialog after the dialog has closed.
                using (StreamWriter writer = new StreamWriter(_settingsFilePath, false))
                {
                    _serializer.Serialize(writer, settings);
                }
            }
        }
        #endregion
    }
}
