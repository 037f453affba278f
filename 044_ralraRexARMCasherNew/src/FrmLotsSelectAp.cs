/*
 * Searches stock by the text in the search box and lets the cashier pick a lot, a preorder row or
 * a disassembled lot, reporting the choice through DialogResult and SelectedStockDetail. A search
 * (CommandRefreshForm, then InitForm) classifies the mask and queries STOCK_DETAIL_BL. It groups
 * the found lots into goods rows, and moving through those rows fills the lots grid and, in the
 * background, a list of goods from the same consumer category. Moving through lots starts a
 * delayed background synonym query; the shared StockDetailShared instance lets only the answer for
 * the still-current lot reach the grids. ProcessCmdKey drives most actions, and the applyFilter
 * flag makes Enter re-run the search after the text is edited.
 */
#nullable disable
namespace ralraRex.ARMCasherNew
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Data;
  using System.Drawing;
  using System.Globalization;
  using System.Threading;
  using System.Threading.Tasks;
  using System.Linq;
  using System.Text.RegularExpressions;
  using System.Timers;
  using System.Windows.Forms;
  using System.Runtime.Remoting.Messaging;
  using Dapper;
  using ralraRex.ARMBusinessLogic;
  using ralraRex.ARMBusinessLogic.Caches.StocksCaches;
  using ralraRex.ARMBusinessLogic.Interfaces;
  using ralraRex.ARMBusinessLogic.RetailRecipe;
  using ralraRex.ARMCacheManager;
  using ralraRex.ARMCasher;
  using ralraRex.ARMCasher.BusinessLogic;
  using ralraRex.ARMCasher.BusinessLogic.Events;
  using ralraRex.ARMCasher.BusinessObjects;
  using ralraRex.ARMCasherNew.Controls;
  using static ralraRex.ARMCasherNew.Controls.ARMShotcutTooltipPanel;
  using ralraRex.ARMCasherNew.Forms;
  using ralraRex.ARMCasherNew.Properties;
  using ralraRex.ARMCommon.Controls;
  using ralraRex.ARMCommon.Log;
  using ralraRex.ARMUtils;
  using ralraRex.CommonEx;
  using ralraRex.CommonEx.Controls;
  using ralraRex.CommonEx.Series.New.Client;
  using ralraRex.ARMCasherNew.Forms.AP;
  using ralraRex.Dictionary.Server;
  using ralraRex.MetaData;
  using ralraRex.MetaData.Cache;
  using ralraRex.MetaData.Client;
  using ralraRex.MetaData.Core;
  using ralraRex.MetaData.Core.Interfaces;
  using System.Runtime.InteropServices;
  using ralraRex.Kiz.Presentations.BasePresentations;
  using ralraRex.Kiz.Extensions.Caches;
  using ralraRex.Kiz.Extensions.Markings;
  using ralraRex.Kiz.Extensions.Bases;
  using ralraRex.ARMCasherNew.Forms.GridFormatter;
  using DevExpress.Utils;
  using System.Windows.Forms.VisualStyles;
  using BusinessLogicEvents = ralraRex.ARMCasher.BusinessLogic.Events.BusinessLogicEvents;

  public class FrmLotsSelectAp : BaseFocusedForm
  {
    /// <summary>
    /// One static empty list shared by every instance and every grid that needs "no rows". Since
    /// the same object is bound in many places, nothing should add to it.
    /// </summary>
    private static readonly List<STOCK_DETAIL> EMPTY_LIST = new();

    /// <summary>
    /// Business object used for every stock query here: the main search, the synonym lookups, the
    /// external-barcode lookups and the special prices of a lot.
    /// </summary>
    private STOCK_DETAIL_BL stockBl = new();
    /// <summary>
    /// One-shot tooltip delay timer. HideTooltip restarts it, and when it fires, timer_Elapsed
    /// shows the description hint for the current cell if the form is still in front.
    /// </summary>
    private System.Timers.Timer timer = new();

    private FrmDescriptionAp frmDescription = new FrmDescriptionAp();
    private readonly ScanningCache _scanningCache = new();

    /// <summary>
    /// Set whenever the search text changes and cleared at the end of Refresh. While it is set,
    /// Enter re-runs the search instead of choosing the highlighted row.
    /// </summary>
    private bool applyFilter;
    /// <summary>
    /// Lots found by the article or EAN lookups in EarlyArticleSelector or Refresh(true). Exposed
    /// to callers through LotsByExternalBarcodeList, and only refilled in Refresh when empty.
    /// </summary>
    private IEnumerable<STOCK_DETAIL> lotsByExternalBarcodeList;
    /// <summary>
    /// True when at least one lot from the last search has an internal barcode that matches the
    /// hard search pattern built from the mask. Enter uses it to decide whether
    /// internal-barcode-only stores may pick the lot.
    /// </summary>
    private bool internalBarcode;
    /// <summary>
    /// Bracket the stock query in InitForm. EarlyArticleSelector also resets the start, so
    /// QueryDuration spans the article lookups too when they run first.
    /// </summary>
    private DateTime _stockQueryStart;
    private DateTime _stockQueryEnd;

    /// <summary>
    /// Created lazily by SetSortManagers on the first InitForm; each manager holds the sort rules
    /// for the goods grid, the category replacements grid or the lots grids.
    /// </summary>
    private GOODS_GROUP_SORT_MANAGER sortManagerGoods;
    private GOODS_GROUP_SORT_MANAGER sortManagerReplacements;
    private GOODS_GROUP_SORT_MANAGER sortManagerLots;
    /// <summary>
    /// Passed to the managers' Sort calls; they pick the items whose ID is not already in the
    /// sorted set (goods by ID_GOODS, lots by ID_LOT_GLOBAL).
    /// </summary>
    Func<IEnumerable<GOODS_SKU>, IEnumerable<GOODS_SKU>, IEnumerable<GOODS_SKU>> funcGetNoSortedGoods;
    Func<IEnumerable<STOCK_DETAIL>, IEnumerable<STOCK_DETAIL>, IEnumerable<STOCK_DETAIL>> funcGetNoSortedLots;

    /// <summary>
    /// Remembers which of the two goods-tab grids last had focus, so returning to the goods tab
    /// puts focus back there rather than always on grdGoods.
    /// </summary>
    Control focusedControlGoodsPage;

    /// <summary>
    /// Set only by SetFilter(SelectLotInfo). It is passed into ListAP and drives the best-before
    /// filter in InitForm, and is separate from the public SelectLotInfo property, which controls
    /// focus on load and auto-selection after a KIZ scan.
    /// </summary>
    private SelectLotInfo _selectLotInfo;
    /// <summary>
    /// Created in the constructor, so it captures the UI thread's synchronization context.
    /// EndListReplacementStockAP posts synonym results through it, so grids are updated on the UI
    /// thread.
    /// </summary>
    private readonly AsyncOperation _ao;
    private StorePlacesForm _storePlacesForm;
    /// <summary>
    /// Shared between the UI and the background synonym queries: the UI writes the current lot into
    /// it, and each query compares against it to drop stale work and limit how many queries run at
    /// once.
    /// </summary>
    private readonly StockDetailShared _shared = new StockDetailShared();

    [DllImport("user32.dll", EntryPoint = "GetForegroundWindow", ExactSpelling = true, CharSet = CharSet.Auto)]
    private static extern IntPtr GetForegroundWindow();

    /// <summary>
    /// Time spent in the last stock query, from _stockQueryStart to _stockQueryEnd.
    /// </summary>
    public TimeSpan QueryDuration { get { return _stockQueryEnd - _stockQueryStart; } }

    public bool InternalBarcode { get { return internalBarcode; } }

    /// <summary>
    /// Asks the server on each call, so every caller (constructor, F9, tab change,
    /// FirstRefreshPreorder) sees the current option. Offline it answers false without connecting;
    /// online it is true when the server function returns any non-null value.
    /// </summary>
    private bool IsPreorderEnabled()
    {
      if (!DBUtils.IsOnline)
      {
        return false;
      }

      int? value;
      bool result;
      using (var connection = new System.Data.SqlClient.SqlConnection(CommonEx.MultiServerBL.ServerConnectionString))
      {
        connection.OpenConnection();
        value = connection.Query<int?>("select dbo.FN_GET_SYS_OPTION_PREORDER()").Single();
        result = value != null;
      }

      return result;
    }

    #region CurrentItems

    /// <summary>
    /// Goods row highlighted in grdGoods, or null when the grid has no binding source or the
    /// current row is not a GOODS_SKU.
    /// </summary>
    private GOODS_SKU CurrentGoods
    {
      get
      {
        if (this.grdGoods.BindingSource is not null)
        {
          return this.grdGoods.BindingSource.Current as GOODS_SKU;
        }
        return null;
      }
    }

    private GOODS_SKU CurrentGoodsReplacement
    {
      get
      {
        if (this.grdCategoricalGroupReplacements.BindingSource is not null)
        {
          return this.grdCategoricalGroupReplacements.BindingSource.Current as GOODS_SKU;
        }
        return null;
      }
    }

    /// <summary>
    /// Lot highlighted in grdMain; grdDetail_BindingSource_CurrentChanged passes it to
    /// SetReplacement whenever the lots position moves.
    /// </summary>
    private STOCK_DETAIL CurrentLot
    {
      get
      {
        if (grdMain.BindingSource is not null)
        {
          return grdMain.BindingSource.Current as STOCK_DETAIL;
        }
        return null;
      }
    }

    /// <summary>
    /// All lots from the last InitForm search, after the best-before filter.
    /// </summary>
    private IEnumerable<STOCK_DETAIL> Lots { get; set; }
    #endregion

    #region Properties

    public IEnumerable<STOCK_DETAIL> LotsByExternalBarcodeList
    {
      get
      {
        return lotsByExternalBarcodeList;
      }
    }

    public SelectLotInfo SelectLotInfo { get; set; }

    public STOCK_DETAIL SelectedStockDetail { get; set; }

    /// <summary>
    /// Только чтение списка. Выводит отображенный список
    /// </summary>
    public IEnumerable<STOCK_DETAIL> List
    {
      get { return grdMain.DataSource as IEnumerable<STOCK_DETAIL>; }
    }

    public IEnumerable<STOCK_DETAIL> ReplacementList
    {
      get { return grdReplaicement.DataSource as IEnumerable<STOCK_DETAIL>; }
    }

    /// <summary>
    /// Маска поиска
    /// </summary>
    public string Mask
    {
      get { return txtSearch.Text; }
      set { txtSearch.Text = value; }
    }
    #endregion

    /// <summary>
    /// Только для чтения.
    /// </summary>
    public STOCK_DETAIL CurrentStockDetail
    {
      // While either goods-tab grid has focus, the lot still comes from grdMain, because grdMain
      // shows the lots of the highlighted goods. The synonyms grid is used only when it is itself
      // focused and valid.
      get
      {
        if (GridItemValid(grdMain) || GridItemValid(grdGoods) || GridItemValid(grdCategoricalGroupReplacements))
        {
          return grdMain.BindingSource.Current as STOCK_DETAIL;
        }

        if (GridItemValid(grdReplaicement))
        {
          return grdReplaicement.BindingSource.Current as STOCK_DETAIL;
        }

        return null;
      }
    }

    /// <summary>
    /// False drops the synonyms tab, makes F8 do nothing, and keeps InitForm from switching to
    /// replacements when the search finds nothing.
    /// </summary>
    public bool WithAnalog { get; private set; }

    public FrmLotsSelectAp() : this(true)
    {

    }

    /// <summary>
    /// The order of the steps matters. Grids get the shared empty list before any data arrives so
    /// their binding sources exist, the timer joins components so Dispose releases it, and tabs are
    /// removed last, after handlers are wired.
    /// </summary>
    public FrmLotsSelectAp(bool withAnalog)
    {
      InitializeComponent();

      WithAnalog = withAnalog;

      grdFirstReplacement.DataSource = EMPTY_LIST;
      grdReplaicement.DataSource = EMPTY_LIST;
      tecSyteTorLotPrice.DataSource = _syteTorLotPrice;

      components.Add(timer);
      _searchControl = txtSearch;

      this.tcStock.SelectedIndexChanged += this.tcStock_SelectedIndexChanged;

      this.grdMain.DataGridView.ShowCellToolTips = false;
      this.grdMain.DataGridView.CurrentCellChanged += this.DataGridView_CurrentCellChanged;
      this.grdReplaicement.DataGridView.CurrentCellChanged += this.DataGridView_CurrentCellChanged;

      this.timer.Elapsed += timer_Elapsed;
      // 3000 ms with AutoReset off: the hint appears once, three seconds after the last cell
      // change, move or deactivation that called HideTooltip.
      this.timer.Interval = 3000;
      this.timer.AutoReset = false;

      frmDescription.Tag = false;

      if ((!MetaData.Core.Utils.IsDesignMode(this)))
      {
        // With the licence flag set, the lots, goods and category grids are coloured by
        // GoodsColorController and synonyms by EnableColoring; otherwise only lots and synonyms
        // get GridCellFormatter. Each formatter gets the current search text, read when the cell
        // is drawn.
        if (AppConfigurator.LicensedToGardelia)
        {
          this.grdReplaicement.EnableColoring();

          grdMain.DataGridView.CellFormatting += (sender, e) =>
          {
            new GoodsColorController().goodsGrid_CellFormatting(sender, new CustomDataGridViewCellFormattingEventArgs(e)
            {
              SearchString = txtSearch.Text
            });
          };
          grdGoods.DataGridView.CellFormatting += (sender, e) =>
          {
            new GoodsColorController().goodsGrid_CellFormatting(sender, new CustomDataGridViewCellFormattingEventArgs(e)
            {
              SearchString = txtSearch.Text
            });
          };
          grdCategoricalGroupReplacements.DataGridView.CellFormatting += (sender, e) =>
          {
            new GoodsColorController().goodsGrid_CellFormatting(sender, new CustomDataGridViewCellFormattingEventArgs(e)
            {
              SearchString = txtSearch.Text
            });
          };
        }
        else
        {
          this.grdMain.DataGridView.CellFormatting += (mySender, myEventArgs) =>
          {
            GridCellFormatter.FormLotsSelectApCellFormatting(mySender, new CustomDataGridViewCellFormattingEventArgs(myEventArgs)
            {
              SearchString = txtSearch.Text
            });
          };

          this.grdReplaicement.DataGridView.CellFormatting +=
            GridCellFormatter.FormLotsSelectApReplacementCellFormatting;
        }
      }

      // Hint panel items. Order matters for IsActiveKey, which finds the first item with a key:
      // plain F4 is added before Shift+F4, so a check for F4 with no modifier finds the plain
      // item.
      this.stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.None, Keys.F3, "Разукомплектация", ArmStyle.Old));
      this.stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.None, Keys.F4, "Серии/сертификаты", ArmStyle.Old));
      this.stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.None, Keys.F10, "Добавить ШК", ArmStyle.Old));
      this.stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Shift, Keys.F4, "Неуд. спрос", ArmStyle.Old));
      this.stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Shift, Keys.F6, "Места хранения", ArmStyle.Old));

      this._ao = AsyncOperationManager.CreateOperation(null);

      // Hits the server once while the form is built; without the preorder option the tab is
      // removed, so F9 and FirstRefreshPreorder have nothing to show.
      if (!this.IsPreorderEnabled())
      {
        this.tcStock.TabPages.Remove(this.tpPreorder);
      }

      if (!withAnalog)
      {
        this.tcStock.TabPages.Remove(this.tpReplacement);
      }
    }

    /// <summary>
    /// Runs on the UI thread through Invoke from timer_Elapsed. It shows a hint only when balloon
    /// descriptions are enabled and a table control has focus, taking the description from the
    /// preorder row, lot or goods under the cursor, with a fixed text when it is blank.
    /// </summary>
    private void ShowTooltip()
    {
      if (!AppConfigurator.EnableBaloonDescription || this.IsDisposed || !this.IsHandleCreated)
      {
        return;
      }

      if (!(this._focusedControl is ARMTableEditorControl))
      {
        return;
      }

      var armTable = (ARMTableEditorControl)this._focusedControl;
      if (armTable.BindingSource.Current is not null && armTable.DataGridView.CurrentCell is not null)
      {
        var rectangle = armTable.DataGridView.GetCellDisplayRectangle(armTable.DataGridView.CurrentCell.ColumnIndex, armTable.DataGridView.CurrentCell.RowIndex, true);

        string value = String.Empty;
        if (armTable == this.grdPreorder && armTable.BindingSource.Current is PREORDER_PRICE)
        {
          value = ((PREORDER_PRICE)armTable.BindingSource.Current).DESCRIPTION;
        }
        else if (armTable.BindingSource.Current is STOCK_DETAIL)
        {
          value = ((STOCK_DETAIL)armTable.BindingSource.Current).DESCRIPTION;
        }
        else if (armTable.BindingSource.Current is GOODS_SKU)
        {
          value = ((GOODS)(GOODS_SKU)armTable.BindingSource.Current).DESCRIPTION;
        }

        if (string.IsNullOrWhiteSpace(value))
        {
          value = FrmLotsSelectAp.tooltipGoodsInfoDescNull;
        }

        // Anchors the hint just below the bottom edge of the current cell, then converts the point
        // to screen coordinates for the tooltip controller.
        Point point = new Point(armTable.DataGridView.CurrentCellAddress.X + armTable.DataGridView.RowHeadersWidth, rectangle.Bottom);
        point = armTable.DataGridView.PointToScreen(point);

        this.toolTipController1.ShowHint(value, FrmLotsSelectAp.tooltipGoodsInfoTitle, point);
      }
    }

    /// <summary>
    /// Hides any visible hint and restarts the one-shot timer from zero: Enabled=false stops a
    /// running countdown, so every cell change pushes the next hint back another three seconds.
    /// </summary>
    private void HideTooltip()
    {
      this.toolTipController1.HideHint();
      this.timer.Enabled = false;
      this.timer.Start();
    }

    private void FrmLotsSelectAp_LocationChanged(object sender, EventArgs e)
    {
      this.HideTooltip();
    }

    /// <summary>
    /// System.Timers.Timer raises Elapsed on a pool thread, so the checks and the hint are
    /// marshalled to the UI thread. The hint appears only if the form is still the foreground
    /// window.
    /// </summary>
    private void timer_Elapsed(object sender, ElapsedEventArgs e)
    {
      if (!this.IsDisposed && this.IsHandleCreated && this.IsActivated())
      {
        this.Invoke(new FrmLotsSelectAp.ShowTooltipDelegate(this.ShowTooltip));
      }
    }

    private void DataGridView_CurrentCellChanged(object sender, EventArgs e)
    {
      this.HideTooltip();
    }

    /// <summary>
    /// Moves keyboard focus to the grid of the newly selected tab; on the goods tab, to whichever
    /// goods grid had focus last.
    /// </summary>
    private void tcStock_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (this.tcStock.SelectedTab == this.tpMain)
      {
        SetFocusedControl(this.grdMain);
        return;
      }

      if (this.tcStock.SelectedTab == this.tpReplacement)
      {
        SetFocusedControl(this.grdReplaicement);
        return;
      }

      if (this.tcStock.SelectedTab == this.tpPreorder)
      {
        SetFocusedControl(this.grdPreorder);
        return;
      }

      if (this.tcStock.SelectedTab == this.tpGoods)
      {
        SetFocusedControl(focusedControlGoodsPage is not null ? focusedControlGoodsPage : grdGoods);
      }
    }

    #region CasherForm methods

    /// <summary>
    /// A grid counts only if it has focus, is bound, is not at the empty-list position and has a
    /// current item, so a row highlighted in an unfocused grid is never picked.
    /// </summary>
    private bool GridItemValid(ARMTableEditorControl grid)
    {
      return ((_focusedControl == grid) &&
              (grid.BindingSource.DataSource is not null) &&
              (grid.BindingSource.Position != (int) ListPosition.ListIsEmpty) &&
              (grid.BindingSource.Current is not null));
    }

    /// <summary>
    /// Central action for Enter and scanner input. Edited text means search again. A focused lots
    /// or synonyms grid sets SelectedStockDetail and closes with OK unless a rule blocks it. A
    /// preorder row closes with No. A goods row opens its lots on the lots tab.
    /// </summary>
    private void Enter()
    {
      if (applyFilter)
      {
        Refresh(false);
        return;
      }

      if (((_focusedControl == grdMain) && (grdMain.BindingSource.Current != null)) ||
          ((_focusedControl == grdReplaicement) && (grdReplaicement.BindingSource.Current != null)))

      {
        SelectedStockDetail = CurrentStockDetail;
        // В предзаказе запрещено выбирать лоты, только просмотр
        if (LotSelector.CheckOnlyView(CurrentStockDetail))
        {
          txtSearch.SelectAll();
          txtSearch.Focus();
          return;
        }
        var sd = CurrentStockDetail;
        // Goods that may only be chosen by KIZ are not picked from the grid; Enter simply does
        // nothing.
        if (LotSelector.IsGoodsChooseOnlyByKiz(sd))
        {
          return;
        }

        if (StringTypeDetector.GetStringType(txtSearch.Text) == StringType.SerialNumber)
        {
          ArmSecurityManager.OperationPermitionValidation(ArmSecurityOperation.FindBySerialNumber);
        }

        if (StringTypeDetector.GetStringType(txtSearch.Text) == StringType.Manufacturer)
        {
          ArmSecurityManager.OperationPermitionValidation(ArmSecurityOperation.FindByManufacturer);
        }

        // In internal-barcode-only stores, the lot may be picked only if the search matched an
        // internal barcode. With confirmation enabled, the typed text must also equal the lot's
        // INTERNAL_BARCODE exactly.
        if (AppConfigurator.IsSearchByInternalBarcodeOnly &&
            new STOCK_DETAIL_BL().IfStoreSearchInternalBarcodeOnly(CurrentStockDetail))
        {
          if (!InternalBarcode
              || AppConfigurator.IsConfirmChooseByBarcode && CurrentStockDetail != null &&
              txtSearch.Text != CurrentStockDetail.INTERNAL_BARCODE)
          {
            UtilsArm.ShowMessageInformationOK("Подбор товара в чек возможен только по внутреннему ШК");
            return;
          }
        }
        DialogResult = DialogResult.OK;
        return;
      }

      if ((_focusedControl == grdPreorder) && (grdPreorder.BindingSource.Current != null))
      {
        DialogResult = DialogResult.No;
        return;
      }

      // A goods row has no lot of its own: Enter drills into its lots on the lots tab, and a row
      // from the category replacements grid does the same with that goods' lots.
      if ((_focusedControl == grdGoods) && (CurrentGoods != null))
      {
        SetLotsByGoodsAndFocused();
      }
      else if ((_focusedControl == grdCategoricalGroupReplacements) && (CurrentGoodsReplacement != null))
      {
        SetLotsByGoodsReplacement();
        tcStock.SelectedTab = tpMain;
      }
    }

    private void SetLotsByGoodsAndFocused()
    {
      SetLotsByGoods();
      tcStock.SelectedTab = tpMain;
    }

    /// <summary>
    /// Toggles the extra description window. It is placed at the form's top-right corner only the
    /// first time (Tag marks that), so later shows keep any position the user gave it. Activate
    /// returns focus here so keys keep coming to this form.
    /// </summary>
    private void AltF1()
    {
      // Если форма дополнительного описания отображена, то нажатие на Alt+F1 – скрывает ее
      if (frmDescription.Visible)
      {
        frmDescription.Hide();
        return;
      }

      if (grdMain.BindingSource.Current == null)
      {
        return;
      }

      if (!((bool) frmDescription.Tag))
      {
        frmDescription.Top = Top;
        frmDescription.Left = Right - frmDescription.Width;
  	    frmDescription.Tag = true;
      }

      frmDescription.Description = ((STOCK_DETAIL)grdMain.BindingSource.Current).DESCRIPTION;
      frmDescription.Show();
      Activate();
    }

    /// <summary>
    /// Opens the goods card, filled from the highlighted lot or, with no lot, with the search text
    /// as the goods name. OK logs a user event; it is refused offline.
    /// </summary>
    private void ShiftF4()
    {
      if (DBUtils.IsOffline)
      {
        UtilsArm.ShowMessageInformationOK("Невозможно занесение серий в офф-лайн режиме");
        return;
      }

      using (FrmGoodsCard frmGoodsCard = new FrmGoodsCard())
      {
        if (grdMain.BindingSource.Current != null)
        {
         frmGoodsCard.Item.GOODS_NAME = ((STOCK_DETAIL)grdMain.BindingSource.Current).GOODS_NAME;
         frmGoodsCard.Item.PRODUCER_NAME = ((STOCK_DETAIL)grdMain.BindingSource.Current).PRODUCER_NAME;
         frmGoodsCard.Item.ID_GOODS = ((STOCK_DETAIL)grdMain.BindingSource.Current).ID_GOODS;
        }
        else
        {
          frmGoodsCard.Item.GOODS_NAME = txtSearch.Text;
        }

        if (frmGoodsCard.ShowDialog() == DialogResult.OK)
        {
          ARMLogger.Info(USER_LOG.Create("UnsatisfiedDemand", string.Format("Сформирована запись неудовлетворённого спроса для товара {0}", frmGoodsCard.Item.GOODS_NAME)));
        }
      }
    }

    private void CtrlEnter()
    {
      NetRestManager.ShowNetRestForm(this.Mask);
    }

    #endregion

    /// <summary>
    /// Modifier combinations are tested first. The switch compares the whole keyData, so its cases
    /// match only keys pressed without modifiers. Every handled branch returns true so the key goes
    /// no further; unknown keys go to the base class.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      Keys keyCode = keyData & Keys.KeyCode;

      if (keyCode == Keys.Return && (keyData & Keys.Control) != 0)
      {
        CtrlEnter();
        return true;
      }
      // Ctrl+E, Ctrl+R, Ctrl+L and Ctrl+P each flip one flag on the filter panel: extended search,
      // recipe presence, LS and PF. The new values take effect on the next search.
      if (keyCode == Keys.E && (keyData & Keys.Control) != 0)
      {
        this.ucFilterAp.IsExtSearch = !this.ucFilterAp.IsExtSearch;
        return true;
      }
      if (keyCode == Keys.R && (keyData & Keys.Control) != 0)
      {
        this.ucFilterAp.RecipeExistance = !this.ucFilterAp.RecipeExistance;
        return true;
      }
      if (keyCode == Keys.L && (keyData & Keys.Control) != 0)
      {
        this.ucFilterAp.IsLs = !this.ucFilterAp.IsLs;
        return true;
      }
      if (keyCode == Keys.P && (keyData & Keys.Control) != 0)
      {
        this.ucFilterAp.IsPf = !this.ucFilterAp.IsPf;
        return true;
      }
      if (keyCode == Keys.F1 && (keyData & Keys.Alt) != 0)
      {
        AltF1();
      }
      else if (keyCode == Keys.Escape && (keyData & Keys.Alt) != 0)
      {
        frmDescription.Hide();
      }
      else if (IsActiveKey(keyCode, Keys.Shift) && keyCode == Keys.F4 && (keyData & Keys.Shift) != 0)
      {
        ShiftF4();
      }
      else if (keyCode == Keys.O && (keyData & Keys.Control) != 0)
      {
        if (this.ucFilterAp.IsAllowOrdinarySearch())
        {
          this.ucFilterAp.IsOrdinarySearch = !this.ucFilterAp.IsOrdinarySearch;
        }
        return true;
      }
      else
      {
        switch (keyData)
        {
          // Escape clears the selection before closing, so a caller reading SelectedStockDetail
          // after Cancel gets null.
          case Keys.Escape:
            CancelSelectStockDetail();
            DialogResult = DialogResult.Cancel;
            break;

          case Keys.Enter:
            Enter();
            break;

          // F3 and F4 only act while their hint items are visible; SetVisibleFuncKeys hides them
          // on the goods tab, where no lot is selected directly.
          case Keys.F3:
            if (IsActiveKey(keyData, Keys.None))
            {
              CommandDisasembling();
            }
            break;

          case Keys.F4:
            if (IsActiveKey(keyData, Keys.None))
            {
              SetSeries();
            }

            break;
          case Keys.F5:
            Refresh(false);
            break;

          case Keys.F7:
            tcStock.SelectedTab = tpGoods;
            break;

          case Keys.F8:
            if (WithAnalog)
            {
              tcStock.SelectedTab = tpReplacement;
            }
            break;

          case Keys.F9:
            if (IsPreorderEnabled())
            {
              tcStock.SelectedTab = tpPreorder;
            }
            break;

          case Keys.F6:
            tcStock.SelectedTab = tpSyteTorLotPrice;
            break;

          // Tab switches between the two goods-tab grids and at once reloads grdMain with the lots
          // of the row now in focus.
          case Keys.Tab:
            if (_focusedControl == grdGoods)
            {
              SetFocusGoodsReplacements();
              SetLotsByGoodsReplacement();
            }
            else if (_focusedControl == grdCategoricalGroupReplacements)
            {
              SetFocusGoods();
              SetLotsByGoods();
            }
            break;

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

          case Keys.F11:
            tcStock.SelectedTab = tpMain;
            break;

          default:
            return base.ProcessCmdKey(ref msg, keyData);
        }
      }

      return true;
    }

    /// <summary>
    /// components holds the tooltip controller and, added in the constructor, the delay timer, so
    /// both are disposed with the form.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Разукомплектация
    /// <summary>
    /// Комманда создать дубликат лота посредством разукомплектации.
    /// </summary>
    public void CommandDisasembling()
    {
      CASH_SESSION_BL cashSessionBl = new CASH_SESSION_BL();
      bool sessionFulInventoryIsOpen = cashSessionBl.HasOpenFullInventory();
      if (sessionFulInventoryIsOpen)
      {
        UtilsArm.ShowMessageExclamationOK("Невозможно выполнить разукомплектацию, т.к. существует открытая сессия полной инвентаризации.", "Ошибка");
        return;
      }

      ArmSecurityManager.OperationPermitionValidation(ArmSecurityOperation.FindByDisasembling);
      STOCK_DETAIL tmpStock = Disasembling.Process(grdMain.BindingSource.Current as STOCK_DETAIL, DateTime.Now);
      if (tmpStock is null)
      {
        return;
      }
      grdMain.DataSource = new List<STOCK_DETAIL>() {tmpStock};
      DialogResult = DialogResult.Yes;
    }
    #endregion

    #region Обработка Интернет-аптека
    /// <summary>
    /// Runs the stock query for one search and sets up all tabs from its result. Lots are grouped
    /// into goods rows on the goods tab. With no lots and analogs allowed, it loads synonyms
    /// instead, and it always refreshes preorders.
    /// </summary>
    private void InitForm(string goods_name, decimal price, string barcode, string article, int search_type)
    {
      string msg;
      // For these two search types, an active LS or PF filter is confirmed first; declining throws
      // ExtendedSearchCancelException so the caller stops the whole search.
      if (search_type == 9 || search_type == 10)
      {
        msg = "";
        if (!this.ucFilterAp.IsLs && this.ucFilterAp.IsPf)
        {
          msg = "Внимание! Включен фильтр по ПФ.\r\nЖелаете продолжить поиск?";
        }
        else if (this.ucFilterAp.IsLs && !this.ucFilterAp.IsPf)
        {
          msg = "Внимание! Включен фильтр по ЛС.\r\nЖелаете продолжить поиск?";
        }
        else if (this.ucFilterAp.IsLs && this.ucFilterAp.IsPf)
        {
          msg = "Внимание! Включен фильтр по ЛС и ПФ.\r\nЖелаете продолжить поиск?";
        }

        if (!string.IsNullOrEmpty(msg) && UtilsArm.ShowMessageQuestionYesNo(msg) != DialogResult.Yes)
        {
          throw new ExtendedSearchCancelException();
        }
      }

      // Search start and end events surround the query, and the timestamps around it feed
      // QueryDuration.
      ItemSearchStartEvent eventArgs = BusinessLogicEvents.Instance.OnItemSearchStart(new ItemSearchStartEvent());
      _stockQueryStart = DateTime.Now;
      IEnumerable<STOCK_DETAIL> searchStocks = stockBl.ListAP(
        goods_name,
        price,
        barcode,
        article,
        search_type,
        this.ucFilterAp.IsLs,
        this.ucFilterAp.IsPf,
        this.checkShowAllRemains.Checked,
        this.ucFilterAp.IsAllowOrdinarySearch() ? this.ucFilterAp.IsOrdinarySearch : false,
        this._selectLotInfo,
        RetailRecipeSelectLotInfo
      );
      _stockQueryEnd = DateTime.Now;

      BusinessLogicEvents.Instance.OnItemSearchComplete(new ItemSearchCompleteEvent(eventArgs));
      
      searchStocks = GetFilteredList(searchStocks, _selectLotInfo, ESelectLotInfo.BestBefore);

      Lots = searchStocks;

      // The sort managers and helper lambdas must exist before SortGoods or SortLots runs below
      // and in the handlers this search triggers.
      SetSortManagers();

      if (searchStocks.Any())
      {
        tpMain.Visible = true;
        tcStock.SelectedTab = tpGoods;

        internalBarcode = true;
        // Starts as true and is then recomputed: it ends true only if some lot's internal barcode
        // matches the hard search pattern of the mask.
        var regexpPattern = StringTypeDetector.GetHardSearchPattern(Mask);
        var reg = new Regex(regexpPattern);
        internalBarcode = searchStocks.Any(sd => reg.IsMatch(sd.INTERNAL_BARCODE));

        var noSortedGoods = GetGroupGoodsBySKU(searchStocks);

        IEnumerable<GOODS_SKU> sortGoods = SortGoods(noSortedGoods, sortManagerGoods);

        // Binding the goods list moves its current row. GoodsCurrentChanged is called explicitly
        // anyway, because the CurrentChanged handler is only attached in Load and so is not yet
        // there on the first search.
        grdGoods.DataSource = sortGoods;
        GoodsCurrentChanged();
      }
      else
      {
        // Only this search type clears the goods grid when nothing is found; other types leave the
        // previous goods rows visible.
        if (search_type == 13)
        {
          grdGoods.DataSource = EMPTY_LIST;
          GoodsCurrentChanged();
        }

        if (WithAnalog)
        {
          tpMain.Visible = false;
          tcStock.SelectedTab = tpReplacement;
          grdMain.DataSource = EMPTY_LIST;

          FirstRefreshReplacement(goods_name, barcode, article, search_type);
        }
      }

      FirstRefreshPreorder(goods_name, barcode, article, search_type);
    }

    /// <summary>
    /// Only the best-before filter exists. With a date given, it keeps lots whose BEST_BEFORE
    /// equals that date exactly. A null list, null info or no date returns the list unchanged.
    /// </summary>
    private IEnumerable<STOCK_DETAIL> GetFilteredList(IEnumerable<STOCK_DETAIL> list, SelectLotInfo selectLotInfo, ESelectLotInfo filterType)
    {
      var result = list;
      if (list is not null && selectLotInfo is not null)
      {
        switch (filterType)
        {
          case ESelectLotInfo.BestBefore:
          {
            if (selectLotInfo.BestBefore is not null)
            {
              result = list.Where(item => item.BEST_BEFORE == selectLotInfo.BestBefore.Value);
            }

            break;
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Earliest shelf-life date in a group, ignoring DateTime.MinValue, which stands for "no date".
    /// Example: dates {Min, 2025-03-01, 2024-11-15} give 2024-11-15; if every date is Min, the
    /// first item's Min comes back; an empty or null group gives Min.
    /// </summary>
    private DateTime GetMinBestBefore(IGrouping<Guid, ISortManager> group)
    {
      if (group is not null && group.Any())
      {
        var unChecked = group.Where(g => g.BEST_BEFORE != DateTime.MinValue);
        if (unChecked.Any())
        {
          return unChecked.Min(g => g.BEST_BEFORE);
        }
        return group.First().BEST_BEFORE;
      }
      return DateTime.MinValue;
    }

    /// <summary>
    /// Сортировка по умолчанию партий JIRA003-674.
    /// </summary>
    /// <param name="stocks">Сортируемые партии.</param>
    /// <param name="applyMarginSortByDefault">Включить сортировку по наценке по умолчанию для грида с партиями.</param>
    /// <returns>Отсортированные партии.</returns>
    private List<STOCK_DETAIL> SortLotsDefault(IEnumerable<STOCK_DETAIL> stocks, bool applyMarginSortByDefault = false)
    {
      if (stocks is not null)
      {
        if (applyMarginSortByDefault)
        {
          grdMain.ApplyMarginSortByDefault = true;
        }
        var sortedLots = stocks.OrderBy(g => g.MARGIN).
          ThenBy(g => g.LOT_PRICE_VAT).ThenBy(g => g.GOODS_NAME);
        if (sortedLots.Any())
        {
          return sortedLots.ToList();
        }
      }
      return EMPTY_LIST;
    }

    /// <summary>
    /// Uses the lots manager's own rules when any are set, otherwise the default margin order. It
    /// needs SetSortManagers to have run, which InitForm does; null or empty input gives a new
    /// empty list.
    /// </summary>
    private List<STOCK_DETAIL> SortLots(IEnumerable<STOCK_DETAIL> stocks, bool useSortDefault = true, bool applyMarginSortByDefault = false)
    {
      if (stocks is not null && stocks.Any())
      {
        if (!sortManagerLots.UseAnySort())
        {
          return SortLotsDefault(stocks, applyMarginSortByDefault);
        }
        return sortManagerLots.Sort<STOCK_DETAIL>(stocks, funcGetNoSortedLots);
      }

      return new List<STOCK_DETAIL>();
    }

    /// <summary>
    /// Метод для сортировки товаров.
    /// </summary>
    /// <param name="goods">Сортируемые товары.</param>
    /// <param name="sortManager">Менеджер сортировки.</param>
    /// <returns>Отсортированные товары.</returns>
    private List<GOODS_SKU> SortGoods(IEnumerable<GOODS_SKU> goods, GOODS_GROUP_SORT_MANAGER sortManager)
    {
      if (goods is not null && goods.Any())
      {
        return sortManager.Sort<GOODS_SKU>(goods, funcGetNoSortedGoods);
      }

      return new List<GOODS_SKU>();
    }

    /// <summary>
    /// Инициализация менеджеров сортировки.
    /// </summary>
    private void SetSortManagers()
    {
      if (sortManagerGoods is null)
      {
        sortManagerGoods = new GOODS_GROUP_SORT_MANAGER(EGoodsGroupSortType.Goods);
      }

      if (sortManagerReplacements is null)
      {
        sortManagerReplacements = new GOODS_GROUP_SORT_MANAGER(EGoodsGroupSortType.Replacements);
      }

      if (sortManagerLots is null)
      {
        sortManagerLots = new GOODS_GROUP_SORT_MANAGER(EGoodsGroupSortType.Lots);
      }

      #region sorProp

      if (funcGetNoSortedGoods is null)
      {
        funcGetNoSortedGoods =
          ((IEnumerable<GOODS_SKU> goods, IEnumerable<GOODS_SKU> sorted) =>
           goods.Where(g => !sorted.Any(s => s.ID_GOODS == g.ID_GOODS)));
      }

      if (funcGetNoSortedLots is null)
      {
        funcGetNoSortedLots =
          ((IEnumerable<STOCK_DETAIL> lots, IEnumerable<STOCK_DETAIL> sorted) =>
           lots.Where(l => !sorted.Any(s => s.ID_LOT_GLOBAL == l.ID_LOT_GLOBAL)));
      }
      #endregion
    }

    /// <summary>
    /// Turns lots into goods rows. Lots with an empty global goods ID each become a row of their
    /// own; the rest are grouped by global goods ID into one row each, and the single rows come
    /// first. The query is lazy, so rows are built again each time the result is enumerated.
    /// </summary>
    private IEnumerable<GOODS_SKU> GetGroupGoodsBySKU(IEnumerable<STOCK_DETAIL> stocks)
    {
      var stocksGoods = stocks.Where(s => s.ID_GOODS_GLOBAL != Guid.Empty);
      var stocksNoGoods = stocks.Where(s => s.ID_GOODS_GLOBAL == Guid.Empty);

      IEnumerable<GOODS_SKU> goodsNoGoods = stocksNoGoods.Select(
           s =>
           {
             var sku = new GOODS_SKU
             {
               IS_KIZ = s.IS_KIZ,
               GOODS_NAME = s.GOODS_NAME,
               LOT_PRICE_VAT = s.LOT_PRICE_VAT,
               PRICE_MAX = s.LOT_PRICE_VAT,
               ACCESSIBLE = s.ACCESSIBLE,
               BEST_BEFORE = s.BEST_BEFORE,
               NO_LIQUID = s.NO_LIQUID,
               MARGIN_DISPLAY = s.MARGIN_DISPLAY,
               STORE_PLACE_NAME = s.STORE_PLACE_NAME,
               RISK_ISG = s.RISK_ISG,
               CODE = s.CODE,
               SUBSTANCE = s.SUBSTANCE,
               SUBSTANCE_LAT = s.SUBSTANCE_LAT,
               PRODUCER_NAME = s.PRODUCER_NAME,
               RATING = s.RATING,
               GCC = s.GCC,
               GOODS_KIND = s.GOODS_KIND,
               FTG = s.FTG,
               TRADE_NAME = s.TRADE_NAME,
               JNVLS = s.JNVLS,
               PKKN = s.PKKN,
               RESERVE = s.RESERVE,
               PICKED_QUANTITY = s.PICKED_QUANTITY,
               GOODS_NAME_SHORT = s.GOODS_NAME_SHORT,
               CONSUMER_CATEGORY = s.CONSUMER_CATEGORY,
               ID_GOODS = s.ID_GOODS,
               BEST_BEFORE_SORT = s.BEST_BEFORE,
               MARGIN = s.MARGIN,
               SCALING_RATIO_FACTOR = s.SCALING_RATIO_FACTOR,
               DESCRIPTION = s.DESCRIPTION
             };
             sku.ID_GOODS = s.ID_GOODS;
             // Even a single-lot row keeps its lot in StockList, so selecting it fills grdMain the
             // same way as for grouped goods.
             var lots = new List<STOCK_DETAIL>() { s };
             SetBestBeforeSort(lots);
             sku.StockList = lots;
             return sku;
           }
        );

      // Per group: the lowest and highest lot prices become LOT_PRICE_VAT and PRICE_MAX, flags are
      // true if any lot has them, reserve and picked quantities are summed, and name, code and
      // other descriptive fields come from the first lot.
      IEnumerable<GOODS_SKU> goodsGoods = stocksGoods.GroupBy(sg => sg.ID_GOODS_GLOBAL).Select(
        sg => 
        {
          var goods = sg.First();
          var bestBefore = GetMinBestBefore(sg);
          var lotWithDescription = sg.FirstOrDefault(s => !string.IsNullOrEmpty(s.DESCRIPTION));
          var description = lotWithDescription?.DESCRIPTION;

          var sku = new GOODS_SKU
          {
            IS_KIZ = sg.Any(s => s.IS_KIZ),
            GOODS_NAME = goods.GOODS_NAME,
            LOT_PRICE_VAT = sg.Min(s => s.LOT_PRICE_VAT),
            PRICE_MAX = sg.Max(s => s.LOT_PRICE_VAT),
            ACCESSIBLE = sg.Sum(s =>
            {
              decimal coef = s.DENOMINATOR != 0 ? (decimal) s.NUMERATOR / s.DENOMINATOR : 1;
              return s.ACCESSIBLE * coef;
            }),
            BEST_BEFORE = bestBefore,
            NO_LIQUID = sg.Any(s => s.NO_LIQUID),
            MARGIN_DISPLAY = goods.MARGIN_DISPLAY,
            STORE_PLACE_NAME = goods.STORE_PLACE_NAME,
            RISK_ISG = sg.Any(s => s.RISK_ISG),
            CODE = goods.CODE,
            SUBSTANCE = goods.SUBSTANCE,
            SUBSTANCE_LAT = goods.SUBSTANCE_LAT,
            PRODUCER_NAME = goods.PRODUCER_NAME,
            RATING = goods.RATING,
            GCC = goods.GCC,
            GOODS_KIND = goods.GOODS_KIND,
            FTG = goods.FTG,
            TRADE_NAME = goods.TRADE_NAME,
            JNVLS = goods.JNVLS,
            PKKN = goods.PKKN,
            RESERVE = sg.Sum(s => s.RESERVE),
            PICKED_QUANTITY = sg.Sum(s => s.PICKED_QUANTITY),
            GOODS_NAME_SHORT = (goods.GOODS_NAME_SHORT),
            CONSUMER_CATEGORY = goods.CONSUMER_CATEGORY,
            ID_GOODS = goods.ID_GOODS,
            BEST_BEFORE_SORT = bestBefore == DateTime.MinValue ? DateTime.MaxValue : bestBefore,
            MARGIN = goods.MARGIN,
            SCALING_RATIO_FACTOR = goods.SCALING_RATIO_FACTOR,
            DESCRIPTION = description
          };
          sku.ID_GOODS = goods.ID_GOODS;
          var lots = new List<STOCK_DETAIL>();
          if (sg.Any())
          {
            lots = sg.ToList();
            SetBestBeforeSort(lots);
          }
          sku.StockList = sg.Any() ? lots : new List<STOCK_DETAIL>();
          return sku;
        }
      );
      goodsGoods = goodsNoGoods.Concat(goodsGoods);
      return goodsGoods;
    }

    /// <summary>
    /// Reads all stock from the memory cache; view-only items are skipped unless "show all remains"
    /// is checked. It keeps other goods with the same non-null consumer category as the given goods
    /// and groups and sorts them like search results. Returns null when the cache yields nothing.
    /// </summary>
    private IEnumerable<GOODS_SKU> GetReplacementsSKU(GOODS_SKU currentGoods)
    {
      var stocks = new StocksCache(MemoryCacheManager.Create()).GetCache().
        Where(s => checkShowAllRemains.Checked || !s.Value.ONLY_VIEW).
        Select(s => s.Value);

      if (stocks is not null && stocks.Any())
      {
        var allReplacements = stocks.Where(g => g.ID_GOODS != currentGoods.ID_GOODS &&
                                                g.CONSUMER_CATEGORY is not null &&
                                                g.CONSUMER_CATEGORY == currentGoods.CONSUMER_CATEGORY);
        IEnumerable<GOODS_SKU> skuAllReplacements = GetGroupGoodsBySKU(allReplacements);

        var sorted = SortGoods(skuAllReplacements, sortManagerReplacements);

        return sorted;
      }
      return null;
    }

    /// <summary>
    /// Clears the synonyms grid, then skips the lookup when the mask parses as a nonzero number
    /// containing '.' or ',', e.g. "12.5", which is treated as a price search.
    /// </summary>
    private void FirstRefreshReplacement(string goods_name, string barcode, string article, int search_type)
    {
      grdReplaicement.DataSource = EMPTY_LIST;
      grdReplaicement.BindingSource.ResetBindings(false);

      decimal price = 0;
      if (this.Mask.Contains(".") || this.Mask.Contains(","))
      {
        string tmpMask = this.Mask.Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
        tmpMask = tmpMask.Replace(",", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
        decimal.TryParse(tmpMask, out price);
      }

      if (price != 0)
      {
        return;
      }

      IEnumerable<STOCK_DETAIL> list = null;

      // A timeout is only logged, so the list stays null and the preorder tab is shown. Any other
      // error is logged and rethrown on the UI thread through FormThrowException.
      try
      {
        list = stockBl.ListReplacementStockAP(goods_name, barcode, article, search_type, ucFilterAp.RecipeExistance, ucFilterAp.IsLs, ucFilterAp.IsPf);
      }
      catch (ralraRex.ARMBusinessLogic.STOCK_DETAIL_BL.ListReplacementStockAPTimeoutException ex)
      {
        ARMLogger.ErrorException("Ошибка при поиске замен", ex);
        ARMLogger.Error(ex.Message);
        ARMLogger.Error(ex.ToString());
      }
      catch (Exception ex)
      {
        ARMLogger.Error(ex.Message);
        ARMLogger.Error(ex.ToString());
        this.FormThrowException(ex);
        return;
      }
      if (list == null || !list.Any())
      {
        tcStock.SelectedTab = tpPreorder;
        return;
      }

      grdReplaicement.DataSource = list.ToList();
      grdReplaicement.BindingSource.ResetBindings(false);
    }

    /// <summary>
    /// Does nothing when preorders are off; otherwise binds the preorder rows found for the same
    /// search terms.
    /// </summary>
    private void FirstRefreshPreorder(string goods_name, string barcode, string article, int search_type)
    {
      if (!IsPreorderEnabled())
      {
        return;
      }

      var list = new PreorderBL().GetPreorderList(goods_name, barcode, article, search_type);
      grdPreorder.DataSource = list;
    }

    /// <summary>
    /// Classifies the search text and starts InitForm with the matching arguments. Extended search
    /// may open the condition dialog through ProcSearchType5. Returns the type it used; Refresh
    /// uses it to handle KIZ scans.
    /// </summary>
    private ARMUtils.StringTypeAp CommandRefreshForm()
    {
      this.internalBarcode = false;

      StringTypeAp stringTypeAp = StringTypeDetectorAp.GetStringType(this.Mask, this.ucFilterAp.IsExtSearch, new Func<StringTypeAp>(ProcSearchType5));
      string mask = this.Mask;
      string kizMask = this.Mask;
      // For non-KIZ text the mask becomes a LIKE pattern: '*' turns into '%' and a '%' is
      // appended. Example: "asp*in" gives "asp%in%". In extended search a leading digit 1 to 6 is
      // dropped and '%' is prepended, so "3abc" gives "%abc%".
      if (stringTypeAp != StringTypeAp.Kiz)
      {
        // When EarlyArticleSelector finds lots by EAN, the search becomes an article search. The
        // '~' marker it adds is stripped again in the ArticleForSearch case, so "123" ends up as
        // the article "123%".
        if (this.EarlyArticleSelector(mask))
        {
          mask = "~" + mask;
          stringTypeAp = StringTypeAp.ArticleForSearch;
        }
        if (this.ucFilterAp.IsExtSearch)
        {
          if (mask.Length > 1)
          {
            char[] separator = new char[] { '1', '2', '3', '4', '5', '6' };
            if (Array.IndexOf<char>(separator, mask[0]) >= 0)
            {
              mask = mask.Substring(1, mask.Length - 1);
            }
          }
          else
          {
            mask = string.Empty;
          }
        }
        mask = (this.ucFilterAp.IsExtSearch ? "%" : "") + mask.Replace("*", "%") + "%";
      }
      else
      {
        // The KIZ is normalised and, if the scanning cache resolves it, replaced by its
        // GTIN_SGTIN. It is then sent as the barcode argument.
        kizMask = GTINUtilsEx.KizCorrect(Kz.UI, kizMask);
        KizItem kizItem = this._scanningCache.ResolveKiz(kizMask, null);
        if (kizItem is not null)
        {
          kizMask = kizItem.GTIN_SGTIN;
        }
      }
      switch (stringTypeAp)
      { 
        case StringTypeAp.ActSubstance:
        case StringTypeAp.Manufacturer:
        case StringTypeAp.TradeName:
        case StringTypeAp.GoodsCode:
        case StringTypeAp.Son:
        case StringTypeAp.Gcc:
        case StringTypeAp.Ean:
        case StringTypeAp.Jnvlp:
          if (StringTypeDetector.GetStringType(this.txtSearch.Text) == StringType.Manufacturer)
          {
            ArmSecurityManager.OperationPermitionValidation(ArmSecurityOperation.FindByManufacturer);
          }
          this.InitForm(mask, 0m, null, null, (int)stringTypeAp);
          if (stringTypeAp == StringTypeAp.TradeName || stringTypeAp == StringTypeAp.ActSubstance)
          {
            this.tcStock.SelectedTab = this.tpMain;
            break;
          }
          break;
        case StringTypeAp.Barcode:
        case StringTypeAp.Article:
          this.InitForm(null, 0m, this.Mask, null, (int)stringTypeAp);
          break;
        case StringTypeAp.Price:
          if (StringTypeDetector.GetStringType(this.txtSearch.Text) == StringType.SerialNumber)
          {
            ArmSecurityManager.OperationPermitionValidation(ArmSecurityOperation.FindBySerialNumber);
          }
          // Both '.' and ',' are turned into the current culture's decimal separator, so "12,50"
          // and "12.50" both parse to 12.50. Text that still fails to parse starts no search.
          string priceText = this.Mask.Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
          priceText = priceText.Replace(",", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
          decimal price;
          if (decimal.TryParse(priceText, out price))
          {
              this.InitForm(null, price, null, null, (int)stringTypeAp);
          }
          break;
        case StringTypeAp.Text:
          this.InitForm(mask, 0m, null, null, (int)stringTypeAp);
          break;
        case StringTypeAp.ArticleForSearch:
          this.InitForm(null, 0m, null, mask.Replace("~", ""), (int)stringTypeAp);
          break;
        case StringTypeAp.Kiz:
          this.InitForm(null, 0m, kizMask, null, (int)stringTypeAp);
          break;
      }
      return stringTypeAp;
    }

    #endregion

    #region Прочие функции и обработчики

    /// <summary>
    /// Opens the series editor for the highlighted lot, read-only mode as passed here. On OK the
    /// chosen series is assigned to the lot when it has a global ID, then the search runs again to
    /// show it. Offline, with no lot, or with goods ID 0 it stops early.
    /// </summary>
    private void SetSeries()
    {
      if (DBUtils.IsOffline)
      {
        UtilsArm.ShowMessageInformationOK("Невозможно занесение серий в офф-лайн режиме");
        return;
      }

      STOCK_DETAIL tmpStock = grdMain.BindingSource.Current as STOCK_DETAIL;
      if (tmpStock is null)
      {
        return;
      }

      if (tmpStock.ID_GOODS == 0)
      {
        return;
      }
      IDataService dataService = new MetaData.Server.DataService_BL(CommonEx.MultiServerBL.ServerConnectionString);
      SeriesController controller = new SeriesController(dataService, Guid.Empty, false, tmpStock.ID_GOODS);
      DataRowItem item = new DataRowItem(tmpStock.ID_SERIES, Guid.Empty, string.Empty, string.Empty);

      DialogResult result = controller.EditDialog(item, EEditMode.View);
      if (result != DialogResult.OK)
      {
        return;
      }

      if (tmpStock.ID_LOT_GLOBAL != Guid.Empty)
      {
        controller.Assign(tmpStock.ID_LOT_GLOBAL, item);
      }
      Refresh(false);
    }

    /// <summary>
    /// Runs the first search only when the caller has not already filled the lots grid, for example
    /// through SetFilter. The handlers wired afterwards therefore do not fire during that first
    /// load.
    /// </summary>
    private void FrmLotsSelectAp_Load(object sender, EventArgs e)
    {
      SetFocusGoods();

      this.txtSearch.SelectionStart = this.txtSearch.Text.Length;
      if (grdMain.DataSource == null || grdMain.BindingSource.Count == 0)
      {
        CommandRefreshForm();
      }

      grdMain.BindingSource.CurrentChanged += grdDetail_BindingSource_CurrentChanged;
      grdMain.DataGridView.Click += grdDetail_Click;
      grdReplaicement.DataGridView.Click += grdReplaicement_Click;

      grdGoods.BindingSource.CurrentChanged += grdGoods_BindingSource_CurrentChanged;
      grdGoods.DataGridView.Click += grdGoods_Click;
      grdCategoricalGroupReplacements.DataGridView.Click += grdCategoricalGroupReplacements_Click;
      // Sets the lots position from the internal barcode after the first search; see
      // UpdateBildingSourcePosition.
      grdCategoricalGroupReplacements.BindingSource.CurrentChanged += grdCategoricalGroupReplacements_BindingSource_CurrentChanged; UpdateBildingSourcePosition();
      ucFilterAp.HideOrdinarySearchForGardelia();

      SetVisibleFuncKeys();

      // Callers that ask for it get the search text fully selected, so the next typed or scanned
      // value replaces it.
      if (SelectLotInfo is not null && SelectLotInfo.SelectFilterText)
      {
        ActiveControl = this.txtSearch;
        this.txtSearch.SelectionStart = 0;
        this.txtSearch.SelectionLength = this.txtSearch.Text.Length;
      }
    }

    private void grdCategoricalGroupReplacements_BindingSource_CurrentChanged(object sender, EventArgs e)
    {
      SetLotsByGoodsReplacement();
    }

    /// <summary>
    /// Shows the lots of the highlighted category replacement in grdMain, sorted like search lots;
    /// with none highlighted the grid gets the shared empty list.
    /// </summary>
    private void SetLotsByGoodsReplacement()
    {
      if (CurrentGoodsReplacement is not null)
      {
        grdMain.DataSource = SortLots(CurrentGoodsReplacement.StockList, true, true);
      }
      else
      {
        grdMain.DataSource = EMPTY_LIST;
      }
    }

    private void grdGoods_BindingSource_CurrentChanged(object sender, EventArgs e)
    {
      GoodsCurrentChanged();
    }

    private delegate IEnumerable<GOODS_SKU> DelegateGetReplacementsSKU(GOODS_SKU currentGoods);

    /// <summary>
    /// Called from a pool thread by GoodsCurrentChanged, so it goes through Invoke. Both branches
    /// therefore read CurrentGoods and run GetReplacementsSKU on the UI thread.
    /// </summary>
    private IEnumerable<GOODS_SKU> GetReplacementsSKUThread()
    {
      var currentGoods = default(GOODS_SKU);
      if (this.InvokeRequired)
      {
        currentGoods = this.CurrentGoods;
        return this.Invoke(new DelegateGetReplacementsSKU(GetReplacementsSKU), currentGoods) as IEnumerable<GOODS_SKU>;
      }
      currentGoods = this.CurrentGoods;
      return GetReplacementsSKU(this.CurrentGoods);
    }

    /// <summary>
    /// Starts the category replacement lookup as a task, then fills grdMain with the current goods'
    /// lots at once, without waiting for the replacements.
    /// </summary>
    private void GoodsCurrentChanged()
    {
      {
        Task.Factory
          .StartNew(() =>
          {
            return GetReplacementsSKUThread();
          })
          .ContinueWith(
            t =>
            {
              this.grdCategoricalGroupReplacements.BeginInvoke(new MethodInvoker(() =>
              {
                // The handler is detached while the data source is swapped, so rebinding does not
                // run SetLotsByGoodsReplacement and replace the current goods' lots in grdMain.
                grdCategoricalGroupReplacements.BindingSource.CurrentChanged -= grdCategoricalGroupReplacements_BindingSource_CurrentChanged;
                grdCategoricalGroupReplacements.DataSource = t.Result is not null && t.Result.Count() > 0 ?
                                                             t.Result as List<GOODS_SKU> :
                                                             null;
                grdCategoricalGroupReplacements.BindingSource.CurrentChanged += grdCategoricalGroupReplacements_BindingSource_CurrentChanged;

                var replacements = grdCategoricalGroupReplacements.DataSource as IEnumerable<GOODS_SKU>;
                if (replacements != null && replacements.Any())
                {
                  labelCategoricalGroupReplacements.Text = replacements.First().CONSUMER_CATEGORY;
                }
                else
                {
                  labelCategoricalGroupReplacements.Text = String.Empty;
                }
              }));
            },
            new CancellationToken(),
            TaskContinuationOptions.OnlyOnRanToCompletion,
            TaskScheduler.FromCurrentSynchronizationContext());
      }

      SetLotsByGoods();
    }

    private void SetLotsByGoods()
    {
      if (CurrentGoods is not null)
      {
        grdMain.DataSource = SortLots(CurrentGoods.StockList, true, true);
      }
      else
      {
        grdMain.DataSource = EMPTY_LIST;
      }
    }

    private void grdDetail_BindingSource_CurrentChanged(object sender, EventArgs e)
    {
      SetReplacement(CurrentLot);
    }

    /// <summary>
    /// Keeps the open description window in step with the highlighted lot, then starts the delayed
    /// synonym lookup for it.
    /// </summary>
    private void SetReplacement(STOCK_DETAIL sd)
    {
      if (sd is not null && frmDescription.Visible)
      {
        frmDescription.Description = sd.DESCRIPTION;
      }

      this.RefreshReplacement();
    }

    /// <summary>
    /// Full search. With fillExternalBarcode and non-extended article text, it also loads lots by
    /// external barcode when EarlyArticleSelector found none. Afterwards the text counts as
    /// searched. A KIZ scan opens its lots and, when the caller asked, picks the current lot with
    /// that KIZ attached and closes with OK.
    /// </summary>
    public void Refresh(bool fillExternalBarcode)
    {
      StringTypeAp stringTypeAp = CommandRefreshForm();
      if (!ucFilterAp.IsExtSearch)
      {
        StringTypeAp stryingTypeAp = StringTypeDetectorAp.GetStringType(Mask, ucFilterAp.IsExtSearch, ProcSearchType5);

        if (fillExternalBarcode)
        {
          if (stryingTypeAp == StringTypeAp.Article || stryingTypeAp == StringTypeAp.ArticleForSearch)
          {
            ItemSearchStartEvent eventArgs = BusinessLogicEvents.Instance.OnItemSearchStart(new ItemSearchStartEvent());
            if (lotsByExternalBarcodeList == null || !lotsByExternalBarcodeList.Any())
            {
              lotsByExternalBarcodeList = stockBl.ListAP(null, 0, Mask, Mask.Replace("~", ""), (int)stryingTypeAp,
                ucFilterAp.IsLs, ucFilterAp.IsPf, this.checkShowAllRemains.Checked, true, null,
                this.RetailRecipeSelectLotInfo);
            }

            BusinessLogicEvents.Instance.OnItemSearchComplete(new ItemSearchCompleteEvent(eventArgs));
          }
        }
      }

      applyFilter = false;
      UpdateBildingSourcePosition();

      if (stringTypeAp == StringTypeAp.Kiz)
      {
        this.SetLotsByGoodsAndFocused();
        if (SelectLotInfo is not null && SelectLotInfo.PressEnterOnLot)
        {
          STOCK_DETAIL sd = CurrentLot;
          if (sd is not null)
          {
            var kiz = KizController.CreateKiz(sd);
            sd.Kiz.Clear();
            sd.Kiz.Add(kiz);
          }
          SelectedStockDetail = sd;
          DialogResult = DialogResult.OK;
        }
      }
    }

    /// <summary>
    /// Устанавливает позицию грида с партиями. Если выключен поиск по вн. шк, то не работает.
    /// </summary>
    private void UpdateBildingSourcePosition()
    {
      if (!AppConfigurator.IsSearchByInternalBarcodeOnly)
      {
        return;
      }

      if (grdMain.DataSource is List<STOCK_DETAIL> currentLots)
      {
        var currentPosition = currentLots.FindIndex(x => x.INTERNAL_BARCODE == Mask);
        grdMain.BindingSource.Position = currentPosition < 0 ? 0 : currentPosition;
      }
    }

    private void buttonRefresh_Click(object sender, EventArgs e)
    {
      Refresh(false);
    }

    private void txtSearch_TextChanged(object sender, EventArgs e)
    {
      applyFilter = true;
    }

    /// <summary>
    /// Sets the search text and recipe context, then searches with the external-barcode lookup on.
    /// </summary>
    public void SetFilter(string filter, RetailRecipeSelectLotInfo retailRecipeSelectLotInfo = null)
    {
      Mask = filter;
      RetailRecipeSelectLotInfo = retailRecipeSelectLotInfo;
      Refresh(true);
    }

    /// <summary>
    /// A null info is stored but starts no search; otherwise its mask becomes the search text.
    /// </summary>
    public void SetFilter(SelectLotInfo selectLotInfo, RetailRecipeSelectLotInfo retailRecipeSelectLotInfo = null)
    {
      _selectLotInfo = selectLotInfo;
      if (_selectLotInfo is not null)
      {
        Mask = _selectLotInfo.Mask;
        RetailRecipeSelectLotInfo = retailRecipeSelectLotInfo;
        Refresh(true);
      }
    }

    public RetailRecipeSelectLotInfo RetailRecipeSelectLotInfo { get; private set; }

    /// <summary>
    /// обновляет синонимы для остатка
    /// </summary>
    public void RefreshReplacement()
    {
      var stockDetail = grdMain.BindingSource.Current as STOCK_DETAIL;
      _shared.StockDetail = stockDetail;
      var callback = new ListReplacementStockAPDelegate(DelayedListReplacementStockAP);
      callback.BeginInvoke(_shared, ucFilterAp.RecipeExistance, ucFilterAp.IsLs, ucFilterAp.IsPf, EndListReplacementStockAP, stockDetail);
    }

    private delegate IEnumerable<STOCK_DETAIL> ListReplacementStockAPDelegate(
      StockDetailShared shared, bool recipeExistance, bool isLs, bool isPf);

    /// <summary>
    /// grdFirstReplacement gets only the first synonym as a one-row preview under the lots;
    /// grdReplaicement gets the full list, sorted unless sorting returns nothing. It needs the sort
    /// managers to exist.
    /// </summary>
    private void SetReplacementData(IEnumerable<STOCK_DETAIL> replacementList)
    {
      try
      {
        if (replacementList is not null && replacementList.Any())
        {
          this.grdFirstReplacement.DataSource = new List<STOCK_DETAIL> {replacementList.First()};
          SetBestBeforeSort(replacementList);
          List<STOCK_DETAIL> sortLots = SortLots(replacementList, false, false);
          this.grdReplaicement.DataSource = sortLots.Any() ? sortLots : replacementList.ToList();
        }
        else
        {
          this.grdFirstReplacement.DataSource = EMPTY_LIST;
          this.grdReplaicement.DataSource = EMPTY_LIST;
        }
        this.grdReplaicement.BindingSource.ResetBindings(false);
        this.grdFirstReplacement.BindingSource.ResetBindings(false);
      }
      catch (NullReferenceException ex)
      {
        ARMLogger.Error(ex.Message);
        ARMLogger.Error(ex.ToString());
      }
    }

    /// <summary>
    /// Runs on a pool thread. Timeouts and a null result end quietly. Other errors are rethrown on
    /// the UI thread. Results are posted through _ao and dropped if the highlighted lot changed
    /// meanwhile.
    /// </summary>
    private void EndListReplacementStockAP(IAsyncResult ar)
    {
      var callback = (ListReplacementStockAPDelegate)((AsyncResult)ar).AsyncDelegate;
      IEnumerable<STOCK_DETAIL> replacementList = null;
      try
      {
        replacementList = callback.EndInvoke(ar);
      }
      catch (STOCK_DETAIL_BL.ListReplacementStockAPTimeoutException)
      {
      }
      catch (Exception ex)
      {
        ARMLogger.Error(ex.Message);
        ARMLogger.Error(ex.ToString());
        this.FormThrowException(ex);
        return;
      }
      if (replacementList == null)
      {
        return;
      }
      this._ao.Post(asyncState =>
      {
        if (_shared.StockDetail == asyncState)
        {
          this.SetReplacementData(replacementList);
        }
      },
      ar.AsyncState);
    }

    private delegate void FormThrowExceptionDelegate(Exception ex);

    /// <summary>
    /// Moves the exception to the UI thread and throws it there, so it surfaces through the form's
    /// normal exception handling rather than being lost on a pool thread.
    /// </summary>
    private void FormThrowException(Exception ex)
    {
      if (this.InvokeRequired)
      {
        this.BeginInvoke(new FormThrowExceptionDelegate(FormThrowException), ex);
        return;
      }
      throw ex;
    }

    /// <summary>
    /// Функция для выполнения асинхронной операции с паузой 0.1 с.
    /// </summary>
    private IEnumerable<STOCK_DETAIL> DelayedListReplacementStockAP(StockDetailShared shared, bool recipeExistance, bool isLs, bool isPf)
    {
      if (shared == null)
      {
        return null;
      }
      var stockDetail = shared.StockDetail;
      shared.WaitOne();
      try
      {
        Thread.Sleep(100);
        if (shared.StockDetail != stockDetail)
        {
          return null;
        }
        if (stockDetail == null)
        {
          return null;
        }
        if (stockDetail.ID_GOODS == 0)
        {
          return null;
        }
        return stockBl.ListReplacementStockAP(stockDetail.ID_GOODS, recipeExistance, isLs, isPf);
      }
      finally
      {
        shared.Release();
      }
    }

    /// <summary>
    /// Holds the lot highlighted now and a semaphore that allows at most three synonym queries to
    /// run at once; one instance lives for the whole form.
    /// </summary>
    private class StockDetailShared
    {
      private STOCK_DETAIL _sd;
      private readonly Semaphore _semaphore;
      public STOCK_DETAIL StockDetail
      {
        get { return _sd; }
        set { _sd = value; }
      }

      public StockDetailShared()
      {
        _semaphore = new Semaphore(3, 3);
      }

      public void WaitOne()
      {
        _semaphore.WaitOne();
      }

      public void Release()
      {
        _semaphore.Release();
      }
    }

    #endregion

    #region Обработа событий формы
    /// <summary>
    /// A scanned code is treated like pressing Enter. Because the scan also changed the text,
    /// applyFilter is normally set and the scan runs a search.
    /// </summary>
    private void txtSearch_OnDataReceived(ScannerDataReceivedEventArgs e)
    {
      Enter();
    }

    private void FrmLotsSelectAp_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (timer.Enabled)
      {
        timer.Stop();
      }
    }

    /// <summary>
    /// The first click into a grid moves focus to it and reloads grdMain from its current row;
    /// clicks in a grid that already has focus do nothing here.
    /// </summary>
    private void grdGoods_Click(object sender, EventArgs e)
    {
      if (_focusedControl != grdGoods)
      {
        this.SetFocusGoods();
        GoodsCurrentChanged();
      }
    }

    private void grdDetail_Click(object sender, EventArgs e)
    {
      if (_focusedControl != grdMain)
      {
        SetFocusedControl(grdMain);
      }
    }

    /// <summary>
    /// The synonyms grid takes focus on click only when coming from the lots grid.
    /// </summary>
    private void grdReplaicement_Click(object sender, EventArgs e)
    {
      if (_focusedControl == grdMain)
      {
        SetFocusedControl(grdReplaicement);
      }
    }

    private void grdCategoricalGroupReplacements_Click(object sender, EventArgs e)
    {
      if (_focusedControl != grdCategoricalGroupReplacements)
      {
        SetFocusGoodsReplacements();
        SetLotsByGoodsReplacement();
      }
    }

    /// <summary>
    /// Closing by the user (window close button) counts as a cancel and clears the choice; the side
    /// windows and hint are hidden on every close.
    /// </summary>
    private void FrmLotsSelectAp_FormClosed(object sender, FormClosedEventArgs e)
    {
      if (e.CloseReason == CloseReason.UserClosing)
      {
        CancelSelectStockDetail();
      }

      frmDescription.Hide();
      this.HideTooltip();
    }

    /// <summary>
    /// Leaving the lots tab hides the description window, and any tab change re-hides the hint and
    /// updates F3/F4 visibility. A warning appears when the preorder tab is chosen while preorders
    /// are unavailable.
    /// </summary>
    private void tcStock_SelectedIndexChanged_1(object sender, EventArgs e)
    {
      if (this.tcStock.SelectedTab != tpMain && this.frmDescription.Visible)
      {
        this.frmDescription.Hide();
      }

      this.HideTooltip();

      if (this.tcStock.SelectedTab == this.tpPreorder)
      {
        if (!this.IsPreorderEnabled())
        {
          MessageBox.Show("Предзаказ возможен только при подключенной онлайн кассе");
        }
      }

      this.SetVisibleFuncKeys();
    }

    private void checkShowAllRemains_CheckedChanged(object sender, EventArgs e)
    {
      this.Refresh(false);
    }

    /// <summary>
    /// Deselected fires before Selected, so tcStock_Selected can see which tab the user came from.
    /// </summary>
    private void tcStock_Deselected(object sender, System.Windows.Forms.TabControlEventArgs e)
    {
      this.deselectedTab = e.TabPage as TabPage;
    }

    private TabPage deselectedTab;

    /// <summary>
    /// Shared list bound once to tecSyteTorLotPrice in the constructor; it is refilled in place,
    /// never replaced.
    /// </summary>
    private readonly List<SYTETOR_LOT_PRICE> _syteTorLotPrice = new();

    /// <summary>
    /// On the special prices tab it loads prices for the lot highlighted on the tab just left: lots
    /// from the goods or lots tab, synonyms from the synonyms tab. From other tabs or with no lot,
    /// the old rows stay. Binding is suspended while the shared list is refilled, then reset.
    /// </summary>
    private void tcStock_Selected(object sender, System.Windows.Forms.TabControlEventArgs e)
    {
      if (e.TabPage != this.tpSyteTorLotPrice)
      {
        return;
      }

      STOCK_DETAIL sd = null;
      if (this.deselectedTab == this.tpGoods || this.deselectedTab == this.tpMain)
      {
        sd = this.grdMain.BindingSource.Current as STOCK_DETAIL;
      }
      if (this.deselectedTab == this.tpReplacement)
      {
        sd = this.grdReplaicement.BindingSource.Current as STOCK_DETAIL;
      }

      if (sd == null)
      {
        return;
      }

      this.tecSyteTorLotPrice.BindingSource.SuspendBinding();
      try
      {
        this._syteTorLotPrice.Clear();
        this._syteTorLotPrice.AddRange(this.stockBl.GetSyteTorPriceForLot(sd.ID_LOT_GLOBAL));
      }
      finally
      {
        this.tecSyteTorLotPrice.BindingSource.ResumeBinding();
        this.tecSyteTorLotPrice.BindingSource.ResetBindings(false);
      }
    }
    #endregion

    #region Места хранения
    /// <summary>
    /// Возвращает массив мест хранения используя STORE_PLACE_NAME из BusinessObjects.STOCK_DETAIL
    /// </summary>
    /// <param name="stockDetail">Объект класса BusinessObjects.STOCK_DETAIL</param>
    /// <returns>Возвращает массив мест хранения</returns>
    private string[] GetStorePlaces(STOCK_DETAIL stockDetail)
    {
      // A null name gives an empty array. Example: "A1; B2; " splits to ["A1", "B2"]; only "; "
      // separates entries, so "A1;B2" stays one entry.
      string tempValue = stockDetail.STORE_PLACE_NAME ?? String.Empty;

      //разделитель элементов массива '; '
      return tempValue.Split(new string[] { "; " }, StringSplitOptions.RemoveEmptyEntries);
    }
    
    /// <summary>
    /// Shown while Shift+F6 is held and hidden on key release. If the window for the same lot is
    /// already visible, it stays as is and nothing is logged again. A closed or disposed window is
    /// created anew for the lot.
    /// </summary>
    private void ShowStorePlaces()
    {
      STOCK_DETAIL stockDetail = (STOCK_DETAIL)grdMain.BindingSource.Current;
      if (stockDetail == null)
      {
        return;
      }
     
      Guid idLotGlobal = stockDetail.ID_LOT_GLOBAL;

      if (_storePlacesForm != null && _storePlacesForm.IdLotGlobal == idLotGlobal && _storePlacesForm.Visible)
      {
        return;
      }

      string[] storePlaces = GetStorePlaces(stockDetail);

      if (_storePlacesForm == null || _storePlacesForm.IsDisposed)
      {
        _storePlacesForm = new StorePlacesForm(idLotGlobal, storePlaces);
      }

      if (!_storePlacesForm.Visible)
      {
        _storePlacesForm.Show(this);
      }
      
      ARMLogger.Info(USER_LOG.Create("ShowStorePlace", $"Просмотр места хранения для {stockDetail.GOODS_NAME}"));
    }

    private void HideStorePlaces()
    {
      if (_storePlacesForm != null && _storePlacesForm.Visible)
      {
        _storePlacesForm.Close();
      }
    }

    /// <summary>
    /// SuppressKeyPress keeps Shift+F6 from also reaching the focused control; any key release
    /// closes the window.
    /// </summary>
    private void FrmLotsSelectAp_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.Shift && e.KeyCode == Keys.F6)
      {
        e.SuppressKeyPress = true;
        ShowStorePlaces();
      }
    }

    private void FrmLotsSelectAp_KeyUp(object sender, KeyEventArgs e)
    {
      HideStorePlaces();
    }

    /// <summary>
    /// Окно со списком мест хранения партии
    /// </summary>
    private class StorePlacesForm : Form
    {
      private readonly Guid _idLotGlobal;

      public Guid IdLotGlobal
      {
        get { return _idLotGlobal; }
      }

      public StorePlacesForm(Guid idLotGlobal, string[] storePlaces)
      {
        _idLotGlobal = idLotGlobal;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Места хранения";
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowIcon = false;
        ControlBox = false;

        // The window is at least its default size; the width gets 12 extra pixels over the widest
        // measured label.
        System.Drawing.Size labelsSize = InitializeStorePlaces(storePlaces);
        int height = labelsSize.Height;
        int width = labelsSize.Width;
        if (height < Height)
        {
          height = Height;
        }
        if (width < Width)
        {
          width = Width;
        }
        Height = height;
        Width = width + 12;
      }

      /// <summary>
      /// Returns the widest label width and the summed heights. With no places, a single red label
      /// says none are assigned, and its size is returned.
      /// </summary>
      private System.Drawing.Size InitializeStorePlaces(string[] storePlaces)
      {
        int totalHeight = 0;
        int maxWidth = 0;
        if (storePlaces.Length == 0)
        {
          return CreateLabel("Товару не назначено мест хранения", Color.Red);
        }

        foreach (string storePlace in storePlaces)
        {
          System.Drawing.Size labelSize = CreateLabel(storePlace, Color.Black);
          totalHeight += labelSize.Height;
          if (maxWidth < labelSize.Width)
          {
            maxWidth = labelSize.Width;
          }
        }
        return new System.Drawing.Size(maxWidth, totalHeight);
      }

      private System.Drawing.Size CreateLabel(string name, Color foreColor)
      {
        Label label = new Label();
        label.Text = name;
        label.Dock = DockStyle.Top;
        label.Font = new System.Drawing.Font(label.Font.FontFamily, 14f, FontStyle.Bold);
        label.ForeColor = foreColor;
        Controls.Add(label);
        return TextRenderer.MeasureText(label.Text, label.Font);
      }

      protected override bool ShowWithoutActivation
      {
        get { return true; }
      }

      protected override void OnShown(EventArgs e)
      {
        base.OnShown(e);
        Enabled = false;
      }
    }

    /// <summary>
    /// Отображает окно расширенного поиска
    /// </summary>
    /// <returns>Возвращает тип строки поиска в зависимости от того какой поиск был выбран</returns>
    private static StringTypeAp ProcSearchType5()
    {
      using (var frm = new FrmAdditionSearchCondAp())
      {
        DialogResult result = frm.ShowDialog();
        if (result == DialogResult.OK)
        {
          if (frm.SearchCondition == SearchCondition.Active)
          {
            return StringTypeAp.ActSubstance;

          }
          else if (frm.SearchCondition == SearchCondition.TradeName)
          {
            return StringTypeAp.TradeName;
          }
        }
      }
      throw new ARMUtils.ExtendedSearchCancelException();
    }

    #endregion

    #region Активность окна
    private void FrmLotsSelectAp_Deactivate(object sender, EventArgs e)
    {
      HideTooltip();
    }

    private delegate void ShowTooltipDelegate();

    /// <summary>
    /// Asked from the timer's pool thread, so the check is marshalled onto the UI thread and
    /// compares the foreground window handle with this form's handle.
    /// </summary>
    public bool IsActivated()
    {
      return (bool)this.Invoke(new Func<bool>
      ( () =>
        {
          try
          {
            IntPtr hWnd = GetForegroundWindow();
            return this.Handle == hWnd;
          }
          catch (DllNotFoundException)
          {
          }
          catch (EntryPointNotFoundException)
          {
          }
          // Where there is no user32 (Mono on Linux) the form's own focus stands for it.
          return this.ContainsFocus;
        }
      )
      );
    }
    #endregion

    /// <summary>
    /// Works only with stock caching enabled. It first looks for the mask as an article and returns
    /// false when that finds lots. Otherwise it searches by EAN and returns whether that found any.
    /// Either way, lotsByExternalBarcodeList keeps what the last lookup returned.
    /// </summary>
    public bool EarlyArticleSelector(string mask)
    {
      var _iRegEx = System.Text.RegularExpressions.Regex.IsMatch(mask, @"\d*");
      if (_iRegEx && AppConfigurator.EnableStockCaching)
      {
        RetailRecipeSelectLotInfo retailRecipeSelectLotInfo = this.RetailRecipeSelectLotInfo;
        _stockQueryStart = DateTime.Now;
        //поиск по артикулу с определением поставщика
        this.lotsByExternalBarcodeList = this.stockBl.ListAP(null, 0, mask,
                                                             null, (int)StringTypeAp.Article, 
                                                             this.ucFilterAp.IsLs, this.ucFilterAp.IsPf, 
                                                             this.checkShowAllRemains.Checked, 
                                                             true, null, retailRecipeSelectLotInfo);
        if (this.lotsByExternalBarcodeList.Any())
        {
          return false;
        }

        //поиск по ean
        this.lotsByExternalBarcodeList = this.stockBl.ListAP(null, 0, null, mask,
                                                             (int)StringTypeAp.ArticleForSearch, 
                                                             this.ucFilterAp.IsLs, this.ucFilterAp.IsPf, 
                                                             this.checkShowAllRemains.Checked, 
                                                             true, null, retailRecipeSelectLotInfo);
        return this.lotsByExternalBarcodeList.Any();
      }
      return false;
    }

    /// <summary>
    /// Preorder row for callers after a No result, and only when the preorder grid has focus and a
    /// valid current row.
    /// </summary>
    public PREORDER_PRICE CurrentPreorderDetail
    {
      get
      {
        if (!GridItemValid(grdPreorder))
        {
          return null;
        }

        return grdPreorder.BindingSource.Current as PREORDER_PRICE;
      }
    }

    /// <summary>
    /// Copies BEST_BEFORE into BEST_BEFORE_SORT, with DateTime.MinValue (no date) mapped to
    /// MaxValue so undated items go last in an ascending sort.
    /// </summary>
    private void SetBestBeforeSort(IEnumerable<ISortManager> items)
    {
      foreach (var item in items)
      {
        if (item.BEST_BEFORE == DateTime.MinValue)
        {
          item.BEST_BEFORE_SORT = DateTime.MaxValue;
        }
        else
        {
          item.BEST_BEFORE_SORT = item.BEST_BEFORE;
        }
      }
    }

    private void SetFocusGoods()
    {
      SetFocusedControl(this.grdGoods);
      this.focusedControlGoodsPage = this.grdGoods;
    }

    private void SetFocusGoodsReplacements()
    {
      SetFocusedControl(this.grdCategoricalGroupReplacements);
      this.focusedControlGoodsPage = this.grdCategoricalGroupReplacements;
    }

    /// <summary>
    /// Hides F3 (any modifier) and every F4 item except the Shift one while the goods tab is
    /// selected, and shows them on other tabs. IsActiveKey then blocks the matching keys.
    /// </summary>
    private void SetVisibleFuncKeys()
    {
      this.SetVisibleFuncKey(Keys.F3, Keys.None, false);
      this.SetVisibleFuncKey(Keys.F4, Keys.Shift, false);
    }

    /// <summary>
    /// With modifier None every item with the key matches; otherwise equalModifier picks items with
    /// the same modifier or, when false, all items with a different one.
    /// </summary>
    private void SetVisibleFuncKey(Keys key, Keys modifier, bool equalModifier)
    {
      var visibleFuncKeys = this.stpMain.Items.
        Where(item => item.Key == key && (modifier == Keys.None ? true : equalModifier ? item.Modifier == modifier : item.Modifier != modifier));
      var visible = true;
      if (this.tcStock.SelectedTab == this.tpGoods)
      {
        visible = false;
      }
      if (visibleFuncKeys.Any())
      {
        visibleFuncKeys.ToList().ForEach(item => item.Visible = visible);
      }
    }

    /// <summary>
    /// Finds the first hint item for the key (any modifier when None is given) and reports whether
    /// it is visible. Keys with no item count as inactive.
    /// </summary>
    public bool IsActiveKey(Keys key, Keys modifier)
    {
      var visibleFuncKey = this.stpMain.Items.Find(item => item.Key == key &&
                                                                   (modifier == Keys.None ? true : item.Modifier == modifier));
      return visibleFuncKey is not null && visibleFuncKey.Visible;
    }

    /// <summary>
    /// Clears the choice, so callers see null after a cancel.
    /// </summary>
    private void CancelSelectStockDetail()
    {
        SelectedStockDetail = null;
    }

    private void txtSearch_KeyPress(object sender, KeyPressEventArgs e)
    {
      KeyboardScannerProcessor.SupressCapsLock(e);
    }

    #region Tooltip-и грида
    private const string tooltipGoodsInfoTitle = "Информация о товаре";
    private const string tooltipGoodsInfoDescNull = "Информация о товаре отсутствует.";
    #endregion

    #region Designer

    private System.ComponentModel.IContainer components;
    private ralraRex.ARMCommon.Controls.ARMGroupBox gpbSearch;
    private ralraRex.ARMCasherNew.Controls.ARMStatusBar armStatusBar1;
    private ralraRex.ARMCommon.Controls.ARMButton buttonRefresh;
    private ralraRex.ARMCommon.Controls.ARMBarcodeTextBox txtSearch;
    private System.Windows.Forms.TabPage tpReplacement;
    private ralraRex.ARMCommon.Controls.ARMLabel armLabel1;
    private ralraRex.ARMCasherNew.Controls.ARMTableEditorControl grdReplaicement;
    private System.Windows.Forms.TabPage tpMain;
    private ralraRex.ARMCommon.Controls.ARMLabel lblDetail;
    private ralraRex.ARMCasherNew.Controls.ARMTableEditorControl grdMain;
    private System.Windows.Forms.TabControl tcStock;
    public ralraRex.ARMCasherNew.Controls.UCFilterAp ucFilterAp;
    private ralraRex.ARMCasherNew.Controls.ARMTableEditorControl grdFirstReplacement;
    private ralraRex.ARMCommon.Controls.ARMCheckBox checkShowAllRemains;
    private System.Windows.Forms.TabPage tpSyteTorLotPrice;
    private ralraRex.ARMCasherNew.Controls.ARMTableEditorControl tecSyteTorLotPrice;
    private DevExpress.Utils.ToolTipController toolTipController1;
    private System.Windows.Forms.TabPage tpPreorder;
    private ralraRex.ARMCasherNew.Controls.ARMTableEditorControl grdPreorder;
    private System.Windows.Forms.TabPage tpGoods;
    private System.Windows.Forms.SplitContainer splitContainerGoods;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelGoods;
    private ralraRex.ARMCommon.Controls.ARMLabel armLabel2;
    private ralraRex.ARMCasherNew.Controls.ARMTableEditorControl grdGoods;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelGoodsReplacements;
    private ralraRex.ARMCasherNew.Controls.ARMTableEditorControl grdCategoricalGroupReplacements;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private ralraRex.ARMCommon.Controls.ARMLabel armLabel4;
    private ralraRex.ARMCommon.Controls.ARMLabel labelCategoricalGroupReplacements;

    /// <summary>
    /// Builds the layout. KeyPreview is on, so the form-level KeyDown and KeyUp handlers for store
    /// places see keys pressed in the grids and the search box. Tabs are added goods first, so the
    /// goods tab is selected when the form opens.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmLotsSelectAp));
      this.gpbSearch = new ralraRex.ARMCommon.Controls.ARMGroupBox();
      this.txtSearch = new ralraRex.ARMCommon.Controls.ARMBarcodeTextBox();
      this.armStatusBar1 = new ralraRex.ARMCasherNew.Controls.ARMStatusBar();
      this.buttonRefresh = new ralraRex.ARMCommon.Controls.ARMButton();
      this.tpReplacement = new System.Windows.Forms.TabPage();
      this.grdReplaicement = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
      this.armLabel1 = new ralraRex.ARMCommon.Controls.ARMLabel();
      this.tpMain = new System.Windows.Forms.TabPage();
      this.grdFirstReplacement = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
      this.grdMain = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
      this.lblDetail = new ralraRex.ARMCommon.Controls.ARMLabel();
      this.tcStock = new System.Windows.Forms.TabControl();
      this.tpGoods = new System.Windows.Forms.TabPage();
      this.splitContainerGoods = new System.Windows.Forms.SplitContainer();
      this.tableLayoutPanelGoods = new System.Windows.Forms.TableLayoutPanel();
      this.armLabel2 = new ralraRex.ARMCommon.Controls.ARMLabel();
      this.grdGoods = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
      this.tableLayoutPanelGoodsReplacements = new System.Windows.Forms.TableLayoutPanel();
      this.grdCategoricalGroupReplacements = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.armLabel4 = new ralraRex.ARMCommon.Controls.ARMLabel();
      this.labelCategoricalGroupReplacements = new ralraRex.ARMCommon.Controls.ARMLabel();
      this.tpSyteTorLotPrice = new System.Windows.Forms.TabPage();
      this.tecSyteTorLotPrice = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
      this.tpPreorder = new System.Windows.Forms.TabPage();
      this.grdPreorder = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
      this.ucFilterAp = new ralraRex.ARMCasherNew.Controls.UCFilterAp();
      this.checkShowAllRemains = new ralraRex.ARMCommon.Controls.ARMCheckBox();
      this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
      this.gpbSearch.SuspendLayout();
      this.tpReplacement.SuspendLayout();
      this.tpMain.SuspendLayout();
      this.tcStock.SuspendLayout();
      this.tpGoods.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerGoods)).BeginInit();
      this.splitContainerGoods.Panel1.SuspendLayout();
      this.splitContainerGoods.Panel2.SuspendLayout();
      this.splitContainerGoods.SuspendLayout();
      this.tableLayoutPanelGoods.SuspendLayout();
      this.tableLayoutPanelGoodsReplacements.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      this.tpSyteTorLotPrice.SuspendLayout();
      this.tpPreorder.SuspendLayout();
      this.SuspendLayout();
      // 
      // gpbSearch
      // 
      this.gpbSearch.Controls.Add(this.txtSearch);
      this.gpbSearch.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.gpbSearch.Location = new System.Drawing.Point(3, 2);
      this.gpbSearch.Name = "gpbSearch";
      this.gpbSearch.Size = new System.Drawing.Size(270, 41);
      this.gpbSearch.TabIndex = 0;
      this.gpbSearch.TabStop = false;
      this.gpbSearch.Text = "Поиск";
      // 
      // txtSearch
      // 
      this.txtSearch.AutoValidating = false;
      this.txtSearch.BarcodeType = ralraRex.CommonEx.Controls.BarcodeType.Any;
      this.txtSearch.Dock = System.Windows.Forms.DockStyle.Fill;
      this.txtSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.txtSearch.Location = new System.Drawing.Point(3, 18);
      this.txtSearch.Name = "txtSearch";
      this.txtSearch.SendDataRecivedOnEnter = false;
      this.txtSearch.Size = new System.Drawing.Size(264, 20);
      this.txtSearch.TabIndex = 1;
      this.txtSearch.UseBarcodeValidation = false;
      this.txtSearch.DataReceived += new ralraRex.CommonEx.Controls.ScannerDataReceivedHandler(this.txtSearch_OnDataReceived);
      this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
      this.txtSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearch_KeyPress);
      // 
      // armStatusBar1
      // 
      this.armStatusBar1.Location = new System.Drawing.Point(0, 503);
      this.armStatusBar1.Name = "armStatusBar1";
      this.armStatusBar1.Size = new System.Drawing.Size(1008, 24);
      this.armStatusBar1.TabIndex = 7;
      // 
      // buttonRefresh
      // 
      this.buttonRefresh.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.buttonRefresh.Image = global::ralraRex.ARMCasherNew.Properties.Resources.mn16_refresh;
      this.buttonRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.buttonRefresh.Location = new System.Drawing.Point(277, 8);
      this.buttonRefresh.Name = "buttonRefresh";
      this.buttonRefresh.Size = new System.Drawing.Size(114, 35);
      this.buttonRefresh.TabIndex = 2;
      this.buttonRefresh.Text = "Обновить F5";
      this.buttonRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.buttonRefresh.UseVisualStyleBackColor = true;
      this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
      // 
      // tpReplacement
      // 
      this.tpReplacement.Controls.Add(this.grdReplaicement);
      this.tpReplacement.Controls.Add(this.armLabel1);
      this.tpReplacement.Location = new System.Drawing.Point(4, 25);
      this.tpReplacement.Name = "tpReplacement";
      this.tpReplacement.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
      this.tpReplacement.Size = new System.Drawing.Size(997, 418);
      this.tpReplacement.TabIndex = 1;
      this.tpReplacement.Text = "Синонимы (F8)";
      this.tpReplacement.UseVisualStyleBackColor = true;
      // 
      // grdReplaicement
      // 
      this.grdReplaicement.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.grdReplaicement.ApplyMarginSortByDefault = false;
      this.grdReplaicement.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
      this.grdReplaicement.DataSource = null;
      this.grdReplaicement.DoNotUseCustomRowHeader = true;
      this.grdReplaicement.Location = new System.Drawing.Point(1, 23);
      this.grdReplaicement.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.grdReplaicement.Mnemocode = "AP_STOCK_DETAIL_REPLACEMENT";
      this.grdReplaicement.Name = "grdReplaicement";
      this.grdReplaicement.ObjectList = null;
      this.grdReplaicement.SearchingEnabled = false;
      this.grdReplaicement.Size = new System.Drawing.Size(993, 385);
      this.grdReplaicement.SupportsSorting = true;
      this.grdReplaicement.TabIndex = 3;
      this.grdReplaicement.TabStop = false;
      // 
      // armLabel1
      // 
      this.armLabel1.AutoSize = true;
      this.armLabel1.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
      this.armLabel1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.armLabel1.Location = new System.Drawing.Point(8, 4);
      this.armLabel1.Name = "armLabel1";
      this.armLabel1.Size = new System.Drawing.Size(59, 16);
      this.armLabel1.TabIndex = 4;
      this.armLabel1.Text = "Партии:";
      // 
      // tpMain
      // 
      this.tpMain.Controls.Add(this.grdFirstReplacement);
      this.tpMain.Controls.Add(this.grdMain);
      this.tpMain.Controls.Add(this.lblDetail);
      this.tpMain.Location = new System.Drawing.Point(4, 25);
      this.tpMain.Name = "tpMain";
      this.tpMain.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
      this.tpMain.Size = new System.Drawing.Size(997, 418);
      this.tpMain.TabIndex = 0;
      this.tpMain.Text = "Партии (F11)";
      this.tpMain.UseVisualStyleBackColor = true;
      // 
      // grdFirstReplacement
      // 
      this.grdFirstReplacement.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.grdFirstReplacement.ApplyMarginSortByDefault = false;
      this.grdFirstReplacement.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
      this.grdFirstReplacement.DataSource = null;
      this.grdFirstReplacement.DoNotUseCustomRowHeader = true;
      this.grdFirstReplacement.Location = new System.Drawing.Point(4, 349);
      this.grdFirstReplacement.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.grdFirstReplacement.Mnemocode = "AP_STOCK_DETAIL_REPLACEMENT";
      this.grdFirstReplacement.Name = "grdFirstReplacement";
      this.grdFirstReplacement.ObjectList = null;
      this.grdFirstReplacement.SearchingEnabled = false;
      this.grdFirstReplacement.Size = new System.Drawing.Size(986, 62);
      this.grdFirstReplacement.SupportsSorting = true;
      this.grdFirstReplacement.TabIndex = 3;
      this.grdFirstReplacement.TabStop = false;
      // 
      // grdMain
      // 
      this.grdMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.grdMain.ApplyMarginSortByDefault = false;
      this.grdMain.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
      this.grdMain.DataSource = null;
      this.grdMain.DoNotUseCustomRowHeader = true;
      this.grdMain.Location = new System.Drawing.Point(2, 20);
      this.grdMain.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.grdMain.Mnemocode = "AP_STOCK_DETAIL";
      this.grdMain.Name = "grdMain";
      this.grdMain.ObjectList = null;
      this.grdMain.SearchingEnabled = false;
      this.grdMain.Size = new System.Drawing.Size(989, 323);
      this.grdMain.SupportsSorting = true;
      this.grdMain.TabIndex = 0;
      this.grdMain.TabStop = false;
      // 
      // lblDetail
      // 
      this.lblDetail.AutoSize = true;
      this.lblDetail.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
      this.lblDetail.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.lblDetail.Location = new System.Drawing.Point(6, 3);
      this.lblDetail.Name = "lblDetail";
      this.lblDetail.Size = new System.Drawing.Size(59, 16);
      this.lblDetail.TabIndex = 2;
      this.lblDetail.Text = "Партии:";
      // 
      // tcStock
      // 
      this.tcStock.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tcStock.Controls.Add(this.tpGoods);
      this.tcStock.Controls.Add(this.tpMain);
      this.tcStock.Controls.Add(this.tpSyteTorLotPrice);
      this.tcStock.Controls.Add(this.tpReplacement);
      this.tcStock.Controls.Add(this.tpPreorder);
      this.tcStock.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.tcStock.Location = new System.Drawing.Point(3, 49);
      this.tcStock.Name = "tcStock";
      this.tcStock.SelectedIndex = 0;
      this.tcStock.Size = new System.Drawing.Size(1005, 447);
      this.tcStock.TabIndex = 17;
      this.tcStock.SelectedIndexChanged += new System.EventHandler(this.tcStock_SelectedIndexChanged_1);
      this.tcStock.Selected += new System.Windows.Forms.TabControlEventHandler(this.tcStock_Selected);
      this.tcStock.Deselected += new System.Windows.Forms.TabControlEventHandler(this.tcStock_Deselected);
      // 
      // tpGoods
      // 
      this.tpGoods.Controls.Add(this.splitContainerGoods);
      this.tpGoods.Location = new System.Drawing.Point(4, 25);
      this.tpGoods.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
      this.tpGoods.Name = "tpGoods";
      this.tpGoods.Size = new System.Drawing.Size(997, 418);
      this.tpGoods.TabIndex = 4;
      this.tpGoods.Text = "Основные (F7)";
      this.tpGoods.UseVisualStyleBackColor = true;
      // 
      // splitContainerGoods
      // 
      this.splitContainerGoods.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainerGoods.Location = new System.Drawing.Point(0, 0);
      this.splitContainerGoods.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
      this.splitContainerGoods.Name = "splitContainerGoods";
      this.splitContainerGoods.Orientation = System.Windows.Forms.Orientation.Horizontal;
      // 
      // splitContainerGoods.Panel1
      // 
      this.splitContainerGoods.Panel1.Controls.Add(this.tableLayoutPanelGoods);
      // 
      // splitContainerGoods.Panel2
      // 
      this.splitContainerGoods.Panel2.Controls.Add(this.tableLayoutPanelGoodsReplacements);
      this.splitContainerGoods.Size = new System.Drawing.Size(997, 418);
      this.splitContainerGoods.SplitterDistance = 209;
      this.splitContainerGoods.SplitterWidth = 3;
      this.splitContainerGoods.TabIndex = 7;
      // 
      // tableLayoutPanelGoods
      // 
      this.tableLayoutPanelGoods.ColumnCount = 2;
      this.tableLayoutPanelGoods.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanelGoods.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanelGoods.Controls.Add(this.armLabel2, 0, 0);
      this.tableLayoutPanelGoods.Controls.Add(this.grdGoods, 0, 1);
      this.tableLayoutPanelGoods.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanelGoods.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanelGoods.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
      this.tableLayoutPanelGoods.Name = "tableLayoutPanelGoods";
      this.tableLayoutPanelGoods.RowCount = 2;
      this.tableLayoutPanelGoods.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanelGoods.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanelGoods.Size = new System.Drawing.Size(997, 209);
      this.tableLayoutPanelGoods.TabIndex = 0;
      // 
      // armLabel2
      // 
      this.armLabel2.AutoSize = true;
      this.armLabel2.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
      this.armLabel2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.armLabel2.Location = new System.Drawing.Point(3, 0);
      this.armLabel2.Name = "armLabel2";
      this.armLabel2.Size = new System.Drawing.Size(62, 16);
      this.armLabel2.TabIndex = 6;
      this.armLabel2.Text = "Товары:";
      this.armLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // grdGoods
      // 
      this.grdGoods.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.grdGoods.ApplyMarginSortByDefault = false;
      this.grdGoods.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
      this.tableLayoutPanelGoods.SetColumnSpan(this.grdGoods, 2);
      this.grdGoods.DataSource = null;
      this.grdGoods.DoNotUseCustomRowHeader = true;
      this.grdGoods.Location = new System.Drawing.Point(4, 25);
      this.grdGoods.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.grdGoods.Mnemocode = "AP_GOODS_SKU";
      this.grdGoods.Name = "grdGoods";
      this.grdGoods.ObjectList = null;
      this.grdGoods.SearchingEnabled = false;
      this.grdGoods.Size = new System.Drawing.Size(989, 184);
      this.grdGoods.SupportsSorting = true;
      this.grdGoods.TabIndex = 5;
      this.grdGoods.TabStop = false;
      // 
      // tableLayoutPanelGoodsReplacements
      // 
      this.tableLayoutPanelGoodsReplacements.ColumnCount = 2;
      this.tableLayoutPanelGoodsReplacements.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanelGoodsReplacements.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanelGoodsReplacements.Controls.Add(this.grdCategoricalGroupReplacements, 0, 1);
      this.tableLayoutPanelGoodsReplacements.Controls.Add(this.tableLayoutPanel1, 0, 0);
      this.tableLayoutPanelGoodsReplacements.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanelGoodsReplacements.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanelGoodsReplacements.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
      this.tableLayoutPanelGoodsReplacements.Name = "tableLayoutPanelGoodsReplacements";
      this.tableLayoutPanelGoodsReplacements.RowCount = 2;
      this.tableLayoutPanelGoodsReplacements.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanelGoodsReplacements.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanelGoodsReplacements.Size = new System.Drawing.Size(997, 206);
      this.tableLayoutPanelGoodsReplacements.TabIndex = 0;
      // 
      // grdCategoricalGroupReplacements
      // 
      this.grdCategoricalGroupReplacements.ApplyMarginSortByDefault = false;
      this.grdCategoricalGroupReplacements.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
      this.tableLayoutPanelGoodsReplacements.SetColumnSpan(this.grdCategoricalGroupReplacements, 2);
      this.grdCategoricalGroupReplacements.DataSource = null;
      this.grdCategoricalGroupReplacements.Dock = System.Windows.Forms.DockStyle.Fill;
      this.grdCategoricalGroupReplacements.DoNotUseCustomRowHeader = true;
      this.grdCategoricalGroupReplacements.Location = new System.Drawing.Point(6, 26);
      this.grdCategoricalGroupReplacements.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
      this.grdCategoricalGroupReplacements.Mnemocode = "AP_GOODS_SKU";
      this.grdCategoricalGroupReplacements.Name = "grdCategoricalGroupReplacements";
      this.grdCategoricalGroupReplacements.ObjectList = null;
      this.grdCategoricalGroupReplacements.SearchingEnabled = false;
      this.grdCategoricalGroupReplacements.Size = new System.Drawing.Size(985, 180);
      this.grdCategoricalGroupReplacements.SupportsSorting = true;
      this.grdCategoricalGroupReplacements.TabIndex = 9;
      this.grdCategoricalGroupReplacements.TabStop = false;
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 2;
      this.tableLayoutPanelGoodsReplacements.SetColumnSpan(this.tableLayoutPanel1, 2);
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel1.Controls.Add(this.armLabel4, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.labelCategoricalGroupReplacements, 1, 0);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(2, 2);
      this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 1;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.Size = new System.Drawing.Size(993, 16);
      this.tableLayoutPanel1.TabIndex = 12;
      // 
      // armLabel4
      // 
      this.armLabel4.AutoSize = true;
      this.armLabel4.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
      this.armLabel4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.armLabel4.Location = new System.Drawing.Point(3, 0);
      this.armLabel4.Name = "armLabel4";
      this.armLabel4.Size = new System.Drawing.Size(264, 16);
      this.armLabel4.TabIndex = 13;
      this.armLabel4.Text = "Замены в потребительской категории:";
      this.armLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // labelCategoricalGroupReplacements
      // 
      this.labelCategoricalGroupReplacements.AutoSize = true;
      this.labelCategoricalGroupReplacements.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
      this.labelCategoricalGroupReplacements.Font = new System.Drawing.Font("Arial", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.labelCategoricalGroupReplacements.Location = new System.Drawing.Point(273, 0);
      this.labelCategoricalGroupReplacements.Name = "labelCategoricalGroupReplacements";
      this.labelCategoricalGroupReplacements.Size = new System.Drawing.Size(0, 18);
      this.labelCategoricalGroupReplacements.TabIndex = 12;
      this.labelCategoricalGroupReplacements.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tpSyteTorLotPrice
      // 
      this.tpSyteTorLotPrice.Controls.Add(this.tecSyteTorLotPrice);
      this.tpSyteTorLotPrice.Location = new System.Drawing.Point(4, 25);
      this.tpSyteTorLotPrice.Name = "tpSyteTorLotPrice";
      this.tpSyteTorLotPrice.Size = new System.Drawing.Size(997, 418);
      this.tpSyteTorLotPrice.TabIndex = 2;
      this.tpSyteTorLotPrice.Text = "Спец. цены (F6)";
      this.tpSyteTorLotPrice.UseVisualStyleBackColor = true;
      // 
      // tecSyteTorLotPrice
      // 
      this.tecSyteTorLotPrice.ApplyMarginSortByDefault = false;
      this.tecSyteTorLotPrice.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
      this.tecSyteTorLotPrice.DataSource = null;
      this.tecSyteTorLotPrice.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tecSyteTorLotPrice.DoNotUseCustomRowHeader = true;
      this.tecSyteTorLotPrice.Location = new System.Drawing.Point(0, 0);
      this.tecSyteTorLotPrice.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.tecSyteTorLotPrice.Mnemocode = "SYTETOR_LOT_PRICE";
      this.tecSyteTorLotPrice.Name = "tecSyteTorLotPrice";
      this.tecSyteTorLotPrice.ObjectList = null;
      this.tecSyteTorLotPrice.SearchingEnabled = false;
      this.tecSyteTorLotPrice.Size = new System.Drawing.Size(997, 418);
      this.tecSyteTorLotPrice.SupportsSorting = true;
      this.tecSyteTorLotPrice.TabIndex = 0;
      // 
      // tpPreorder
      // 
      this.tpPreorder.Controls.Add(this.grdPreorder);
      this.tpPreorder.Location = new System.Drawing.Point(4, 25);
      this.tpPreorder.Name = "tpPreorder";
      this.tpPreorder.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
      this.tpPreorder.Size = new System.Drawing.Size(997, 418);
      this.tpPreorder.TabIndex = 3;
      this.tpPreorder.Text = "Предзаказ (F9)";
      this.tpPreorder.UseVisualStyleBackColor = true;
      // 
      // grdPreorder
      // 
      this.grdPreorder.ApplyMarginSortByDefault = false;
      this.grdPreorder.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
      this.grdPreorder.DataSource = null;
      this.grdPreorder.Dock = System.Windows.Forms.DockStyle.Fill;
      this.grdPreorder.DoNotUseCustomRowHeader = true;
      this.grdPreorder.Location = new System.Drawing.Point(3, 3);
      this.grdPreorder.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.grdPreorder.Mnemocode = "GARDELIA_PREORDER_PRICE";
      this.grdPreorder.Name = "grdPreorder";
      this.grdPreorder.ObjectList = null;
      this.grdPreorder.SearchingEnabled = false;
      this.grdPreorder.Size = new System.Drawing.Size(991, 412);
      this.grdPreorder.SupportsSorting = true;
      this.grdPreorder.TabIndex = 1;
      // 
      // ucFilterAp
      // 
      this.ucFilterAp.IsExtSearch = false;
      this.ucFilterAp.IsLs = false;
      this.ucFilterAp.IsOrdinarySearch = false;
      this.ucFilterAp.IsPf = false;
      this.ucFilterAp.Location = new System.Drawing.Point(591, 2);
      this.ucFilterAp.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.ucFilterAp.Name = "ucFilterAp";
      this.ucFilterAp.RecipeExistance = false;
      this.ucFilterAp.Size = new System.Drawing.Size(189, 66);
      this.ucFilterAp.TabIndex = 18;
      // 
      // checkShowAllRemains
      // 
      this.checkShowAllRemains.AutoSize = true;
      this.checkShowAllRemains.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.checkShowAllRemains.Location = new System.Drawing.Point(397, 16);
      this.checkShowAllRemains.Name = "checkShowAllRemains";
      this.checkShowAllRemains.Size = new System.Drawing.Size(188, 20);
      this.checkShowAllRemains.TabIndex = 20;
      this.checkShowAllRemains.Text = "Отображать все остатки";
      this.checkShowAllRemains.UseVisualStyleBackColor = true;
      this.checkShowAllRemains.CheckedChanged += new System.EventHandler(this.checkShowAllRemains_CheckedChanged);
      // 
      // toolTipController1
      // 
      this.toolTipController1.Appearance.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.toolTipController1.Appearance.Options.UseFont = true;
      this.toolTipController1.AppearanceTitle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.toolTipController1.AppearanceTitle.ForeColor = System.Drawing.SystemColors.ActiveCaption;
      this.toolTipController1.AppearanceTitle.Options.UseFont = true;
      this.toolTipController1.AppearanceTitle.Options.UseForeColor = true;
      this.toolTipController1.AppearanceTitle.Options.UseTextOptions = true;
      this.toolTipController1.CloseOnClick = DevExpress.Utils.DefaultBoolean.True;
      this.toolTipController1.IconSize = DevExpress.Utils.ToolTipIconSize.Large;
      this.toolTipController1.Rounded = true;
      this.toolTipController1.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
      // 
      // FrmLotsSelectAp
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1008, 561);
      this.Controls.Add(this.checkShowAllRemains);
      this.Controls.Add(this.ucFilterAp);
      this.Controls.Add(this.buttonRefresh);
      this.Controls.Add(this.gpbSearch);
      this.Controls.Add(this.tcStock);
      this.Controls.Add(this.armStatusBar1);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.KeyPreview = true;
      this.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(639, 479);
      this.Name = "FrmLotsSelectAp";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Выбор товара";
      this.Deactivate += new System.EventHandler(this.FrmLotsSelectAp_Deactivate);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmLotsSelectAp_FormClosing);
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmLotsSelectAp_FormClosed);
      this.Load += new System.EventHandler(this.FrmLotsSelectAp_Load);
      this.LocationChanged += new System.EventHandler(this.FrmLotsSelectAp_LocationChanged);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmLotsSelectAp_KeyDown);
      this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmLotsSelectAp_KeyUp);
      this.Controls.SetChildIndex(this.armStatusBar1, 0);
      this.Controls.SetChildIndex(this.tcStock, 0);
      this.Controls.SetChildIndex(this.gpbSearch, 0);
      this.Controls.SetChildIndex(this.buttonRefresh, 0);
      this.Controls.SetChildIndex(this.ucFilterAp, 0);
      this.Controls.SetChildIndex(this.checkShowAllRemains, 0);
      this.gpbSearch.ResumeLayout(false);
      this.gpbSearch.PerformLayout();
      this.tpReplacement.ResumeLayout(false);
      this.tpReplacement.PerformLayout();
      this.tpMain.ResumeLayout(false);
      this.tpMain.PerformLayout();
      this.tcStock.ResumeLayout(false);
      this.tpGoods.ResumeLayout(false);
      this.splitContainerGoods.Panel1.ResumeLayout(false);
      this.splitContainerGoods.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerGoods)).EndInit();
      this.splitContainerGoods.ResumeLayout(false);
      this.tableLayoutPanelGoods.ResumeLayout(false);
      this.tableLayoutPanelGoods.PerformLayout();
      this.tableLayoutPanelGoodsReplacements.ResumeLayout(false);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.tpSyteTorLotPrice.ResumeLayout(false);
      this.tpPreorder.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
#nullable restore
