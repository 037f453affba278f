/*
 * Drives a label-printing dialog whose grid shows a filtered view of print items loaded for a set
 * of lots. Init must run before the form loads: it builds the supplier-data validator, loads every
 * item into items, raises LabelPrintItemFill for each, then fills the scenario list and box filter
 * and copies the visible rows into filteredItems, which the grid is bound to. FilterItems is the
 * one place that rebuilds filteredItems; the box combo, the price-list filter, selection commands
 * and checkbox edits all go through it. Printing uses the scenario chosen in cbScenList and the
 * visible rows, and closing the form stores scenario, size and filter in the registry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ralraRex.LabelPrinting.Client.PriceDesigner;
using ralraRex.LabelPrinting.Server;
using ralraRex.LabelPrinting.BusinessObjects;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Core;
using System.Xml;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData;
using ralraRex.CommonEx.StockFilter.New.StockFilterEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;
using ralraRex.MetaData.Client;

namespace ralraRex.LabelPrinting.Client
{
  public partial class LabelPrintForm : Form // + Фильтрация (ext|simple)
  {
    /// <summary>
    /// Rows currently bound to the grid; FilterItems clears and refills this same instance rather
    /// than replacing it.
    /// </summary>
    private readonly CommonEx.Base.Validation.ValidatableList<LABEL_PRINT_ITEM> filteredItems;
    /// <summary>
    /// Set once from the license check; it adds the old-price menu item, sorts by box, and clears
    /// the mark on rows whose IS_KIZ is set after loading.
    /// </summary>
    private readonly bool isGardelia;
    /// <summary>
    /// Full set of loaded items; selection commands, recalculation and filters read from here, not
    /// from the visible subset.
    /// </summary>
    private readonly CommonEx.Base.Validation.ValidatableList<LABEL_PRINT_ITEM> items;
    /// <summary>
    /// Built in Init and used by ValidateItem for every validation of both lists.
    /// </summary>
    private ralraRex.SupplierDataCheck.Interfaces.ISupplierDataValidator _supplierDataValidator;
    /// <summary>
    /// Public delegate field raised when the extended filter control changes; readers then query
    /// HasExtendedFilterValues or GetExtendedFilterValue.
    /// </summary>
    public EventHandler ExtendedFilterChanged;
    /// <summary>
    /// Created in Init, so grid edits that persist a conversion factor require Init to have run.
    /// </summary>
    private LABEL_PRINT_ITEM_BL lpiBl;
    /// <summary>
    /// Stored by Init and read in ApplyDefaultSettings on Load, where false removes the KIZ_BARCODE
    /// column.
    /// </summary>
    private bool printKiz;
    /// <summary>
    /// Created in Init; InitScens loads the scenario list through it.
    /// </summary>
    private LABEL_PRINT_SCEN_BL scenBl;

    /// <summary>
    /// Raised once per item after loading and again for every item when the price list changes,
    /// letting subscribers fill computed fields.
    /// </summary>
    public event LabelPrintItemFillEventHandler LabelPrintItemFill;

    /// <summary>
    /// Wires grid events, binds the grid to filteredItems and adds the price-list selector to the
    /// tool strip; no data is loaded until Init.
    /// </summary>
    public LabelPrintForm()
    {
      InitializeComponent();
      // Decides at construction whether the extra menu item, box sorting and KIZ deselection apply
      // for this form instance.
      isGardelia = LicenseChecker.TryModuleLicensed( LicensedModules.Skip );
      tecItems.DataGridView.KeyDown += OnDataGridViewKeyDown;
      // Both lists use ValidateItem, so visible and hidden rows are validated by the same rules.
      items = new CommonEx.Base.Validation.ValidatableList<LABEL_PRINT_ITEM>( ValidateItem );
      filteredItems = new CommonEx.Base.Validation.ValidatableList<LABEL_PRINT_ITEM>( ValidateItem );
      // The grid shows filteredItems only; rows outside the current filters stay in items but are
      // not displayed.
      tecItems.DataSource = filteredItems;
      tecItems.DataGridView.CurrentCellDirtyStateChanged += DataGridView_CurrentCellDirtyStateChanged;
      tecItems.DataGridView.CellFormatting += DataGridView_CellFormatting;
      tecItems.GridCellBeginEdit += OnGridCellBeginEdit;
      tecItems.GridCellEndEdit += OnGridCellEndEdit;
      tecItems.DataGridView.CellFormatting += OnDataGridViewCellFormatting;

      // Skips the registry read while the form is open in the designer.
      if ( !Utils.IsDesignMode( this ) )
        ApplyLastSavedSize();

      if ( isGardelia )
      {
        // This menu item exists only when isGardelia is set.
        var tsmiGardeliaChangeOldPrice = new ToolStripMenuItem( "Изменить предыдущую цену", null, tsmiGardeliaChangeOldPrice_Click );
        tsbCustom.DropDownItems.Add( tsmiGardeliaChangeOldPrice );
      }

      // The host wraps a price-list selector whose value and filter events both end in
      // FilterItems.
      _priceListSelectControlHost = new PriceListSelectControlHost();
      _priceListSelectControlHost.PriceListSelect.ValueChanged += OnPriceListSelectValueChanged;
      _priceListSelectControlHost.PriceListSelect.FilterChanged += OnPriceListSelectFilterChanged;
      tsSelectOptions.Items.Add( _priceListSelectControlHost );

      // Base hides PRICE_DIFF in ApplyDefaultSettings unless CustomizeControls later switches to
      // RevaluationAct before Load.
      _curreConfigType = PrintLableFormConfigType.Base;
      LoadFormSettingsOrSetDafaults();
    }

    /// <summary>
    /// Sets SELECTED to state for rows flagged IS_KIZ among the visible rows only; rows hidden by
    /// filters keep their mark.
    /// </summary>
    private void SelectDeselectKizZzedItems(bool state)
    {
      // фильтруем с учетом отображаемого фильтра (если no items - нет объектов для отметки по данному фильтру)
      if (filteredItems != null)
      {
        var kizList = filteredItems.Where(w=>w.IS_KIZ).ToList();

        if (kizList.Any())
        {
          foreach (var item in kizList)
          {
            item.SELECTED = state;
          }
          // Rebinding happens only when at least one such row was changed.
          tecItems.BindingSource.ResetBindings(false);
        }
      }
    }
    /// <summary>
    /// Registry key under which FormClosed stores the extended filter GUID and the constructor
    /// reads it back.
    /// </summary>
    private const string ExFilterGuidRegistry = "LabelPrrintingFilterEx";

    /// <summary>
    /// Restores the extended filter selected last time the form closed.
    /// </summary>
    private void LoadFormSettingsOrSetDafaults()
    {
      var currentGuidStr = Utils.RegistryLoad(ExFilterGuidRegistry, null);
      try
      {
        // A null or malformed stored value makes Guid.Parse throw, and the catch falls back to
        // Guid.Empty.
        var guid = Guid.Parse(currentGuidStr);
        ucExtendedFilter.Guid = guid;
      }
      catch
      {
        ucExtendedFilter.Guid = Guid.Empty;
      }
    }

    private PrintLableFormConfigType _curreConfigType;

    /// <summary>
    /// Call before the form loads: the stored type also decides PRICE_DIFF column visibility in
    /// ApplyDefaultSettings.
    /// </summary>
    public void CustomizeControls( PrintLableFormConfigType configType )
    {
      _curreConfigType = configType;
      switch ( configType )
      {
        // Only the revaluation mode shows the increased/decreased price selection commands, since
        // those compare PRICE_DIFF.
        case PrintLableFormConfigType.RevaluationAct:
          tsmiSelectWithIncreasedPrice.Visible = true;
          tsmiSelectWithDecreasedPrice.Visible = true;
          break;
        default:
          tsmiSelectWithIncreasedPrice.Visible = false;
          tsmiSelectWithDecreasedPrice.Visible = false;
          break;
      }
    }

    /// <summary>
    /// True while the hide-unchecked toolbar button is toggled on; FilterItems then drops rows
    /// whose SELECTED is false.
    /// </summary>
    public bool FilteredUnchecked
    {
      get
      {
        return tsbHideUnchecked.Checked;
      }
    }

    public bool HasExtendedFilterValues
    {
      get
      {
        // Loads the filter object for the control's value in view mode; true only when it holds at
        // least one filter.
        var sf = new StockFilterExController().Load(ucExtendedFilter.Value, EEditMode.View) as StockFilterEx;
        return sf != null && sf.Filters != null && sf.Filters.Count > 0;
      }
    }

    /// <summary>
    /// Returns an empty XmlDocument when there are no filters; otherwise adds XML and FILTER nodes
    /// through Utils.AddNode and writes the filters under FILTER.
    /// </summary>
    public XmlDocument GetExtendedFilterValue()
    {
      var sf = new StockFilterExController().Load(ucExtendedFilter.Value, EEditMode.View) as StockFilterEx;
      XmlDocument xDoc = new XmlDocument();
      if (sf != null && sf.Filters != null && sf.Filters.Count > 0)
      {
        XmlNode xml = Utils.AddNode( xDoc, "XML");
        XmlNode filtersNode = Utils.AddNode( xml, "FILTER");
        StockFilterEx.Filters2Xml(filtersNode, sf.Filters);
      }
      return xDoc;
    }
    #region Ручной калькулятор спец цен

    private readonly PriceListSelectControlHost _priceListSelectControlHost;

    /// <summary>
    /// Toggling the price-list filter refilters with UseSpecialPrice, which reselects every row
    /// when the filter was turned off.
    /// </summary>
    private void OnPriceListSelectFilterChanged( object sender, EventArgs e )
    {
      FilterItems( SourceFilter.UseSpecialPrice );
    }

    /// <summary>
    /// Assigns the chosen price list to every loaded item and re-raises LabelPrintItemFill so
    /// subscribers can recompute per-item values before refiltering.
    /// </summary>
    private void OnPriceListSelectValueChanged( object sender, EventArgs e )
    {
      foreach ( LABEL_PRINT_ITEM item in items )
      {
        item.IdSyteTor = _priceListSelectControlHost.PriceListSelect.PriceList;
        var args = new LabelPrintItemFillEventArgs( item );
        OnLabelPrintItemFill( args );
      }
      FilterItems( SourceFilter.SpecialPrice );
    }
    #endregion

    /// <summary>
    /// Reads "width,height" written by FormClosed; for example "900,600" sets the form to 900 by
    /// 600, while "900", "abc" or "0,600" leave the designer size.
    /// </summary>
    private void ApplyLastSavedSize()
    {
      string value = Utils.RegistryLoad( "LabelPrinting$Size", null ) ?? string.Empty;
      var items = value.Split( new[] { ',' } );

      int height, width;

      if ( items.Length == 2 && 
        int.TryParse( items[0], out width ) && 
        int.TryParse( items[1], out height ) && 
        width > 0 && 
        height > 0 )
      {
        Width = width;
        Height = height;
      }
    }

    /// <summary>
    /// Runs after a cell edit; only a changed SCALING_CONVERSIONFACTOR triggers persistence and
    /// label recount.
    /// </summary>
    private void OnGridCellEndEdit( object sender, DataGridViewCellEventArgs e )
    {
      if ( e.ColumnIndex < 0 || e.ColumnIndex >= tecItems.DataGridView.Columns.Count )
      {
        return;
      }

      var col = tecItems.DataGridView.Columns[e.ColumnIndex];

      if ( col == null || string.IsNullOrEmpty( col.DataPropertyName ) )
        return;

      if ( e.RowIndex < 0 || e.RowIndex >= tecItems.BindingSource.Count )
      {
        return;
      }

      var item = ( LABEL_PRINT_ITEM ) tecItems.BindingSource[e.RowIndex];

      if ( item == null )
        return;

      // old_scaling_conversionfactor was cached in OnGridCellBeginEdit; if the edited value
      // matches it nothing is saved.
      if ( col.DataPropertyName == "SCALING_CONVERSIONFACTOR" &&
        old_scaling_conversionfactor != item.SCALING_CONVERSIONFACTOR )
      {
        // Reset so a later edit compares against a freshly cached value.
        old_scaling_conversionfactor = 0;
        UpdateScalingConversionFactor( item );
        RecalcItemLabelQuantity( item );
      }
    }

    /// <summary>
    /// Copies the edited factor to every loaded item sharing its ID_SCALING_RATIO and recomputes
    /// label counts, rounding up; a QUANTITY of 10 with factor 3 gives ceiling of 3.33, i.e. 4
    /// labels.
    /// </summary>
    private void RecalcItemLabelQuantity( LABEL_PRINT_ITEM item )
    {
      int conv = item.SCALING_CONVERSIONFACTOR;

      // выбираем строки, у которых такие же ID_SCALING_RATIO
      var subItems = items.FindAll( i => i.ID_SCALING_RATIO == item.ID_SCALING_RATIO );
      foreach ( var subItem in subItems )
      {
        subItem.SCALING_CONVERSIONFACTOR = conv;
        // пересчитываем кол-во этикеток
        subItem.LABEL_QUANTITY = Math.Ceiling( subItem.QUANTITY / subItem.SCALING_CONVERSIONFACTOR );
        // перерисовываем ячейку кол-ва этикеток
        var row = tecItems.BindingSource.IndexOf( subItem );
        // Rows hidden by the filter are not in the binding source and return -1, so only visible
        // rows are repainted individually.
        if ( row != -1 )
          tecItems.BindingSource.ResetItem( row );
      }

      // обновляем грид
      tecItems.DataGridView.Refresh();
    }

    /// <summary>
    /// Persists the new factor for the whole scaling ratio, matching the in-memory propagation done
    /// by RecalcItemLabelQuantity.
    /// </summary>
    private void UpdateScalingConversionFactor( LABEL_PRINT_ITEM item )
    {
      lpiBl.UpdateScalingConversionFactor( item.ID_SCALING_RATIO, item.SCALING_CONVERSIONFACTOR );
    }

    //Кэшируем старое значение коэфф. пересчета, чтобы определить - было ли изменение или нет
    private int old_scaling_conversionfactor;

    /// <summary>
    /// Cancels edits outside the editable columns and caches the factor so OnGridCellEndEdit can
    /// tell whether it changed.
    /// </summary>
    private void OnGridCellBeginEdit( object sender, DataGridViewCellCancelEventArgs e )
    {
      LABEL_PRINT_ITEM item;
      DataGridViewColumn col;
      // нельзя редактировать заблокированные колонки
      if ( !AllowEditColumn( e, out col, out item ) )
      {
        e.Cancel = true;
        return;
      }

      // кешируем оригинальное значение коэфф. пересчета
      if ( col.DataPropertyName == "SCALING_CONVERSIONFACTOR" )
      {
        old_scaling_conversionfactor = item.SCALING_CONVERSIONFACTOR;
      }

    }

    /// <summary>
    /// Returns false when another handler already cancelled, when indices are out of range, or when
    /// the column is not one of the five editable ones; col and item are set along the way for the
    /// caller.
    /// </summary>
    bool AllowEditColumn( DataGridViewCellCancelEventArgs e, out DataGridViewColumn col,
      out LABEL_PRINT_ITEM item )
    {
      col = null;
      item = null;
      // Проверяем запрет правки для конкретной ячейки
      if ( e.Cancel )
        return false;

      // Проверяем возможность правки даных
      if ( e.ColumnIndex < 0 || e.ColumnIndex >= tecItems.DataGridView.Columns.Count )
        return false;

      col = tecItems.DataGridView.Columns[e.ColumnIndex];

      if ( col == null || string.IsNullOrEmpty( col.DataPropertyName ) )
        return false;

      if ( e.RowIndex < 0 || e.RowIndex >= tecItems.BindingSource.Count )
      {
        return false;
      }

      item = ( LABEL_PRINT_ITEM ) tecItems.BindingSource[e.RowIndex];

      if ( item == null )
        return false;

      // Редактируются только указанные колонки
      if ( col.DataPropertyName == "SELECTED" || col.DataPropertyName == "SCALING_CONVERSIONFACTOR" ||
        col.DataPropertyName == "LABEL_QUANTITY" || col.DataPropertyName == "PRICE_QUANTITY" ||
        col.DataPropertyName == "STEL_QUANTITY" )
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Gives the current cell its normal colors instead of selection colors, so with full-row
    /// selection the focused cell looks like the rest of its row.
    /// </summary>
    private void DataGridView_CellFormatting( object sender, DataGridViewCellFormattingEventArgs e )
    {
      DataGridView grid = ( DataGridView ) sender;
      DataGridViewCell currentCell = grid.CurrentCell;
      if ( currentCell != null )
      {
        // Cells of the row-header column are left untouched.
        if ( grid.RowTemplate.HeaderCell.ColumnIndex == e.ColumnIndex )
        {
          return;
        }
        if ( currentCell.RowIndex == e.RowIndex && currentCell.ColumnIndex == e.ColumnIndex )
        {
          e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
          e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
        }
      }
    }

    /// <summary>
    /// Commits a checkbox change as soon as it is clicked so SELECTED updates without leaving the
    /// cell.
    /// </summary>
    private void DataGridView_CurrentCellDirtyStateChanged( object sender, EventArgs e )
    {
      DataGridViewCheckBoxCell chckBox = tecItems.DataGridView.CurrentCell as DataGridViewCheckBoxCell;
      if ( chckBox != null )
      {
        // Without the immediate commit the value would stay pending and FilterItems would still
        // see the old SELECTED.
        tecItems.DataGridView.CommitEdit( DataGridViewDataErrorContexts.Commit );
        tecItems.BindingSource.ResetCurrentItem();
        // При клике на отмечаемый чекбокс - обновлем фильтрацию
        if ( FilteredUnchecked )
          FilterItems( SourceFilter.None );
      }
    }

    /// <summary>
    /// Space toggles SELECTED on every selected row at once, which works because Load enables
    /// multi-select with full-row selection.
    /// </summary>
    private void OnDataGridViewKeyDown( object sender, KeyEventArgs e )
    {
      if ( e.KeyData == Keys.Space )
      {
        ( ( DataGridView ) sender ).BeginEdit( false );
        for ( int i = 0; i < ( ( DataGridView ) sender ).SelectedRows.Count; i++ )
        {
          var row = ( ( DataGridView ) sender ).SelectedRows[i];
          // Maps each grid row to the binding source by its row index, assuming grid rows and
          // binding positions line up.
          LABEL_PRINT_ITEM item = ( LABEL_PRINT_ITEM ) tecItems.BindingSource[ ( ( DataGridView ) sender ).Rows.IndexOf( row )];
          item.SELECTED = !item.SELECTED;
          tecItems.BindingSource.ResetItem( ( ( DataGridView ) sender ).Rows.IndexOf( row ) );
        }
        ( ( DataGridView ) sender ).EndEdit();
        // Marks the key as handled so the grid does not process the space further.
        e.SuppressKeyPress = true;
      }
    }

    private void bClose_Click( object sender, EventArgs e )
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    LabelPrintPrinting lpp;

    /// <summary>
    /// Does nothing without a selected scenario or when template checks fail; otherwise prints the
    /// visible rows.
    /// </summary>
    private void bPrint_Click( object sender, EventArgs e )
    {
      if ( cbScenList.SelectedItem == null )
        return;

      LABEL_PRINT_SCEN scen = cbScenList.SelectedItem as LABEL_PRINT_SCEN;

      if ( !ValidateActions( scen ) )
        return;

      // The printer is created once and reused, receiving the filteredItems instance that
      // FilterItems refills in place.
      if ( lpp == null )
        lpp = new LabelPrintPrinting( filteredItems );

      // Данных для печати нет, сообщения обрабатываются в LabelPrintPrinting
      lpp.Print( scen );
    }

    /// <summary>
    /// Every scenario action must resolve a template file; for TemplateXml layouts outdated
    /// templates are updated after one confirmation.
    /// </summary>
    private bool ValidateActions( LABEL_PRINT_SCEN sc )
    {
      var actionsUpdated = false;
      // нужно ли обновить файл при неполных данных
      foreach ( LABEL_PRINT_SCEN_ACT act in sc.Actions )
      {
        string path;

        if ( !act.Action.GetTemplateFilePath( out path ) )
        {
          Logger.ShowMessage( string.Format( "Не найден файл шаблона для {0}", act.ACTION_NAME ), 0, MessageBoxIcon.Error );
          return false;
        }

        if ( sc.LayoutManagerType == LayoutManagerType.TemplateXml )
        {
          PDXmlUpdateChecker checker = new PDXmlUpdateChecker( path );
          if ( checker.IsForUpdate() )
          {
            // After the first Yes, actionsUpdated skips the prompt for later outdated files;
            // answering No aborts printing.
            if ( actionsUpdated || MessageBox.Show( string.Format( "Некоторые шаблонные файлы содержат устаревшие тэги.{0}Обновить?", Environment.NewLine ),
              "Внимание!!!", MessageBoxButtons.YesNo ) == DialogResult.Yes )
            {
              actionsUpdated = true;
              checker.Update();
            }
            else
              return false;
          }
        }
      }
      return true;
    }
    #region Валидация проверки данных

    /// <summary>
    /// At deep level a SPEC_PRICE field gets a warning carrying the item's own error text; the
    /// supplier-data checks then run at every level.
    /// </summary>
    private void ValidateItem( object sender, CommonEx.Base.Validation.ValidationArgs args )
    {
      LABEL_PRINT_ITEM item = ( LABEL_PRINT_ITEM ) args.Item;

      switch ( args.Level )
      {
        case CommonEx.Base.Validation.ValidationLevel.Deep:
          if ( args.FieldName == "SPEC_PRICE" )
            args.AddError( new SpecPriceCalculationValidationWarning( item.SPEC_PRICE_ERROR_TEXT ) );
          break;
        case CommonEx.Base.Validation.ValidationLevel.Shallow:
          break;
      }

      _supplierDataValidator.Validate( new LabelPrintingSupplierDataCheckEnvironment(),
        new LabelPrintingSupplierDataCheckItem( ( LABEL_PRINT_ITEM ) args.Item ),
        args, SupplierDataCheckValidationState.Other );
    }
    #endregion

    /// <summary>
    /// подготовка списка к фильтрации
    /// </summary>
    public void Init( List<LABEL_PRINT_LOT> lots, bool printKiz )
    {
      // Saved for ApplyDefaultSettings, which runs on Load, so Init must precede showing the form.
      this.printKiz = printKiz;

      var paramTypeList = new Pricing.Server.PRICING_CONDITION_PARAM_BL().LoadParameterTypes();
      var settingsExpressionFactory = new ralraRex.SupplierDataCheck.SettingsExpressionFactory( paramTypeList,
        new ralraRex.SupplierDataCheck.CachedHierarchicalTableProvider() );
      var checkList = new SupplierDataChecks_BL().LoadSupplierChecks();
      // Builds the validator from pricing parameter types and supplier checks before any items are
      // added and validated.
      _supplierDataValidator = SupplierDataCheckController.CreateValidator( settingsExpressionFactory, checkList, new ralraRex.SupplierDataCheck.EntityCache() );

      lpiBl = new LABEL_PRINT_ITEM_BL();
      scenBl = new LABEL_PRINT_SCEN_BL();

      // взять данные из базы
      items.Clear();
      // Replaces any earlier content, so calling Init again reloads from scratch.
      var newItems = lpiBl.Load( lots, printKiz );
      items.AddRange( newItems );

      foreach ( LABEL_PRINT_ITEM item in items )
      {
        var args = new LabelPrintItemFillEventArgs( item );
        OnLabelPrintItemFill( args );
      }
      // Fills the scenario list and filters only after every item has been through
      // LabelPrintItemFill.
      Object2Control();
    }

    /// <summary>
    /// Order matters: the box combo must be filled before FilterItems reads its selection, and KIZ
    /// deselection acts on filteredItems, so it runs after the first filter.
    /// </summary>
    private void Object2Control()
    {
      ucScenarioDescription1.Clear();

      // Инициализируем список сценариев печати
      InitScens();

      // В зависимости от параметров в items, инициализируем интерфейса
      InitGoodsBoxFilter();

      // Отображаем список наименований
      FilterItems( SourceFilter.None );

      // при включенном модуле снимаем отметку с маркированных товаров меняя тем самым значение фильтра SourceFilter.None при дальнейшем отображение
      if ( isGardelia )
        SelectDeselectKizZzedItems( false );
    }

    /// <summary>
    /// Clearing the combo drops the current selection; callers restore it afterwards.
    /// </summary>
    private void InitScens()
    {
      // загружаем список сценариев печати
      cbScenList.Items.Clear();
      scens = scenBl.List();
      cbScenList.Items.AddRange( scens.ToArray() );
    }

    protected virtual void OnLabelPrintItemFill( LabelPrintItemFillEventArgs e )
    {
      var handler = LabelPrintItemFill;

      if ( handler != null )
      {
        handler( this, e );
      }
    }

    private List<LABEL_PRINT_SCEN> scens = new List<LABEL_PRINT_SCEN>();

    /// <summary>
    /// After the dialog the list is reloaded, so the selection is restored only from the dialog's
    /// SelectedScenario.
    /// </summary>
    private void bScenSettings_Click( object sender, EventArgs e )
    {
      using ( var dlg = new LabelPrintScenarioForm() )
      {
        dlg.Init( cbScenList.SelectedItem as LABEL_PRINT_SCEN );
        dlg.ShowDialog();
        InitScens();

        // выбираем сценарий печати
        LABEL_PRINT_SCEN selectedScen = dlg.SelectedScenario;
        if ( selectedScen != null )
          cbScenList.SelectedItem = selectedScen;
      }
    }


    /// <summary>
    /// Runs after Init in normal use, since it looks up the saved scenario in scens filled by
    /// InitScens.
    /// </summary>
    private void LabelPrintForm_Load( object sender, EventArgs e )
    {
      tecItems.ContextMenuGrid.Items.Clear();
      tecItems.DataGridView.MultiSelect = true;
      tecItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      tecItems.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;

      ApplyDefaultSettings();

      // Загружаем последний выбранный сценарий
      var lastSavedScen = Utils.RegistryLoad( "LabelPrintingScen", null );
      Guid lastScenG = Guid.Empty;
      // A missing or malformed saved id throws and leaves Guid.Empty, which normally matches no
      // scenario and falls back to the first item.
      try
      {
        lastScenG = new Guid( lastSavedScen );
      }
      catch ( Exception )
      {
      }

      LABEL_PRINT_SCEN selectedScen = scens.Find( scen => scen.ID_LABEL_PRINT_SCEN == lastScenG );
      // если не нашли последний выбранный - выбераем первый в списке
      if ( selectedScen != null )
        cbScenList.SelectedItem = selectedScen;
      else
      {
        if ( cbScenList.Items.Count > 0 )
          cbScenList.SelectedItem = cbScenList.Items[0];
      }

      SetSortOrder();
    }

    /// <summary>
    /// Sorting by box then name is set only for isGardelia and only when at least one item has a
    /// non-empty BOX.
    /// </summary>
    private void SetSortOrder()
    {
      if ( isGardelia )
      {
        // если заданы короба => упорядочиваем по возрастанию короба и вторично по имени
        if ( items.Exists( x => !string.IsNullOrEmpty( x.BOX ) ) )
        {
          tecItems.BindingSource.Sort = "BOX ASC, GOODS_NAME ASC";
        }
      }
    }

    /// <summary>
    /// PRICE_DIFF and KIZ_BARCODE are adjusted every time; the fixed layout of nine columns is
    /// forced only when metadata exists and does not keep user settings.
    /// </summary>
    private void ApplyDefaultSettings()
    {
      MetaTableEditor mte = ( MetaTableEditor ) AppManager.MetaStoreBl.LoadByCode( tecItems.Mnemocode, typeof( MetaTableEditor ) );
      DataGridViewColumn c = tecItems.GetColumn( "PRICE_DIFF" );
      if(c != null)
        c.Visible = _curreConfigType == PrintLableFormConfigType.RevaluationAct;
      if(!printKiz)
        tecItems.DataGridView.Columns.Remove( "KIZ_BARCODE" );
      if ( mte == null || mte.SaveSettings )
        return;
      //скрываем колонки
      foreach ( DataGridViewColumn column in tecItems.DataGridView.Columns )
        column.Visible = false;
      //отображаем необходимые колонки
      tecItems.GetColumn( "SELECTED" ).Visible = true;
      tecItems.GetColumn( "SELECTED" ).DisplayIndex = 0;
      tecItems.GetColumn( "GOODS_NAME" ).Visible = true;
      tecItems.GetColumn( "GOODS_NAME" ).DisplayIndex = 1;
      tecItems.GetColumn( "PRICE" ).Visible = true;
      tecItems.GetColumn( "PRICE" ).DisplayIndex = 2;
      tecItems.GetColumn( "QUANTITY" ).Visible = true;
      tecItems.GetColumn( "QUANTITY" ).DisplayIndex = 3;
      tecItems.GetColumn( "SCALING_CONVERSIONFACTOR" ).Visible = true;
      tecItems.GetColumn( "SCALING_CONVERSIONFACTOR" ).DisplayIndex = 4;
      tecItems.GetColumn( "LABEL_QUANTITY" ).Visible = true;
      tecItems.GetColumn( "LABEL_QUANTITY" ).DisplayIndex = 5;
      tecItems.GetColumn( "PRICE_QUANTITY" ).Visible = true;
      tecItems.GetColumn( "PRICE_QUANTITY" ).DisplayIndex = 6;
      tecItems.GetColumn( "STEL_QUANTITY" ).Visible = true;
      tecItems.GetColumn( "STEL_QUANTITY" ).DisplayIndex = 7;
      tecItems.GetColumn( "STORE_PLACES" ).Visible = true;
      tecItems.GetColumn( "STORE_PLACES" ).DisplayIndex = 8;
    }

    /// <summary>
    /// Lists each distinct BOX once, null counted as empty, sorted, after the placeholder; boxes
    /// "B", null, "A", "B" give placeholder, "", "A", "B".
    /// </summary>
    private void InitGoodsBoxFilter() // + Фильтрация
    {
      comboGoodsBox.Items.Clear();
      List<string> goodsBoxList = new List<string>();
      foreach ( LABEL_PRINT_ITEM item in items )
      {
        string value = item.BOX ?? string.Empty;
        if ( !goodsBoxList.Contains( value ) )
          goodsBoxList.Add( value );
      }
      goodsBoxList.Sort();
      goodsBoxList.Insert( 0, "<пустой фильтр>" );
      comboGoodsBox.Items.AddRange( goodsBoxList.ToArray() );

      // The handler is detached while index 0 is set, so no FilterItems runs here; Object2Control
      // filters right after.
      comboGoodsBox.SelectedIndexChanged -= new EventHandler(comboGoodsBox_SelectedIndexChanged);
      comboGoodsBox.SelectedIndex = 0;
      comboGoodsBox.SelectedIndexChanged += new EventHandler( comboGoodsBox_SelectedIndexChanged );
    }

    /// <summary>
    /// Applies selection commands to all loaded items, including rows hidden by filters.
    /// </summary>
    private void UpdateSelected( SelectType st )
    {
      UpdateSelected( items, st );
    }

    private void UpdateSelected( IEnumerable<LABEL_PRINT_ITEM> lpis, SelectType st )
    {
      foreach ( LABEL_PRINT_ITEM item in lpis )
      {
        switch ( st )
        {
          case SelectType.All:
            item.SELECTED = true;
            break;
          case SelectType.None:
            item.SELECTED = false;
            break;
          case SelectType.Invert:
            item.SELECTED = !item.SELECTED;
            break;
          case SelectType.DeselectNoExternalBarcode:
            // Overwrites every mark: rows without an external barcode become selected, rows with
            // one become unselected.
            item.SELECTED = string.IsNullOrEmpty( item.EXTERNAL_BARCODE );
            break;
          case SelectType.DeselectMultiScaling:
            // Only clears marks; rows with one scaling keep their current state.
            if ( item.SCALING_COUNT>1 )
            {
              item.SELECTED = false;
            }
            break;
          case SelectType.SelectNotPrinted:
            // Only adds marks; printed rows keep their current state.
            if(!item.IS_PRINTED)
              item.SELECTED = true;
            break;
          case SelectType.SelectWithDecreasedPrice:
            item.SELECTED = item.PRICE_DIFF < 0;
            break;
          case SelectType.SelectWithIncreasedPrice:
            item.SELECTED = item.PRICE_DIFF > 0;
            break;
        }
      }
      // With hiding on, FilterItems also reapplies box and price-list filters, which set SELECTED
      // themselves whenever either filter is active.
      if ( FilteredUnchecked )
        FilterItems();
      else
        tecItems.BindingSource.ResetBindings( false );
    }

    private void tsbSelectAll_Click( object sender, EventArgs e )
    {
      UpdateSelected( SelectType.All );
    }

    private void tsbSelectNone_Click( object sender, EventArgs e )
    {
      UpdateSelected( SelectType.None );
    }

    private void tsbSelectInvert_Click( object sender, EventArgs e )
    {
      UpdateSelected( SelectType.Invert );
    }

    private void tsmiDeselectNoExternalBarcode_Click( object sender, EventArgs e )
    {
      UpdateSelected( SelectType.DeselectNoExternalBarcode );
    }

    private void tsmiDeselectMultiScalings_Click( object sender, EventArgs e )
    {
      UpdateSelected( SelectType.DeselectMultiScaling );
    }

    private void tsmiSelectNotPrinted_Click( object sender, EventArgs e )
    {
      UpdateSelected( SelectType.SelectNotPrinted );
    }

    private void tsmiSelectWithIncreasedPrice_Click( object sender, EventArgs e )
    {
      UpdateSelected( SelectType.SelectWithIncreasedPrice );
    }

    private void tsmiSelectWithDecreasedPrice_Click( object sender, EventArgs e )
    {
      UpdateSelected( SelectType.SelectWithDecreasedPrice );
    }

    /// <summary>
    /// Lets the user set one old price per goods and copies it to every loaded row of that goods.
    /// </summary>
    private void tsmiGardeliaChangeOldPrice_Click( object sender, EventArgs e )
    {
      // Код выполняется конфгдепендантно
      bool gardeliaPrint = LicenseChecker.IsModuleLicensed( LicensedModules.Skip );
      if ( items.Count == 0 )
        return;

      // Groups rows by ID_GOODS; the dialog row for each goods is built from its first item, so
      // three lots of goods 42 yield one dialog row.
      var itemsToGoods = new Dictionary<long, List<LABEL_PRINT_ITEM>>();
      var printOldPriceData = new List<GardeliaLabelPrintOldPrice>();
      foreach ( LABEL_PRINT_ITEM item in items )
      {
        if ( !itemsToGoods.ContainsKey( item.ID_GOODS ) )
        {
          itemsToGoods.Add( item.ID_GOODS, new List<LABEL_PRINT_ITEM>() );
          printOldPriceData.Add( new GardeliaLabelPrintOldPrice( item ) );
        }

        itemsToGoods[item.ID_GOODS].Add( item );
      }

      using ( GardeliaLabelPrintChangeOldPriceForm f = new GardeliaLabelPrintChangeOldPriceForm( printOldPriceData ) )
      {
        // Cancelling leaves all OLD_PRICE values unchanged.
        if ( f.ShowDialog() != DialogResult.OK )
        {
          return;
        }
      }

      foreach ( var printOldPriceDataItem in printOldPriceData )
      {
        // Looks up the group by the dialog row's IdGoods, so each edited price reaches every lot
        // of that goods.
        foreach ( var item in itemsToGoods[printOldPriceDataItem.IdGoods] )
        {
          item.OLD_PRICE = printOldPriceDataItem.OldPrice;
        }
      }
      tecItems.BindingSource.ResetBindings( false );
    }

    // выбрали сценарий печати
    private void cbScenList_SelectedIndexChanged( object sender, EventArgs e )
    {
      // обновляем описание
      ucScenarioDescription1.Clear();
      if ( cbScenList.SelectedItem == null )
      {
        return;
      }
      var scenario = ( LABEL_PRINT_SCEN ) cbScenList.SelectedItem;
      // Builds the scenario's layout manager from its stored settings only to describe it in the
      // panel.
      ILayoutManager layoutManager = scenario.CreateLayoutManager();
      layoutManager.LoadSettings( scenario.LAYOUT_SETTINGS );
      ucScenarioDescription1.Init( scenario.LayoutManagerType, layoutManager );
      // Must lie within the designer range 0 to 100000; when the value differs this raises
      // LimitNUD_ValueChanged, which saves CURRENT_LIMIT back to the scenario.
      LimitNUD.Value = scenario.CURRENT_LIMIT;
    }

    /// <summary>
    /// Persists what Load, ApplyLastSavedSize and the constructor read back next time: scenario id,
    /// size as "width,height" and the filter GUID.
    /// </summary>
    private void LabelPrintForm_FormClosed( object sender, FormClosedEventArgs e )
    {
      LABEL_PRINT_SCEN sc = cbScenList.SelectedItem as LABEL_PRINT_SCEN;
      if ( sc != null )
        Utils.RegistrySave( "LabelPrintingScen", sc.ID_LABEL_PRINT_SCEN.ToString() );

      DataGridViewColumn c = tecItems.GetColumn( "QUANTITY" );
      Utils.RegistrySave( "LabelPrinting$QuantityColumnVisible", c != null && c.Visible ? "1" : "0" );
      Utils.RegistrySave( "LabelPrinting$Size", string.Format( "{0},{1}", Width, Height ) );

      Utils.RegistrySave( ExFilterGuidRegistry, ucExtendedFilter.Guid.ToString() );
    }

    /// <summary>
    /// Rebuilds filteredItems from items using the box filter, the price-list filter and, when on,
    /// the hide-unchecked toggle; sender only changes behaviour for UseSpecialPrice.
    /// </summary>
    private void FilterItems(SourceFilter sender = SourceFilter.None)
    {
      // Удаляем сортировку - фильтрация и сортировка одновременно работают плохо
      string sort = tecItems.BindingSource.Sort;
      tecItems.BindingSource.RemoveSort();

      // Suspending binding keeps the grid from reacting to each Clear and Add during the rebuild.
      tecItems.BindingSource.SuspendBinding();
      try
      {
        filteredItems.Clear();

        // Определяем необходимость фильтрации по коробу
        bool filterByBox = comboGoodsBox.SelectedIndex != 0;
        string goodsBox = comboGoodsBox.Text;

        // Определяем необходимость фильтрации по расчетному прайс-листу
        bool filterByPriceList = _priceListSelectControlHost.PriceListSelect.Filter;

        foreach ( LABEL_PRINT_ITEM item in items )
        {
          // Фильтруем элемент из самого внутреннего условия наружу,
          // т.к. фильтры наложены и элемент д.б. пройдены по всем фильтрам.
          // Поэтому вложенный фильтр инвертируем	
          bool allowed = ( filterByBox && ( item.BOX ?? string.Empty ) == goodsBox || !filterByBox ) &&
            ( filterByPriceList && item.SPEC_PRICE > 0 && item.IdSyteTor == _priceListSelectControlHost.PriceListSelect.PriceList ||
              !filterByPriceList);

          // Отсечены фильтра по коробу или по спец цене
          if ( filterByBox || filterByPriceList )
            item.SELECTED = allowed;

          // Отказались от использования фильтра по прайсу
          if ( !filterByPriceList &&
            sender == SourceFilter.UseSpecialPrice )
          {
            // Turning the price-list filter off reselects every row, undoing the marks it had
            // cleared.
            item.SELECTED = true;
          }

          // Отображать только выделенные / не выделенные
          // При выключенном фильтре показывать выделенные или нет - всегда показывать
          bool showUnChecked = !FilteredUnchecked || item.SELECTED;

          if ( showUnChecked )
          {
            filteredItems.Add( item );
          }

        }
      }
        finally
      {
        // Rebinding and restoring the saved sort happen even if the rebuild throws, so the grid
        // never stays suspended or unsorted.
        tecItems.BindingSource.ResumeBinding();
        tecItems.BindingSource.ResetBindings( false );

        // возвращаем сортировку
        tecItems.BindingSource.Sort = sort;
      }
       
    }

    private void comboGoodsBox_SelectedIndexChanged( object sender, EventArgs e )
    {
      FilterItems( SourceFilter.Box );
    }

    /// <summary>
    /// Toggling the button refilters; FilteredUnchecked reads the button state directly.
    /// </summary>
    private void tsbHideSelected_Click( object sender, EventArgs e )
    {
      FilterUnchecked( tsbHideUnchecked.Checked );
    }

    private void FilterUnchecked( bool filter )
    {
      FilterItems(SourceFilter.ShowUnchecked);
    }

    /// <summary>
    /// Colors PRICE_DIFF cells: 0 dark blue, a rise such as 5 green, a drop such as -5 red.
    /// </summary>
    private void OnDataGridViewCellFormatting( object sender, DataGridViewCellFormattingEventArgs e )
    {
      if ( e.RowIndex < 0 || e.ColumnIndex < 0 )
      {
        return;
      }

      LABEL_PRINT_ITEM stele = ( LABEL_PRINT_ITEM ) tecItems.BindingSource[e.RowIndex];

      DataGridViewColumn c = tecItems.DataGridView.Columns[e.ColumnIndex];

      // если колонка - разница цен, раскрашиваем ее
      if ( c != null && c.DataPropertyName == "PRICE_DIFF" )
        e.CellStyle.ForeColor = stele.PRICE_DIFF == 0? Color.DarkBlue : stele.PRICE_DIFF > 0 ? Color.Green : Color.Red;
    }

    private void ucExtendedFilter_ValueChanged( object sender, EventArgs e )
    {
      if ( ExtendedFilterChanged != null )
        ExtendedFilterChanged( this, EventArgs.Empty );
    }

    /// <summary>
    /// Saves the limit to the selected scenario on every value change through a fresh
    /// business-layer instance.
    /// </summary>
    private void LimitNUD_ValueChanged( object sender, EventArgs e )
    {
      LABEL_PRINT_SCEN_BL scenBL = new LABEL_PRINT_SCEN_BL();
      var cursc = (LABEL_PRINT_SCEN)cbScenList.SelectedItem;
      if ( cursc == null )
        return;
      cursc.CURRENT_LIMIT = (int)LimitNUD.Value;
      scenBL.Save( cursc );
    }

    /// <summary>
    /// Clears marks only on visible rows flagged IS_KIZ, like the automatic deselection after
    /// loading.
    /// </summary>
    private void tsmiDeSelectSelectWithKiz_Click( object sender, EventArgs e )
    {
      SelectDeselectKizZzedItems( false );
    }
  }
}
