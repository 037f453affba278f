/*
 * A one-row search bar that lets the user pick goods, stock lots or services by typed text or by a
 * barcode box, and hands the chosen rows to its host through ValuesChanged. SearchPlugin picks
 * which of three select wrappers is used; Goods, Stock and Service are handled, and any other
 * value throws ArgumentOutOfRangeException. Barcode results arrive in OnGoodsChanged, which either
 * raises ValuesChanged at once or opens a picker through ShowPlugin; typed text goes straight to
 * ShowPlugin. Hosts can veto or tune every picker through BeforePluginShow. Setting KizPresenter
 * reveals a button column and enables the meter shown on the first open form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Controls;
using ralraRex.CommonEx.StockFilter.New;
using ralraRex.CommonEx.Validation;
using ralraRex.Controls.NewControls;
using ralraRex.Dictionary.Client;
using ralraRex.Dictionary.Client.Controls;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Client.Controls;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.TabOrder;
using ralraRex.Client.Core.Store;

namespace ralraRex.Client.Core.Controls
{
	/// <summary>
	/// Implements ISKValusIndicator by reporting the combo's current selection, which the barcode
	/// box reads back through its SKValusIndicator property.
	/// </summary>
	public class ralraRexSearchPanel : UserControl, ISKValusIndicator
	{
		/// <summary>
		/// Text searches use this quantity, and so does every pick after the first one from a
		/// pinned picker.
		/// </summary>
		private const int DefaultBarcodeQuantity = 1;
		private const GoodsFoundSource DefaultGoodsFoundSource = GoodsFoundSource.Empty;
		/// <summary>
		/// Null means the value comes from the stock filter in OnBeforeSelectGoods. Once set, these
		/// values are never cleared by this class.
		/// </summary>
		private long? _specifiedContractorId;
		private long? _specifiedStoreId;
		/// <summary>
		/// When true, a barcode search with no match still opens the picker instead of doing
		/// nothing.
		/// </summary>
		private bool showNotFound;
		private bool _kizEnabled;
		private SearchPlugin _searchPlugin;
		/// <summary>
		/// Designer widths of the first two layout columns, kept so that clearing KizPresenter can
		/// restore them.
		/// </summary>
		private readonly int tableLayoutPanel1Column0;
		private readonly int tableLayoutPanel1Column1;
		private KizPresenter _kizPresenter;

		private IContainer components;
		[ControlName("Панель")]
		private TableLayoutPanel tableLayoutPanel1;
		private Label label1;
		[ControlName("Текст: Подбор по ШК")]
		private ralraRexBarCodeGoodsSelectTextBox gstbBarcode;
		[ControlName("Текст: Подбор по наименованию")]
		private ralraRexButtonEdit beSearch;
		private ComboBox cbValues;
		private Button buttonKiz;

		/// <summary>
		/// Created on the first OnBeforeSelectGoods for that plugin and reused after that. Only
		/// their filter is read and they are passed to BeforePluginShow; the pickers actually shown
		/// are fresh instances.
		/// </summary>
		private readonly Lazy<GoodsSelectWrapper> mGoodsSelectWrapper = new Lazy<GoodsSelectWrapper>();
		private readonly Lazy<ServicesSelectWrapper> mServicesSelectWrapper = new Lazy<ServicesSelectWrapper>();
		private readonly Lazy<StockSelectWrapper> mStockSelectWrapper = new Lazy<StockSelectWrapper>();

		public ralraRexSearchPanel()
		{
			InitializeComponent();
			// Read before column 0 is zeroed below; otherwise the stored width would be 0 and
			// clearing the presenter would not bring the column back.
			tableLayoutPanel1Column0 = (int)tableLayoutPanel1.ColumnStyles[0].Width;
			tableLayoutPanel1Column1 = (int)tableLayoutPanel1.ColumnStyles[1].Width;
			gstbBarcode.BeforeSelectGoods += OnBeforeSelectGoods;
			gstbBarcode.GoodsChanged += OnGoodsChanged;
			gstbBarcode.SKValusIndicator = this;

			// Hides the button column until a KizPresenter is assigned.
			tableLayoutPanel1.ColumnStyles[0].Width = 0;

			tableLayoutPanel1.GotFocus += OnPanelGotFocus;
			GotFocus += OnControlGotFocus;

			foreach (SKValus item in Enum.GetValues(typeof(SKValus)))
			{
				SKDescription description = new SKDescription(item);

				// A synonym (same value, same text) is offered once.
				if (!cbValues.Items.Contains(description))
					cbValues.Items.Add(description);
			}

			// SelectedItem finds an entry by equality, so this fresh instance selects the matching
			// item added above.
			cbValues.SelectedItem = new SKDescription(SKValus.SK);
		}

		SKValus ISKValusIndicator.GetCurrentSkValus()
		{
			// The combo is a DropDownList whose selection is set in the constructor, so the cast
			// sees an SKDescription.
			return ((SKDescription)cbValues.SelectedItem).Value;
		}


		public bool ShowNotFound
		{
			get { return showNotFound; }
			set { showNotFound = value; }
		}

		public SearchPlugin SearchPlugin
		{
			get { return _searchPlugin; }
			set { _searchPlugin = value; }
		}

		public bool KizSpecialValidation
		{
			get { return gstbBarcode.KizSpecialValidation; }
			set { gstbBarcode.KizSpecialValidation = value; }
		}

		public bool IsScanned
		{
			get { return gstbBarcode.IsScanned; }
			set { gstbBarcode.IsScanned = value; }
		}

		public bool NoCheckLotRemains
		{
			get { return gstbBarcode.NoCheckLotRemains; }
			set { gstbBarcode.NoCheckLotRemains = value; }
		}

		public Guid? DocumentId
		{
			get { return gstbBarcode.DocumentId; }
			set { gstbBarcode.DocumentId = value; }
		}

		public long? IdTable
		{
			get { return gstbBarcode.IdTable; }
			set { gstbBarcode.IdTable = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TextSearch
		{
			get { return beSearch.Text; }
			set { beSearch.Text = value; }
		}

		/// <summary>
		/// Получает или задает презентер кизов.
		/// </summary>
		public KizPresenter KizPresenter
		{
			get { return _kizPresenter; }
			set { SetKizPresenter(value); }
		}

		private void SetKizPresenter(KizPresenter kizPresenter)
		{
			_kizPresenter = kizPresenter;
			buttonKiz.Visible = _kizPresenter != null;
			// With a presenter, column 0 gets the button's 40 px and the label column drops from
			// its designer 103 px to 5 px. Without one, both designer widths come back.
			tableLayoutPanel1.ColumnStyles[0].Width = _kizPresenter != null ? 40 : tableLayoutPanel1Column0;
			tableLayoutPanel1.ColumnStyles[1].Width = _kizPresenter != null ? 5 : tableLayoutPanel1Column1;
		}

		public Control BarcodeControl
		{
			get { return gstbBarcode; }
		}

		public Control SearchPluginControl
		{
			get { return beSearch; }
		}

		public Control ValuesControl
		{
			get { return cbValues; }
		}

		public bool KizEnabled
		{
			get { return _kizEnabled; }
			set { _kizEnabled = value; }
		}

		public RetailRecipeSelectLotInfo RetailRecipeSelectLotInfo { get; set; }

		/// <summary>
		/// Hides Control.Enabled and toggles only the label, the search box, the barcode box and
		/// the combo; buttonKiz is left unchanged. Reading returns the label's state.
		/// </summary>
		public new bool Enabled
		{
			get { return label1.Enabled; }
			set
			{
				label1.Enabled = beSearch.Enabled = gstbBarcode.Enabled = cbValues.Enabled = value;
			}
		}

		/// <value>
		/// By default <see langword="false"/>, so goods not for sale are allowed to select.
		/// </value>
		public bool ExcludeGoodsNotForSale { get; set; }

		/// <summary>
		/// Both focus handlers pass focus on to the text search box.
		/// </summary>
		private void OnControlGotFocus(object sender, EventArgs e)
		{
			beSearch.Focus();
		}

		private void OnPanelGotFocus(object sender, EventArgs e)
		{
			beSearch.Focus();
		}


		public void SpecifyContractorId(long contractorId)
		{
			_specifiedContractorId = contractorId;
		}

		public void SpecifyStoreId(long storeId)
		{
			_specifiedStoreId = storeId;
		}

		/// <summary>
		/// Runs before the barcode box selects goods. Copying ExcludeGoodsNotForSale here means a
		/// change to that property takes effect on the next scan. If a BeforePluginShow handler
		/// cancels, e is left as it was.
		/// </summary>
		private void OnBeforeSelectGoods(object sender, SelectGoodsCancelEventArgs e)
		{
			gstbBarcode.ExcludeGoodsNotForSale = ExcludeGoodsNotForSale;
			var pluginWrapper = CreatePluginWrapper();
			if (CancelBeforePluginShow(pluginWrapper, true))
				return;

			var stockSearch = pluginWrapper as StockSelectWrapper;
			if (stockSearch != null)
			{
				// A specified id wins over the filter: after SpecifyStoreId(7), IdStore is 7
				// whatever store the filter holds.
				e.IdStore = !_specifiedStoreId.HasValue ? stockSearch.StockFilter.StoreId : _specifiedStoreId.Value;
				e.IdContractor = !_specifiedContractorId.HasValue ? stockSearch.StockFilter.ContractorId : _specifiedContractorId.Value;
				e.StoreTypeFilter = stockSearch.StockFilter.StoreTypeFilter;
			}
		}

		/// <summary>
		/// Returns the cached wrapper as IDisposable; callers test its concrete type with as.
		/// </summary>
		private IDisposable CreatePluginWrapper()
		{
			switch (SearchPlugin)
			{
				case SearchPlugin.Goods:
					return mGoodsSelectWrapper.Value;
				case SearchPlugin.Stock:
					return mStockSelectWrapper.Value;
				case SearchPlugin.Service:
					return mServicesSelectWrapper.Value;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private void OnGoodsChanged(object sender, GoodsChangedEventArgs e)
		{
			// In ESK mode only results found as GOODS pass, and in ISK mode only INTERNAL_BARCODE
			// results pass; anything else is dropped silently.
			if (((SKDescription)cbValues.SelectedItem).Value == SKValus.ESK && e.Source != GoodsFoundSource.GOODS)
				return;

			if (((SKDescription)cbValues.SelectedItem).Value == SKValus.ISK && e.Source != GoodsFoundSource.INTERNAL_BARCODE)
				return;

			// In KIZ mode a result from any other source is reported as is, with no count check
			// and no picker.
			if (((SKDescription)cbValues.SelectedItem).Value == SKValus.KIZ && e.Source != GoodsFoundSource.KIZ)
			{
				RaiseValuesChanged(SearchType.ByBarcode, e.Goods, e.Lots, e.Services, e.Source, e.Quantity, e.Text);
				return;
			}

			switch (SearchPlugin)
			{
				case SearchPlugin.Goods:
					// One match, or a result that needs a KIZ added, is reported directly. Several
					// matches open the picker. Zero matches open it only when ShowNotFound is set,
					// and otherwise do nothing.
					if (e.Goods.Count == 1 || e.NeedKizAdding)
						RaiseValuesChanged(SearchType.ByBarcode, e.Goods, e.Lots, e.Services, e.Source, e.Quantity, e.Text);
					else if (e.Goods.Count > 0 || showNotFound)
						ShowPlugin(SearchType.ByBarcode, e.Text, e.Source, e.Quantity);
					break;
				case SearchPlugin.Stock:
					// Only the first lot is offered to BeforeValuesChanged. A false answer drops
					// the whole result.
					var kizLot = (e.Lots != null && e.Lots.Count > 0 ? e.Lots[0] : null) as DataRowItemKiz;
					if (kizLot != null && BeforeValuesChanged != null && !BeforeValuesChanged(kizLot.Kiz))
						return;

					if (e.Lots.Count == 1 || e.NeedKizAdding)
						RaiseValuesChanged(SearchType.ByBarcode, e.Goods, e.Lots, e.Services, e.Source, e.Quantity, e.Text);
					else if (e.Lots.Count > 0 || showNotFound)
						ShowPlugin(SearchType.ByBarcode, e.Text, e.Source, e.Quantity, e);
					break;
				case SearchPlugin.Service:
					if (e.Services.Count == 1 || e.NeedKizAdding)
						RaiseValuesChanged(SearchType.ByBarcode, e.Goods, e.Lots, e.Services, e.Source, e.Quantity, e.Text);
					else if (e.Services.Count > 0 || showNotFound)
						ShowPlugin(SearchType.ByBarcode, e.Text, e.Source, e.Quantity);
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Because this is a Func event, only the last subscriber's return value decides when
		/// several are attached.
		/// </summary>
		public event Func<KizLot, bool> BeforeValuesChanged;

		public event EventHandler<ValuesChangedEventArgs> ValuesChanged;

		public event EventHandler<BeforePluginShowEventArgs> BeforePluginShow;

		private void RaiseValuesChanged(SearchType searchType, List<DataRowItem> goods, List<DataRowItem> lots,
			List<DataRowItem> services, GoodsFoundSource barcodeSource, int barcodeQuantity, string searchText)
		{
			// With no subscriber nothing happens, and the meter is not refreshed either.
			if (ValuesChanged != null)
			{
				var e = new ValuesChangedEventArgs(searchType, goods, lots, services, barcodeSource, barcodeQuantity, searchText);
				ValuesChanged(this, e);

				if (barcodeSource == GoodsFoundSource.KIZ)
					ShowKizMeter();
			}
		}

		private void beSearch_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return)
			{
				// Handled stops Enter from being processed further by the box.
				e.Handled = true;
				ShowPlugin(SearchType.ByText, beSearch.Text);
			}
		}

		private void OnSearchButtonClick(object sender, EventArgs e)
		{
			ShowPlugin(SearchType.ByText, beSearch.Text);
		}

		/// <summary>
		/// Public entry point: uses the default source and quantity, and no scan result.
		/// </summary>
		public void ShowPlugin(SearchType searchType, string text)
		{
			ShowPlugin(searchType, text, DefaultGoodsFoundSource, DefaultBarcodeQuantity, null);
		}

		private void ShowPlugin(SearchType searchType, string text, GoodsFoundSource goodsFoundSource, int barcodeQuantity, GoodsChangedEventArgs e = null)
		{
			switch (SearchPlugin)
			{
				case SearchPlugin.Goods:
					ShowPluginGoods(searchType, text, goodsFoundSource, barcodeQuantity);
					break;
				case SearchPlugin.Stock:
					ShowPluginStock(searchType, text, goodsFoundSource, barcodeQuantity, e);
					break;
				case SearchPlugin.Service:
					ShowPluginService(searchType, text, goodsFoundSource, barcodeQuantity);
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}

			// Runs after the picker call returns, so that typing again replaces the old query.
			beSearch.SelectAll();
		}

		/// <summary>
		/// Filters by barcode or by name according to searchType. The veto check runs after the
		/// filter is set, so handlers see it filled.
		/// </summary>
		private void ShowPluginGoods(SearchType searchType, string text, GoodsFoundSource barcodeSource, int barcodeQuantity)
		{
			using (var gsw = new GoodsSelectWrapper())
			{
				if (searchType == SearchType.ByBarcode)
				{
					gsw.Filter.ActiveControlMnemocode = ralraRex.Dictionary.Client.Goods.EGoodsFilterMnemocode.Barcode;
					gsw.Filter.FilterValues.Barcode = text;
				}
				else
				{
					gsw.Filter.ActiveControlMnemocode = ralraRex.Dictionary.Client.Goods.EGoodsFilterMnemocode.Name;
					gsw.NameFilter = text;
				}
				gsw.Plugin.Pinnable = true;
				if (CancelBeforePluginShow(gsw, true))
					return;

				// The lambda captures barcodeSource and barcodeQuantity. Resetting them below
				// therefore affects later picks from the same pinned window: a scan with quantity
				// 5 reports 5 once, then 1 and the Empty source for every later pick.
				gsw.Selected += (param0, param1) =>
				{
					IGridController wrapper = gsw.Plugin.Grid(0);
					var lots = new List<DataRowItem>();
					var goods = new List<DataRowItem>();
					var services = new List<DataRowItem>();

					foreach (var row in wrapper.SelectedRows())
					{
						goods.Add(new DataRowItem(gsw.Plugin.Grid(0), row));
					}

					RaiseValuesChanged(searchType, goods, lots, services, barcodeSource, barcodeQuantity, text);

					if (!gsw.Plugin.Pinned)
						return;

					barcodeSource = DefaultGoodsFoundSource;
					barcodeQuantity = DefaultBarcodeQuantity;
					// Lets hosts adjust the pinned picker again with init false; its Cancel result
					// is ignored here.
					CancelBeforePluginShow(gsw, false);
				};

				gsw.Show();
			}
		}

		/// <summary>
		/// Returns whether the picker should be shown or refreshed. On init it always returns true
		/// unless vetoed. On a refresh it returns true only if the filter's XML changed during the
		/// handler, so an untouched filter avoids a full reload. EndUpdate sits in finally, so the
		/// filter is released even on veto or exception.
		/// </summary>
		private bool InitPluginStock(StockSelectWrapper ssw, SearchType searchType, string text, bool init)
		{
			ssw.StockFilter.BeginUpdate();
			try
			{
				if (init)
				{
					if (searchType == SearchType.ByBarcode)
						ssw.StockFilter.SetFilterText(text.StartsWith("2") ? QuickStockFilterType.Product : QuickStockFilterType.Barcode, text);
					else
						ssw.StockFilter.SetFilterText(text);
					ssw.StockFilter.RetailRecipeSelectLotInfo = RetailRecipeSelectLotInfo;
				}

				var oldValues = ssw.StockFilter.GetValues();

				if (CancelBeforePluginShow(ssw, init))
					return false;

				#region авто заполнение фильтра БУ/ВБУ

				if (init && ssw.StockFilter.AutoInitBalanceOffBalance)
				{
					// Runs only on init and when the filter asks for it. BalancedOnly is chosen
					// when NotMixBalanceOffBalance returns false for the document type,
					// OffBalanceOnly when it returns true.
					ssw.StockFilter.BalanceOffBalance = !BalanceOffBalanceValidationError.NotMixBalanceOffBalance(ssw.StockFilter.StockFilterDocumentType) ? EBalanceOffBalance.BalancedOnly : EBalanceOffBalance.OffBalanceOnly;
				}

				#endregion

				var newValues = ssw.StockFilter.GetValues();
				return init || !oldValues.InnerXml.Equals(newValues.InnerXml);
			}
			finally
			{
				ssw.StockFilter.EndUpdate();
			}
		}

		private void ShowPluginStock(SearchType searchType, string text, GoodsFoundSource barcodeSource, int barcodeQuantity, GoodsChangedEventArgs e = null)
		{
			using (var ssw = new StockSelectWrapper())
			{
				ssw.Pinnable = true;
				// On init, false can only mean a BeforePluginShow veto, so no picker is shown.
				if (!InitPluginStock(ssw, searchType, text, true))
					return;

				ssw.DocQuantityValueChanged += OnDocQuantityValueChanged;

				ssw.Selected += (param0, param1) =>
				{
					IGridController wrapper = ssw.GridController;
					var lots = new List<DataRowItem>();
					var goods = new List<DataRowItem>();
					var services = new List<DataRowItem>();

					foreach (var row in wrapper.SelectedRows())
					{
						var dataRowKiz = new DataRowItemKiz(wrapper, row);
						if (e != null && e.Lots != null)
						{
							// Matching by Guid carries the scanned Kiz over to the selected lot; a
							// new row for the same lot would not otherwise have it.
							var old = e.Lots.FirstOrDefault(x => x.Guid == dataRowKiz.Guid) as DataRowItemKiz;
							if (old != null)
								dataRowKiz.Kiz = old.Kiz;
						}
						lots.Add(dataRowKiz);
					}

					RaiseValuesChanged(searchType, goods, lots, services, barcodeSource, barcodeQuantity, text);

					var pluginForm = (PluginFormView)ssw.GridController.PluginForm;
					if (!pluginForm.Pinned)
						return;

					barcodeSource = DefaultGoodsFoundSource;
					barcodeQuantity = DefaultBarcodeQuantity;

					// If the filter did not change, only the selected rows are reloaded; otherwise
					// the whole form is refreshed.
					if (!InitPluginStock(ssw, searchType, text, false))
					{
						foreach (var row in wrapper.SelectedRows())
						{
							wrapper.RefreshRow(wrapper.RowGuid(row));
						}
						return;
					}

					pluginForm.RefreshForm(false);
				};
				ssw.Show();
			}
		}

		private void ShowPluginService(SearchType searchType, string text, GoodsFoundSource barcodeSource, int barcodeQuantity)
		{
			using (var gsw = new ServicesSelectWrapper())
			{
				gsw.Plugin.Pinnable = true;
				if (CancelBeforePluginShow(gsw, true))
					return;

				// Unlike goods, the filter is filled after the veto check, so handlers see it
				// empty. Null or empty text leaves it unset.
				if (!string.IsNullOrEmpty(text))
					gsw.FillFilter(text);

				gsw.Selected += (param0, param1) =>
				{
					IGridController wrapper = gsw.Plugin.Grid(0);
					var lots = new List<DataRowItem>();
					var goods = new List<DataRowItem>();
					var services = new List<DataRowItem>();
					foreach (var row in wrapper.SelectedRows())
					{
						services.Add(new DataRowItem(gsw.Plugin.Grid(0), row));
					}

					RaiseValuesChanged(searchType, goods, lots, services, barcodeSource, barcodeQuantity, text);

					if (!gsw.Plugin.Pinned)
						return;

					barcodeSource = DefaultGoodsFoundSource;
					barcodeQuantity = DefaultBarcodeQuantity;
					CancelBeforePluginShow(gsw, false);
				};
				gsw.Show();
			}
		}

		/// <summary>
		/// An in-place quantity edit in the stock picker is reported as StockInplace, with a single
		/// lot, the edited quantity and the current search text.
		/// </summary>
		private void OnDocQuantityValueChanged(object sender, DocQuantityValueChangedEventArgs e)
		{
			var goods = new List<DataRowItem>();
			var lots = new List<DataRowItem>(new DataRowItem[] { e.Lot });
			var services = new List<DataRowItem>();
			RaiseValuesChanged(SearchType.StockInplace, goods, lots, services, DefaultGoodsFoundSource, e.Quantity, TextSearch);
		}

		/// <summary>
		/// With no subscriber, nothing is ever cancelled. All handlers share one args object, so a
		/// later handler can overwrite Cancel.
		/// </summary>
		private bool CancelBeforePluginShow(object pluginWrapper, bool init)
		{
			if (BeforePluginShow != null)
			{
				var e = new BeforePluginShowEventArgs(pluginWrapper, init);
				BeforePluginShow(this, e);
				return e.Cancel;
			}
			return false;
		}

		public static void RefreshGrid<T>(TableEditorControl tableEditor, List<T> selected)
		{
			// ResetBindings(false) rereads the values without a metadata change, and the selection
			// is then restored.
			tableEditor.BindingSource.ResetBindings(false);
			tableEditor.DataGridView.Refresh();

			SelectItems(tableEditor, selected);
		}

		/// <summary>
		/// An empty list leaves the selection alone. Otherwise the current row moves to the last
		/// item and every row is selected only if it is in the list. Example: for [a, b], the
		/// position lands on b, a and b are selected and all other rows are deselected.
		/// </summary>
		public static void SelectItems<T>(TableEditorControl tableEditor, List<T> selected)
		{
			if (selected.Count == 0)
				return;

			tableEditor.BindingSource.Position = tableEditor.BindingSource.IndexOf(selected[selected.Count - 1]);
			foreach (DataGridViewRow row in tableEditor.DataGridView.Rows)
			{
				var item = (T)row.DataBoundItem;
				row.Selected = selected.Contains(item);
			}
		}

		private void ButtonKizClick(object sender, EventArgs e)
		{
			ShowKiz();
		}

		/// <summary>
		/// Does nothing without a presenter; KizEnabled is passed through to Run.
		/// </summary>
		public void ShowKiz()
		{
			if (_kizPresenter != null)
				_kizPresenter.Run(KizEnabled);
		}

		/// <summary>
		/// Text change, mouse down and focus entry each refresh the meter.
		/// </summary>
		private void gstbBarcode_TextChanged(object sender, EventArgs e)
		{
			ShowKizMeter();
		}

		private void gstbBarcode_MouseDown(object sender, MouseEventArgs e)
		{
			ShowKizMeter();
		}

		private void gstbBarcode_Enter(object sender, EventArgs e)
		{
			ShowKizMeter();
		}

		/// <summary>
		/// Shows the meter only in KIZ mode, with a presenter and at least one row selected in its
		/// editor. It uses the first selected row and only the first open form, and only if that
		/// form implements IKizMeter.
		/// </summary>
		private void ShowKizMeter()
		{
			if (((SKDescription)cbValues.SelectedItem).Value == SKValus.KIZ
				&& KizPresenter != null
				&& KizPresenter.Editor.DataGridView.SelectedRows.Count > 0)
			{
				var kizInfo = ((DataGridViewEx)KizPresenter.Editor.DataGridView).GetKizInfo(KizPresenter.Editor.DataGridView.SelectedRows[0].DataBoundItem);
				if (kizInfo != null)
				{
					var kizMeter = Application.OpenForms[0] as IKizMeter;
					if (kizMeter != null)
						kizMeter.ShowKizMeter(kizInfo.Item1, kizInfo.Item2);
				}
			}
		}

		private void gstbBarcode_Leave(object sender, EventArgs e)
		{
			// The meter is hidden on leave only while KIZ is still the selected mode.
			if (((SKDescription)cbValues.SelectedItem).Value == SKValus.KIZ)
			{
				var kizMeter = Application.OpenForms[0] as IKizMeter;
				if (kizMeter != null)
					kizMeter.HideKizMeter();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Five columns: button 40 px, label 103 px, search box 75 %, combo 110 px, barcode box 25
		/// %. Minimum and maximum size keep the control 26 px high.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			var resources = new ComponentResourceManager(typeof(ralraRexSearchPanel));
			tableLayoutPanel1 = new TableLayoutPanel();
			buttonKiz = new Button();
			label1 = new Label();
			beSearch = new ralraRexButtonEdit(components);
			gstbBarcode = new ralraRexBarCodeGoodsSelectTextBox();
			cbValues = new ComboBox();
			tableLayoutPanel1.SuspendLayout();
			SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.AutoSize = true;
			tableLayoutPanel1.ColumnCount = 5;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40F));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 103F));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 75F));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
			tableLayoutPanel1.Controls.Add(buttonKiz, 0, 0);
			tableLayoutPanel1.Controls.Add(label1, 1, 0);
			tableLayoutPanel1.Controls.Add(beSearch, 2, 0);
			tableLayoutPanel1.Controls.Add(gstbBarcode, 4, 0);
			tableLayoutPanel1.Controls.Add(cbValues, 3, 0);
			tableLayoutPanel1.Dock = DockStyle.Fill;
			tableLayoutPanel1.Location = new Point(0, 0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 1;
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.Size = new Size(400, 26);
			tableLayoutPanel1.TabIndex = 0;
			tableLayoutPanel1.TabStop = true;
			// 
			// buttonKiz
			// 
			buttonKiz.Dock = DockStyle.Fill;
			buttonKiz.Image = (Image)resources.GetObject("buttonKiz.Image");
			buttonKiz.Location = new Point(0, 0);
			buttonKiz.Margin = new Padding(0);
			buttonKiz.Name = "buttonKiz";
			buttonKiz.Size = new Size(40, 26);
			buttonKiz.TabIndex = 5;
			buttonKiz.UseVisualStyleBackColor = true;
			buttonKiz.Click += ButtonKizClick;
			// 
			// label1
			// 
			label1.Anchor = AnchorStyles.Right;
			label1.AutoSize = true;
			label1.Location = new Point(54, 6);
			label1.Name = "label1";
			label1.Size = new Size(86, 13);
			label1.TabIndex = 0;
			label1.Text = "Подбор товара:";
			// 
			// beSearch
			// 
			beSearch.BackColor = SystemColors.Window;
			beSearch.Button.Cursor = Cursors.Arrow;
			beSearch.Button.Dock = DockStyle.Right;
			beSearch.Button.FlatStyle = FlatStyle.System;
			beSearch.Button.Location = new Point(84, 0);
			beSearch.Button.Name = "internalBtn";
			beSearch.Button.Size = new Size(16, 16);
			beSearch.Button.TabIndex = 0;
			beSearch.Button.TabStop = false;
			beSearch.Button.Text = "...";
			beSearch.Button.UseCompatibleTextRendering = true;
			beSearch.ButtonShortcut = Keys.None;
			beSearch.DataMember = null;
			beSearch.Dock = DockStyle.Fill;
			beSearch.EnterMoveNextControl = false;
			beSearch.LastSearchString = "";
			beSearch.Location = new Point(146, 3);
			beSearch.Name = "beSearch";
			beSearch.NumericOnly = false;
			beSearch.SetFromTemplate = false;
			beSearch.Size = new Size(104, 20);
			beSearch.TabIndex = 1;
			beSearch.Value = "";
			beSearch.ButtonClick += OnSearchButtonClick;
			beSearch.KeyDown += beSearch_KeyDown;
			// 
			// gstbBarcode
			// 
			gstbBarcode.AutoValidating = false;
			gstbBarcode.BarcodeType = BarcodeType.Goods;
			gstbBarcode.Dock = DockStyle.Fill;
			gstbBarcode.ExcludeGoodsNotForSale = false;
			gstbBarcode.Location = new Point(366, 3);
			gstbBarcode.Name = "gstbBarcode";
			gstbBarcode.NoCheckLotRemains = false;
			gstbBarcode.SendDataRecivedOnEnter = true;
			gstbBarcode.Size = new Size(31, 20);
			gstbBarcode.TabIndex = 3;
			gstbBarcode.UseBarcodeValidation = false;
			gstbBarcode.TextChanged += gstbBarcode_TextChanged;
			gstbBarcode.Enter += gstbBarcode_Enter;
			gstbBarcode.Leave += gstbBarcode_Leave;
			gstbBarcode.MouseDown += gstbBarcode_MouseDown;
			// 
			// cbValues
			// 
			cbValues.Dock = DockStyle.Fill;
			cbValues.DropDownStyle = ComboBoxStyle.DropDownList;
			cbValues.FormattingEnabled = true;
			cbValues.Location = new Point(256, 3);
			cbValues.Name = "cbValues";
			cbValues.Size = new Size(104, 21);
			cbValues.TabIndex = 4;
			// 
			// ralraRexSearchPanel
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(tableLayoutPanel1);
			MaximumSize = new Size(0, 26);
			MinimumSize = new Size(400, 26);
			Name = "ralraRexSearchPanel";
			Size = new Size(400, 26);
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
