/*
 * Edits one line of a production document: a finished good with its quantity, unit and prices, the
 * components of its calculation card in the upper grid, and the stock lots reserved for the
 * selected component in the lower grid. Init binds the form to a PRODUCTION_ITEM and its owning
 * ProductionForm, and must run before the user touches any control, because every handler reads
 * _item and _form. Each edit writes straight into the item, asks the owning form's Controller to
 * update or delete reservations, then raises Calculate and copies the recalculated prices back
 * into the read-only boxes. Lots come in through the search panel or a barcode scan and are merged
 * by AddItemsHelperLot. The lot grid shows a filtered copy of the item's lots that is rebuilt
 * whenever the current component changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ralraRex.CommonEx.Controls;
using ralraRex.Controls.Extension;
using ralraRex.Dictionary.Client;
using ralraRex.Dictionary.Client.ScalingRatio;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Controls;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.MetaGe;
using ralraRex.Production.BusinessObjects;
using ralraRex.Client.Core.Store;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.Client.Core.Controls;
using ralraRex.CommonEx.StockFilter.New;
using ralraRex.MetaData.Server;
using InsertKeyMode = System.Windows.Forms.InsertKeyMode;

namespace ralraRex.Production.Client {
    public class ProductionItemForm : Form, IKizView<PRODUCTION_ITEM_LOT> {
        #region AddItemsHelperLot
        /// <summary>
        /// Supplies the lot-specific hooks for AddItemsHelper when scanned or picked lots are
        /// merged into the item's Lots list.
        /// </summary>
        private class AddItemsHelperLot : AddItemsHelper<PRODUCTION_ITEM_LOT> {
            private readonly ProductionItemForm _form;

            public AddItemsHelperLot(ProductionItemForm form) {
                _form = form;
            }

            /// <summary>
            /// Two lots count as the same entry when their IdLotGlobal values match, whatever their
            /// quantities.
            /// </summary>
            protected override bool IsDuplicate(PRODUCTION_ITEM_LOT sourceItem, PRODUCTION_ITEM_LOT newItem) {
                return sourceItem.IdLotGlobal == newItem.IdLotGlobal;
            }

            protected override decimal GetItemQuantity(PRODUCTION_ITEM_LOT item) {
                return item.Quantity;
            }

            protected override void SetItemQuantity(PRODUCTION_ITEM_LOT item, decimal quantity) {
                item.Quantity = quantity;
            }

            /// <summary>
            /// Only a newly inserted lot gets a reservation here. The nested class can reach the
            /// outer form's private _form, which is the owning ProductionForm, to call its
            /// Controller.
            /// </summary>
            protected override void CalculateItem(PRODUCTION_ITEM_LOT editingItem, PRODUCTION_ITEM_LOT newItem,
                EEditMode itemEditMode) {
                if (itemEditMode == EEditMode.emInsert)
                    _form._form.Controller.UpdReserve(_form._item, editingItem);
            }

            /// <summary>
            /// Returning null means no ValuesChangedEventArgs are handed to the base helper.
            /// </summary>
            protected override ValuesChangedEventArgs ValuesChangedArgs {
                get { return null; }
            }
        }
        #endregion

        #region ProductionFormSettings
        /// <summary>
        /// Window size and splitter position, saved as XML in the temp directory so they persist
        /// between openings of this form.
        /// </summary>
        public class ProductionFormSettings {
            [XmlPropertyAttribute()]
            public int Width { get; set; }

            [XmlPropertyAttribute()]
            public int Height { get; set; }

            [XmlPropertyAttribute()]
            public int SpliContainerSplitterDistance { get; set; }

            private static string SettingsFilePath {
                get { return Path.Combine(Utils.TempDir(), "ProductionItemFormSettings.xml"); }
            }

            /// <summary>
            /// Returns null when the file is missing or when loading or deserializing throws, so a
            /// corrupt settings file just falls back to the designer layout.
            /// </summary>
            public static ProductionFormSettings Load() {
                if (!File.Exists(SettingsFilePath))
                    return null;
                var xml = new XmlDocument();
                try {
                    xml.Load(SettingsFilePath);
                    return (ProductionFormSettings)ObjectXmlSerializer.FromXml(xml, typeof(ProductionFormSettings));
                } catch { return null; }
            }

            /// <summary>
            /// Passing null deletes the settings file instead of writing an empty one.
            /// </summary>
            public static void Save(ProductionFormSettings settings) {
                if (settings == null) {
                    File.Delete(SettingsFilePath);
                    return;
                }
                var xml = ObjectXmlSerializer.ToXml(settings);
                xml.Save(SettingsFilePath);
            }
        }

        /// <summary>
        /// A null argument leaves the current size and splitter position unchanged.
        /// </summary>
        public void ApplySettings(ProductionFormSettings settings) {
            if (settings == null) return;
            Width = settings.Width;
            Height = settings.Height;
            splitContainer1.SplitterDistanceWithBorderCheck(settings.SpliContainerSplitterDistance);
        }

        /// <summary>
        /// Takes a snapshot of the current layout, which Save can write back out.
        /// </summary>
        public ProductionFormSettings GetSettings() {
            return new ProductionFormSettings {
                Width = Width,
                Height = Height,
                SpliContainerSplitterDistance = splitContainer1.SplitterDistance
            };
        } 
        #endregion

        /// <summary>
        /// Built in the constructor with this form as its IKizView, so it works on _item.Lots
        /// through the grid and barcode control exposed at the end of the class.
        /// </summary>
        private readonly KizController<PRODUCTION_ITEM_LOT> _kizController;

        /// <summary>
        /// Set only by Init. Every handler changes this object in place rather than a copy.
        /// </summary>
        private PRODUCTION_ITEM _item;
        public PRODUCTION_ITEM Item { get { return _item; } }

        private readonly ToolStripMenuItem tsmiAddItem;
        private readonly ToolStripMenuItem tsmiDelItem;

        private readonly ToolStripMenuItem tsmiAddLot;
        private readonly ToolStripMenuItem tsmiDelLot;

        /// <summary>
        /// The one list instance bound to tecLots. FillLots clears and refills it in place because
        /// the grid keeps this reference, and assigning a new list would leave the grid showing the
        /// old one.
        /// </summary>
        private readonly List<PRODUCTION_ITEM_LOT> _lotView = new List<PRODUCTION_ITEM_LOT>();
        /// <summary>
        /// The owning document form. It supplies CanModify, Production (store and date) and the
        /// Controller that loads data and manages reservations.
        /// </summary>
        private ProductionForm _form;

        /// <summary>
        /// Both grids share the Insert and Delete shortcuts, but each pair of menu items only goes
        /// into its own grid's context menu in OnLoad.
        /// </summary>
        public ProductionItemForm() {
            InitializeComponent();

            _kizController = new KizController<PRODUCTION_ITEM_LOT>(this);

            tsmiAddItem = new ToolStripMenuItem("Добавить", null, OnAddItem, Keys.Insert);
            tsmiDelItem = new ToolStripMenuItem("Удалить", null, OnDelItem, Keys.Delete);

            tsmiAddLot = new ToolStripMenuItem("Добавить", null, OnAddLot, Keys.Insert);
            tsmiDelLot = new ToolStripMenuItem("Удалить", null, OnDelLot, Keys.Delete);

            tecItems.DataGridView.CellFormatting += OnCellFormatting;

            tecItems.BindingSource.CurrentChanged += OnCurrentCalculationItemChanged;

            ucScalingRatio.BeforePluginShow += OnBeforeScalingRationShow;

            tecItems.DataGridView.SelectionChanged += OnItemsSelectionChanged;

            tecLots.DataGridView.CellFormatting += OnLotCellFormatting;
            tecLots.GridCellEndEdit += OnLotCellEndEdit;

            // Bound once here. Later refreshes go through FillLots and ResetBindings, not through
            // a new DataSource.
            tecLots.DataSource = _lotView;
            tecLots.DataGridView.SelectionChanged += OnLotsSelectionChanged;

            searchPanel.IdTable = 29;
            searchPanel.BeforePluginShow += searchPanel_BeforePluginShow;
            searchPanel.ValuesChanged += searchPanel_ValuesChanged;
        }

        /// <summary>
        /// Replaces whatever context menu items the table editors already had with this form's add
        /// and delete pairs, and allows full-row multi-selection so the delete handlers can act on
        /// several rows.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);

            tecItems.ContextMenuGrid.Items.Clear();
            tecItems.ContextMenuGrid.Items.AddRange(new ToolStripItem[] { tsmiAddItem, tsmiDelItem });
            tecItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecItems.DataGridView.MultiSelect = true;
            tecItems.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;

            tecLots.ContextMenuGrid.Items.Clear();
            tecLots.ContextMenuGrid.Items.AddRange(new ToolStripItem[] { tsmiAddLot, tsmiDelLot });
            tecLots.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecLots.DataGridView.MultiSelect = true;
            tecLots.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;

            // The presenter wraps tecLots so the search panel can show its results in the lot
            // grid.
            searchPanel.KizPresenter = new KizPresenter(tecLots);
        }

        /// <summary>
        /// While the search panel reports a scan in progress, the keystrokes are not treated as
        /// shortcuts, so scanner input cannot fire Insert, Delete or F6. The F6 test masks off the
        /// modifiers, so Shift+F6 also opens the marking-code dialog.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            if (searchPanel.IsScanned) return false;
            if ((keyData & Keys.KeyCode) == Keys.F6) {
                searchPanel.ShowKiz();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// The quantity box switches to weight formatting for weighed goods and to whole numbers
        /// otherwise, and it does so before Object2Control writes the value.
        /// </summary>
        public void Init(PRODUCTION_ITEM item, ProductionForm form) {
            _item = item;
            _form = form;
            nbQTY.Behavior.Settings = item.IsWeight ? NumericBehaviorSettings.Weight : NumericBehaviorSettings.N0;
            Object2Control();
            SetControlState();
        }

        /// <summary>
        /// Copies the item into the controls. The scaling ratio handler is detached while Id is
        /// set, so loading the value cannot be mistaken for a user change that would trigger a
        /// recalculation.
        /// </summary>
        private void Object2Control() {
            lGoodsName.Text = _item.Code + "\r\n" + _item.Name + "\r\n" + _item.Producer + "\r\n" + _item.Country;
            nbQTY.Value = _item.Quantity;
            ucScalingRatio.ValueChanged -= ucScalingRatio_ValueChanged;
            ucScalingRatio.Id = _item.IdScalingRatio;
            ucScalingRatio.ValueChanged += ucScalingRatio_ValueChanged;
            nbBestBeforeDays.Value = _item.BestBeforeDays;
            tSeries.Text = _item.SeriesNumber;
            dtpBestBefore.Value = _item.BestBefore;
            Price2Control();
            // Setting the items DataSource last lets the CurrentChanged handler run FillLots
            // against a fully loaded item.
            tecItems.DataSource = _item.Items;
        }

        /// <summary>
        /// The three editable price boxes have their Validated handler detached around each write,
        /// so refreshing them from the item can never start another OnPriceChanged pass.
        /// </summary>
        private void Price2Control() {
            nbCost.Value = _item.Cost;
            nbTariff.Validated -= OnPriceChanged; nbTariff.Value = _item.Tariff; nbTariff.Validated += OnPriceChanged;
            nbTariffItem.Value = _item.TariffItem;
            nbAdprice.Validated -= OnPriceChanged; nbAdprice.Value = _item.AdpriceSal; nbAdprice.Validated += OnPriceChanged;
            nbVatSal.Value = _item.VatSal;
            nbPrice.Validated -= OnPriceChanged; nbPrice.Value = _item.PriceSal; nbPrice.Validated += OnPriceChanged;
            nbSumSalWOVAT.Value = _item.SumSalWOVAT;
            nbSVATSal.Value = _item.SVATSal;
            nbSum.Value = _item.SumSal;
        }

        /// <summary>
        /// Derived values (cost, per-item tariff, VAT, sums, shelf life) are always disabled. The
        /// series box is editable only when the controller allows manual series entry and the
        /// document can be modified.
        /// </summary>
        private void SetControlState() {
            var canModify = _form.CanModify;
            nbQTY.Enabled = canModify;
            ucScalingRatio.Enabled = canModify;

            nbCost.Enabled = false;

            nbTariff.Enabled = canModify;
            nbAdprice.Enabled = canModify;
            nbPrice.Enabled = canModify; 

            nbTariffItem.Enabled = false;
            nbVatSal.Enabled = false;

            searchPanel.KizEnabled = canModify;

            nbSumSalWOVAT.Enabled = false;
            nbSVATSal.Enabled = false;
            nbSum.Enabled = false;

            nbBestBeforeDays.Enabled = false;
            tSeries.Enabled = _form.Controller.IsManualEntryOfProductSeries ? canModify : false;
            dtpBestBefore.Enabled = false;
            bOK.Enabled = canModify;
            searchPanel.Enabled = canModify;

            UpdateItemsContextMenuState();
            UpdateLotsContextMenuState();
        }

        private void bOK_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void bCancel_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Recalculates only on a real change. For example, leaving the box at 5 when the item
        /// already holds 5 does nothing.
        /// </summary>
        private void nbQTY_Validated(object sender, EventArgs e) {
            if (_item.Quantity == nbQTY.Value) return;

            _item.Quantity = nbQTY.Value;
            OnCalculate(_item, new CalculateItemArgs(true, true, false));
            tecItems.BindingSource.ResetBindings(false);
        }

        private void tSeries_Validated(object sender, EventArgs e) {
            if (_item.SeriesNumber == tSeries.Text) return;
            _item.SeriesNumber = tSeries.Text;            
        }

        /// <summary>
        /// With no ratio selected, the text becomes empty and both numerator and denominator become
        /// 0 before the recalculation.
        /// </summary>
        private void ucScalingRatio_ValueChanged(object sender, EventArgs e) {
            if (_item.IdScalingRatio == ucScalingRatio.Id) return;

            _item.IdScalingRatio = ucScalingRatio.Id;
            _item.ScalingRatio = ucScalingRatio.Value != null ? ucScalingRatio.Value.Text : string.Empty;
            _item.Numerator = ucScalingRatio.ScalingRatio != null ? ucScalingRatio.ScalingRatio.NUMERATOR : 0;
            _item.Denominator = ucScalingRatio.ScalingRatio != null ? ucScalingRatio.ScalingRatio.DENOMINATOR : 0;

            OnCalculate(_item, new CalculateItemArgs(true, true, false));
            tecItems.BindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Backing delegate for Calculate. The explicit add and remove combine handlers into this
        /// field, so OnCalculate can call them all at once.
        /// </summary>
        private Action<PRODUCTION_ITEM, CalculateItemArgs> _calculate;
        public event Action<PRODUCTION_ITEM, CalculateItemArgs> Calculate {
            add { _calculate = (Action<PRODUCTION_ITEM, CalculateItemArgs>)Delegate.Combine(_calculate, value); }
            remove { _calculate = (Action<PRODUCTION_ITEM, CalculateItemArgs>)Delegate.Remove(_calculate, value); }
        }

        /// <summary>
        /// With no subscriber, nothing is recalculated and the price boxes are not refreshed
        /// either. Otherwise the handlers update the item and Price2Control shows the new figures.
        /// </summary>
        private void OnCalculate(PRODUCTION_ITEM item, CalculateItemArgs args) {
            if (_calculate == null) return;
            _calculate(item, args);
            Price2Control();
        }

        /// <summary>
        /// Shared Validated handler for markup, price and tariff. An unchanged value returns early;
        /// otherwise only the field of the box that fired is written. For example, changing the
        /// price from 10.00 to 12.00 sets PriceSal and passes flags (false, false, true), while a
        /// markup or tariff change passes (false, true, false).
        /// </summary>
        private void OnPriceChanged(object sender, EventArgs e) {
            if (sender == nbAdprice && nbAdprice.Value == _item.AdpriceSal)
                return;

            if (sender == nbPrice && nbPrice.Value == _item.PriceSal)
                return;

            if (sender == nbTariff && nbTariff.Value == _item.Tariff)
                return;

            if (sender == nbAdprice)
                _item.AdpriceSal = nbAdprice.Value;

            if (sender == nbPrice)
                _item.PriceSal = nbPrice.Value;

            if (sender == nbTariff)
                _item.Tariff = nbTariff.Value;

            OnCalculate(_item, new CalculateItemArgs(false,
                (sender == nbAdprice || sender == nbTariff),
                (sender == nbPrice)));
            Price2Control();
        }

        /// <summary>
        /// With KeyPreview on, Escape reaches the form first and cancels the dialog, unless a child
        /// control has already handled it.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e) {
            base.OnKeyDown(e);
            if (e.Handled) return;
            if (e.KeyData == Keys.Escape) {
                e.SuppressKeyPress = true;
                bCancel_Click(bCancel, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gives the unit picker the goods id, so it offers ratios for this product.
        /// </summary>
        private void OnBeforeScalingRationShow(object sender, ScalingRatioCancelEventArgs e) {
            e.IdGoods = _item.IdGoods;
        }

        /// <summary>
        /// Styles the lot and production quantity columns by the row's IsWeight flag. The row comes
        /// from the binding source by index, so it matches the grid's row order.
        /// </summary>
        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
            var item = (PRODUCTION_CALCULATION_CARD_ITEM)tecItems.BindingSource[e.RowIndex];
            DataGridViewNumericCell2.SetWeightStyle("QuantityLot", item.IsWeight, sender, e);
            DataGridViewNumericCell2.SetWeightStyle("QuantityProd", item.IsWeight, sender, e);
        }

        private void OnLotCellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
            var lot = (PRODUCTION_ITEM_LOT)tecLots.BindingSource[e.RowIndex];
            DataGridViewNumericCell2.SetWeightStyle("Quantity", lot.IsWeight, sender, e);
            DataGridViewNumericCell2.SetWeightStyle("QuantityRem", lot.IsWeight, sender, e);
        }

        /// <summary>
        /// Components can be added or removed only for an individual recipe on a modifiable
        /// document. Deleting also needs at least one selected row.
        /// </summary>
        private void UpdateItemsContextMenuState() {
            tsmiAddItem.Enabled = _form.CanModify && _item.IsIndividualRecipe;
            tsmiDelItem.Enabled = _form.CanModify && _item.IsIndividualRecipe && tecItems.DataGridView.SelectedRows.Count > 0;
        }

        private PRODUCTION_CALCULATION_CARD_ITEM CurrentCalculationCard {
            get { return (PRODUCTION_CALCULATION_CARD_ITEM)tecItems.BindingSource.Current; }
        }

        /// <summary>
        /// Adding lots needs a current component, because the lot search is filtered by it.
        /// </summary>
        private void UpdateLotsContextMenuState() {
            tsmiAddLot.Enabled = _form.CanModify && CurrentCalculationCard != null;
            tsmiDelLot.Enabled = _form.CanModify && tecLots.DataGridView.SelectedRows.Count > 0;
        }

        private void OnItemsSelectionChanged(object sender, EventArgs e) {
            UpdateItemsContextMenuState();
        }

        private void OnLotsSelectionChanged(object sender, EventArgs e) {
            UpdateLotsContextMenuState();
        }

        /// <summary>
        /// Order matters here: the lot list is refilled before the grid is reset, and only then is
        /// the Add Lot state recomputed, since it depends on the new current component.
        /// </summary>
        private void OnCurrentCalculationItemChanged(object sender, EventArgs e) {
            UpdateItemsContextMenuState();
            FillLots();
            tecLots.BindingSource.ResetBindings(false);
            UpdateLotsContextMenuState();
        }

        /// <summary>
        /// With no current component the lot view stays empty. Binding is suspended while the list
        /// changes, and the finally block resumes it even if the filter throws, so the grid cannot
        /// stay frozen.
        /// </summary>
        private void FillLots() {
            var card = CurrentCalculationCard;
            tecLots.BindingSource.SuspendBinding();
            try {
                _lotView.Clear();
                if (card != null)
                    _lotView.AddRange(_item.Lots.Where(lot => _item.IsLotAppliesToCalculationCardItem(lot, card)));
            }
            finally {
                tecLots.BindingSource.ResumeBinding();
            }
        }

        /// <summary>
        /// Each selection in the goods picker adds the chosen rows through AddItems. Bind is raised
        /// afterwards so KIZ listeners can rebind.
        /// </summary>
        private void OnAddItem(object sender, EventArgs e) {
            using (var wrapper = new GoodsSelectWrapper()) {
                wrapper.Plugin.Pinnable = true;
                wrapper.Selected += (selectWrapper, selectedWrapperSelectedArgs) => {
                    var goods = new List<DataRowItem>();
                    var grid = ((GoodsSelectWrapper) selectWrapper).Plugin.Grid(0);
                    foreach (var row in grid.SelectedRows())
                        goods.Add(new DataRowItem(grid, row));
                    AddItems(goods);
                };
                wrapper.Show();
            }
            OnBind(EventArgs.Empty);
        }

        /// <summary>
        /// Goods already present by IdGoods are skipped without a dialog, and the rest are added
        /// only when their add dialog returns OK. For example, picking 3 goods with one already
        /// listed opens at most 2 dialogs. Reservations are then refreshed for the whole item
        /// before the prices are recalculated.
        /// </summary>
        private void AddItems(List<DataRowItem> goods) {
            foreach (var good in goods) {
                var item = _form.Controller.LoadProductionCalculationCardItem(good.Id, _item.IdGoodsGlobal);
                if (_item.Items.Exists(i => i.IdGoods == item.IdGoods))
                    continue;
                using (var form = new ProductionItemAddForm()) {
                    form.Init(item);
                    var dlgResult = form.ShowDialog();
                    if (dlgResult == DialogResult.OK)
                        _item.Items.Add(item);
                }
            }
            _form.Controller.UpdReserve(_item);
            
            tecItems.BindingSource.ResetBindings(false);
            OnCalculate(_item, new CalculateItemArgs(true, true, false));

            FillLots();
            tecLots.BindingSource.ResetBindings(false);
            tecItems.BindingSource.ResetCurrentItem();
        }

        /// <summary>
        /// Opens the stock search with empty text. searchPanel_BeforePluginShow decides whether the
        /// search may appear, and the picks come back through searchPanel_ValuesChanged.
        /// </summary>
        private void OnAddLot(object sender, EventArgs e) {
            searchPanel.ShowPlugin(SearchType.Silent, String.Empty);
        }

        /// <summary>
        /// An edited lot is reserved again, both grids' current rows are redrawn, and the prices
        /// are recalculated.
        /// </summary>
        private void OnLotCellEndEdit(object sender, DataGridViewCellEventArgs e) {
            var lot = (PRODUCTION_ITEM_LOT)tecLots.BindingSource[e.RowIndex];
            _form.Controller.UpdReserve(_item, lot);
            tecItems.BindingSource.ResetCurrentItem();
            tecLots.BindingSource.ResetCurrentItem();
            OnCalculate(_item, new CalculateItemArgs(false, true, false));
        }

        /// <summary>
        /// The selection is copied with ToArray first, because the lazy GetSelectedItems reads
        /// SelectedRows, which changes as the bound lists shrink. Each component's matching lots
        /// are removed and unreserved before the component itself.
        /// </summary>
        private void OnDelItem(object sender, EventArgs e) {
            var items = GetSelectedItems().ToArray();
            foreach (var item in items) {
                var lots = _item.Lots.Where(x => _item.IsLotAppliesToCalculationCardItem(x, item)).ToArray();
                foreach (var lot in lots) {
                    _item.Lots.Remove(lot);
                    _form.Controller.DelReserve(_item, lot);
                }
                _item.Items.Remove(item);
                _form.Controller.DelReserve(_item);
            }
            tecItems.BindingSource.ResetBindings(false);
            FillLots();
            tecLots.BindingSource.ResetBindings(false);
            tecItems.BindingSource.ResetCurrentItem();
            OnCalculate(_item, new CalculateItemArgs(false, true, false));
        }

        /// <summary>
        /// Deferred, so nothing is read until the caller enumerates.
        /// </summary>
        private IEnumerable<PRODUCTION_CALCULATION_CARD_ITEM> GetSelectedItems() {
            foreach (DataGridViewRow row in tecItems.DataGridView.SelectedRows)
                yield return (PRODUCTION_CALCULATION_CARD_ITEM)row.DataBoundItem;
        }

        /// <summary>
        /// The selection is copied before removal, for the same reason as in OnDelItem. Afterwards
        /// the lot view is rebuilt and the menu state rechecked, since the selection may now be
        /// empty.
        /// </summary>
        private void OnDelLot(object sender, EventArgs e) {
            var lots = GetSelectedLots().ToArray();
            foreach (var lot in lots) {
                _item.Lots.Remove(lot);
                _form.Controller.DelReserve(_item, lot);
            }
            FillLots();
            tecLots.BindingSource.ResetBindings(false);
            tecItems.BindingSource.ResetCurrentItem();
            OnCalculate(_item, new CalculateItemArgs(false, true, false));

            UpdateLotsContextMenuState();
        }

        private IEnumerable<PRODUCTION_ITEM_LOT> GetSelectedLots() {
            foreach (DataGridViewRow row in tecLots.DataGridView.SelectedRows)
                yield return (PRODUCTION_ITEM_LOT)row.DataBoundItem;
        }

        /// <summary>
        /// Cancels the search when the document is read-only, when no store is set (IdStore 0), or
        /// when no component is current. Otherwise it limits stock to the document's store and date
        /// and to the current component's goods, unit and analog setting, and allows several lots
        /// to be picked.
        /// </summary>
        private void searchPanel_BeforePluginShow(object sender, BeforePluginShowEventArgs e) {
            if (!_form.CanModify) {
                e.Cancel = true;
                return;
            }

            if (_form.Production.IdStore == 0) {
                e.Cancel = true;
                return;
            }

            var calculationCardItem = CurrentCalculationCard;

            if (calculationCardItem == null) {
                e.Cancel = true;
                return;
            }

            var wrapper = (StockSelectWrapper)e.PluginWrapper;

            wrapper.StockFilter.StoreId = _form.Production.IdStore;
            wrapper.StockFilter.DocumentType = 29;
            wrapper.StockFilter.DocDate = _form.Production.Date;
            wrapper.StockFilter.StoreTypeCheckMode = 1;
            wrapper.StockFilter.StoreEnabled = false;
            wrapper.StockFilter.CalculationCardItem = new CalculationCardItem {
                IdGoods = calculationCardItem.IdGoods,
                IdScalingRatio = calculationCardItem.IdScalingRatio,
                CanConcurAnalog = calculationCardItem.CanConcurAnalog
            };
            wrapper.StockFilter.StockFilterDocumentType = StockFilterDocumentType.Production;
			wrapper.StockFilter.IdDocumentGlobal = _item.IdProductionItemGlobal;

            wrapper.MultiSelect = true;
        }

        /// <summary>
        /// Merges the lots into the item's full Lots list, not into the filtered view. The view is
        /// then refilled, and the newly added rows are selected in the lot grid before
        /// recalculating.
        /// </summary>
        private void AddItems(List<PRODUCTION_ITEM_LOT> lots) {
            AddItemsHelper<PRODUCTION_ITEM_LOT> helper = new AddItemsHelperLot(this);
            List<PRODUCTION_ITEM_LOT> newItems;
            helper.AddItems(_item.Lots, lots, out newItems);
            FillLots();
            tecLots.BindingSource.ResetBindings(false);
            tecItems.BindingSource.ResetCurrentItem();

            ralraRexSearchPanel.SelectItems(tecLots, newItems);

            OnCalculate(_item, new CalculateItemArgs(false, true, false));
            UpdateLotsContextMenuState();
        }

        /// <summary>
        /// Each picked lot is loaded for the current component's goods, so a component must be
        /// current. Marking codes from the event are attached only after the lots have been added.
        /// </summary>
        private void searchPanel_ValuesChanged(object sender, ValuesChangedEventArgs e) {
                var lots = new List<PRODUCTION_ITEM_LOT>();
                foreach (var lot in e.Lots)
                    lots.Add(_form.Controller.LoadLot(_item.IdProductionItemGlobal, CurrentCalculationCard.IdGoods, lot.Guid));
                AddItems(lots);
                _kizController.Attach(e.Kiz);
        }

        #region IKizView implementation
        /// <summary>
        /// Raised after goods are added through the picker.
        /// </summary>
        public event EventHandler Bind;

        /// <summary>
        /// The handler is copied into a local first, so one removed between the null check and the
        /// call cannot be invoked as null.
        /// </summary>
        private void OnBind(EventArgs e) {
            var bindHandler = Bind;
            if (bindHandler != null)
                bindHandler(this, e);
        }

        Control IKizView<PRODUCTION_ITEM_LOT>.BarcodeView {
            get { return searchPanel.BarcodeControl; }
        }

        /// <summary>
        /// Exposes every lot of the item, not only the filtered _lotView, to the KIZ controller.
        /// </summary>
        IList<PRODUCTION_ITEM_LOT> IKizView<PRODUCTION_ITEM_LOT>.Items {
            get { return _item.Lots; }
        }

        TableEditorControl IKizView<PRODUCTION_ITEM_LOT>.ItemsView {
            get { return tecLots; }
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Stays null unless the designer adds components. Dispose checks for null before disposing
        /// it.
        /// </summary>
        private IContainer components = null;

        private Panel panel1;
        private Button bCancel;
        private Button bOK;
        private Panel panel2;
        private TableEditorControl tecItems;
        private ralraRexNumericBox nbQTY;
        private Label lGoodsName;
        private Label label3;
        private Label label1;
        private ucScalingRatioSelect ucScalingRatio;
        private Label label2;
        private ralraRexNumericBox nbTariffItem;
        private Label label6;
        private ralraRexNumericBox nbPrice;
        private Label label5;
        private ralraRexNumericBox nbCost;
        private Label label4;
        private ralraRexNumericBox nbAdprice;
        private Label label7;
        private ralraRexNumericBox nbSum;
        private Label label8;
        private ralraRexNumericBox nbBestBeforeDays;
        private Label label10;
        private Label label9;
        private TextBox tSeries;
        private DateControl dtpBestBefore;
        private Panel panel3;
        private TableEditorControl tecLots;
        private SplitContainer splitContainer1;
        private ralraRexSearchPanel searchPanel;
        private Label label11;
        private ralraRexNumericBox nbVatSal;
        private Label label13;
        private ralraRexNumericBox nbSumSalWOVAT;
        private Label label12;
        private ralraRexNumericBox nbSVATSal;
        private Label label14;
        private ralraRexNumericBox nbTariff;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a top panel with the goods label and price boxes, a bottom panel with
        /// series and shelf life, the OK and Cancel bar, and a horizontal splitter holding the
        /// component grid above and the search panel with the lot grid below. The lower pane is
        /// fixed, so resizing the window grows the component grid. The Validated handlers wired
        /// here are the ones Price2Control detaches and reattaches.
        /// </summary>
        private void InitializeComponent() {
            this.panel1 = new Panel();
            this.bCancel = new Button();
            this.bOK = new Button();
            this.panel2 = new Panel();
            this.label14 = new Label();
            this.nbTariff = new ralraRexNumericBox();
            this.label13 = new Label();
            this.nbSumSalWOVAT = new ralraRexNumericBox();
            this.label12 = new Label();
            this.nbSVATSal = new ralraRexNumericBox();
            this.label11 = new Label();
            this.nbVatSal = new ralraRexNumericBox();
            this.label7 = new Label();
            this.nbSum = new ralraRexNumericBox();
            this.label6 = new Label();
            this.nbPrice = new ralraRexNumericBox();
            this.label5 = new Label();
            this.nbCost = new ralraRexNumericBox();
            this.label4 = new Label();
            this.nbAdprice = new ralraRexNumericBox();
            this.label2 = new Label();
            this.nbTariffItem = new ralraRexNumericBox();
            this.label1 = new Label();
            this.ucScalingRatio = new ucScalingRatioSelect();
            this.label3 = new Label();
            this.nbQTY = new ralraRexNumericBox();
            this.lGoodsName = new Label();
            this.label10 = new Label();
            this.label9 = new Label();
            this.tSeries = new TextBox();
            this.label8 = new Label();
            this.panel3 = new Panel();
            this.dtpBestBefore = new DateControl();
            this.nbBestBeforeDays = new ralraRexNumericBox();
            this.tecItems = new TableEditorControl();
            this.tecLots = new TableEditorControl();
            this.splitContainer1 = new SplitContainer();
            this.searchPanel = new ralraRexSearchPanel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.bCancel);
            this.panel1.Controls.Add(this.bOK);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 456);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(590, 30);
            this.panel1.TabIndex = 3;
            // 
            // bCancel
            // 
            this.bCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bCancel.Location = new Point(503, 4);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new Size(75, 23);
            this.bCancel.TabIndex = 1;
            this.bCancel.Text = "Отмена";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new EventHandler(this.bCancel_Click);
            // 
            // bOK
            // 
            this.bOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bOK.Location = new Point(422, 4);
            this.bOK.Name = "bOK";
            this.bOK.Size = new Size(75, 23);
            this.bOK.TabIndex = 0;
            this.bOK.Text = "ОК";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new EventHandler(this.bOK_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.nbTariff);
            this.panel2.Controls.Add(this.nbSumSalWOVAT);
            this.panel2.Controls.Add(this.nbSVATSal);
            this.panel2.Controls.Add(this.nbVatSal);
            this.panel2.Controls.Add(this.nbSum);
            this.panel2.Controls.Add(this.nbPrice);
            this.panel2.Controls.Add(this.nbCost);
            this.panel2.Controls.Add(this.nbAdprice);
            this.panel2.Controls.Add(this.nbTariffItem);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.ucScalingRatio);
            this.panel2.Controls.Add(this.nbQTY);
            this.panel2.Controls.Add(this.lGoodsName);
            this.panel2.Controls.Add(this.label14);
            this.panel2.Controls.Add(this.label11);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label13);
            this.panel2.Controls.Add(this.label12);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(590, 172);
            this.panel2.TabIndex = 0;
            // 
            // label14
            // 
            this.label14.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label14.AutoSize = true;
            this.label14.Location = new Point(39, 90);
            this.label14.Name = "label14";
            this.label14.Size = new Size(76, 13);
            this.label14.TabIndex = 5;
            this.label14.Text = "Тариф на ед.:";
            // 
            // nbTariff
            // 
            this.nbTariff.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.nbTariff.DecimalPlaces = 2;
            this.nbTariff.DecimalSeparator = '.';
            this.nbTariff.Location = new Point(29, 106);
            this.nbTariff.MaxLength = 18;
            this.nbTariff.Name = "nbTariff";
            this.nbTariff.Positive = false;
            this.nbTariff.Size = new Size(86, 20);
            this.nbTariff.TabIndex = 6;
            this.nbTariff.Text = "0.00";
            this.nbTariff.TextAlign = HorizontalAlignment.Right;
            this.nbTariff.ThousandSeparator = ' ';
            this.nbTariff.TypingMode = default(TypingMode);
            this.nbTariff.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            this.nbTariff.Validated += new EventHandler(this.OnPriceChanged);
            // 
            // label13
            // 
            this.label13.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label13.AutoSize = true;
            this.label13.Location = new Point(347, 129);
            this.label13.Name = "label13";
            this.label13.Size = new Size(44, 13);
            this.label13.TabIndex = 17;
            this.label13.Text = "Сумма:";
            // 
            // nbSumSalWOVAT
            // 
            this.nbSumSalWOVAT.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.nbSumSalWOVAT.DecimalPlaces = 2;
            this.nbSumSalWOVAT.DecimalSeparator = '.';
            this.nbSumSalWOVAT.Location = new Point(305, 145);
            this.nbSumSalWOVAT.MaxLength = 18;
            this.nbSumSalWOVAT.Name = "nbSumSalWOVAT";
            this.nbSumSalWOVAT.Positive = true;
            this.nbSumSalWOVAT.ReadOnly = true;
            this.nbSumSalWOVAT.Size = new Size(86, 20);
            this.nbSumSalWOVAT.TabIndex = 18;
            this.nbSumSalWOVAT.Text = "0.00";
            this.nbSumSalWOVAT.TextAlign = HorizontalAlignment.Right;
            this.nbSumSalWOVAT.ThousandSeparator = ' ';
            this.nbSumSalWOVAT.TypingMode = default(TypingMode);
            this.nbSumSalWOVAT.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // label12
            // 
            this.label12.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label12.AutoSize = true;
            this.label12.Location = new Point(412, 129);
            this.label12.Name = "label12";
            this.label12.Size = new Size(71, 13);
            this.label12.TabIndex = 19;
            this.label12.Text = "Сумма НДС:";
            // 
            // nbSVATSal
            // 
            this.nbSVATSal.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.nbSVATSal.DecimalPlaces = 2;
            this.nbSVATSal.DecimalSeparator = '.';
            this.nbSVATSal.Location = new Point(397, 145);
            this.nbSVATSal.MaxLength = 18;
            this.nbSVATSal.Name = "nbSVATSal";
            this.nbSVATSal.Positive = true;
            this.nbSVATSal.ReadOnly = true;
            this.nbSVATSal.Size = new Size(86, 20);
            this.nbSVATSal.TabIndex = 20;
            this.nbSVATSal.Text = "0.00";
            this.nbSVATSal.TextAlign = HorizontalAlignment.Right;
            this.nbSVATSal.ThousandSeparator = ' ';
            this.nbSVATSal.TypingMode = default(TypingMode);
            this.nbSVATSal.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // label11
            // 
            this.label11.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label11.AutoSize = true;
            this.label11.Location = new Point(410, 90);
            this.label11.Name = "label11";
            this.label11.Size = new Size(73, 13);
            this.label11.TabIndex = 13;
            this.label11.Text = "Ставка НДС:";
            // 
            // nbVatSal
            // 
            this.nbVatSal.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.nbVatSal.DecimalPlaces = 2;
            this.nbVatSal.DecimalSeparator = '.';
            this.nbVatSal.Location = new Point(397, 106);
            this.nbVatSal.MaxLength = 18;
            this.nbVatSal.Name = "nbVatSal";
            this.nbVatSal.Positive = true;
            this.nbVatSal.ReadOnly = true;
            this.nbVatSal.Size = new Size(86, 20);
            this.nbVatSal.TabIndex = 14;
            this.nbVatSal.Text = "0.00";
            this.nbVatSal.TextAlign = HorizontalAlignment.Right;
            this.nbVatSal.ThousandSeparator = ' ';
            this.nbVatSal.TypingMode = default(TypingMode);
            this.nbVatSal.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // label7
            // 
            this.label7.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label7.AutoSize = true;
            this.label7.Location = new Point(495, 129);
            this.label7.Name = "label7";
            this.label7.Size = new Size(80, 13);
            this.label7.TabIndex = 21;
            this.label7.Text = "Сумма с НДС:";
            // 
            // nbSum
            // 
            this.nbSum.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.nbSum.DecimalPlaces = 2;
            this.nbSum.DecimalSeparator = '.';
            this.nbSum.Location = new Point(489, 145);
            this.nbSum.MaxLength = 18;
            this.nbSum.Name = "nbSum";
            this.nbSum.Positive = true;
            this.nbSum.ReadOnly = true;
            this.nbSum.Size = new Size(86, 20);
            this.nbSum.TabIndex = 22;
            this.nbSum.Text = "0.00";
            this.nbSum.TextAlign = HorizontalAlignment.Right;
            this.nbSum.ThousandSeparator = ' ';
            this.nbSum.TypingMode = default(TypingMode);
            this.nbSum.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // label6
            // 
            this.label6.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label6.AutoSize = true;
            this.label6.Location = new Point(539, 90);
            this.label6.Name = "label6";
            this.label6.Size = new Size(36, 13);
            this.label6.TabIndex = 15;
            this.label6.Text = "Цена:";
            // 
            // nbPrice
            // 
            this.nbPrice.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.nbPrice.DecimalPlaces = 2;
            this.nbPrice.DecimalSeparator = '.';
            this.nbPrice.Location = new Point(489, 106);
            this.nbPrice.MaxLength = 18;
            this.nbPrice.Name = "nbPrice";
            this.nbPrice.Positive = true;
            this.nbPrice.Size = new Size(86, 20);
            this.nbPrice.TabIndex = 16;
            this.nbPrice.Text = "0.00";
            this.nbPrice.TextAlign = HorizontalAlignment.Right;
            this.nbPrice.ThousandSeparator = ' ';
            this.nbPrice.TypingMode = default(TypingMode);
            this.nbPrice.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            this.nbPrice.Validated += new EventHandler(this.OnPriceChanged);
            // 
            // label5
            // 
            this.label5.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label5.AutoSize = true;
            this.label5.Location = new Point(121, 90);
            this.label5.Name = "label5";
            this.label5.Size = new Size(89, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Себестоимость:";
            // 
            // nbCost
            // 
            this.nbCost.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.nbCost.DecimalPlaces = 2;
            this.nbCost.DecimalSeparator = '.';
            this.nbCost.Location = new Point(121, 106);
            this.nbCost.MaxLength = 18;
            this.nbCost.Name = "nbCost";
            this.nbCost.Positive = true;
            this.nbCost.ReadOnly = true;
            this.nbCost.Size = new Size(86, 20);
            this.nbCost.TabIndex = 8;
            this.nbCost.Text = "0.00";
            this.nbCost.TextAlign = HorizontalAlignment.Right;
            this.nbCost.ThousandSeparator = ' ';
            this.nbCost.TypingMode = default(TypingMode);
            this.nbCost.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // label4
            // 
            this.label4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(326, 90);
            this.label4.Name = "label4";
            this.label4.Size = new Size(65, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Наценка,%:";
            // 
            // nbAdprice
            // 
            this.nbAdprice.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.nbAdprice.DecimalPlaces = 2;
            this.nbAdprice.DecimalSeparator = '.';
            this.nbAdprice.Location = new Point(305, 106);
            this.nbAdprice.MaxLength = 18;
            this.nbAdprice.Name = "nbAdprice";
            this.nbAdprice.Positive = true;
            this.nbAdprice.Size = new Size(86, 20);
            this.nbAdprice.TabIndex = 12;
            this.nbAdprice.Text = "0.00";
            this.nbAdprice.TextAlign = HorizontalAlignment.Right;
            this.nbAdprice.ThousandSeparator = ' ';
            this.nbAdprice.TypingMode = default(TypingMode);
            this.nbAdprice.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            this.nbAdprice.Validated += new EventHandler(this.OnPriceChanged);
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(256, 90);
            this.label2.Name = "label2";
            this.label2.Size = new Size(43, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Тариф:";
            // 
            // nbTariffItem
            // 
            this.nbTariffItem.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.nbTariffItem.DecimalPlaces = 2;
            this.nbTariffItem.DecimalSeparator = '.';
            this.nbTariffItem.Location = new Point(213, 106);
            this.nbTariffItem.MaxLength = 18;
            this.nbTariffItem.Name = "nbTariffItem";
            this.nbTariffItem.Positive = true;
            this.nbTariffItem.ReadOnly = true;
            this.nbTariffItem.Size = new Size(86, 20);
            this.nbTariffItem.TabIndex = 10;
            this.nbTariffItem.Text = "0.00";
            this.nbTariffItem.TextAlign = HorizontalAlignment.Right;
            this.nbTariffItem.ThousandSeparator = ' ';
            this.nbTariffItem.TypingMode = default(TypingMode);
            this.nbTariffItem.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(523, 50);
            this.label1.Name = "label1";
            this.label1.Size = new Size(52, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Ед. изм.:";
            // 
            // ucScalingRatio
            // 
            this.ucScalingRatio.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ucScalingRatio.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucScalingRatio.ELikeTextOption = default(ELikeTextOption);
            this.ucScalingRatio.FocusAfterSelectEntity = true;
            this.ucScalingRatio.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic);
            this.ucScalingRatio.Location = new Point(434, 67);
            this.ucScalingRatio.MaxLength = 18;
            this.ucScalingRatio.Name = "ucScalingRatio";
            this.ucScalingRatio.PluginMnemocode = "SCALING_RATIO";
            this.ucScalingRatio.SelectNextControlAfterSelectEntity = false;
            this.ucScalingRatio.Size = new Size(141, 20);
            this.ucScalingRatio.TabIndex = 4;
            this.ucScalingRatio.TextAlign = HorizontalAlignment.Right;
            this.ucScalingRatio.UseEnterToOpenPlugin = true;
            this.ucScalingRatio.UseSpaceToOpenPlugin = true;
            this.ucScalingRatio.ValueChanged += new EventHandler(this.ucScalingRatio_ValueChanged);
            // 
            // label3
            // 
            this.label3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(531, 11);
            this.label3.Name = "label3";
            this.label3.Size = new Size(44, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Кол-во:";
            // 
            // nbQTY
            // 
            this.nbQTY.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.nbQTY.DecimalPlaces = 0;
            this.nbQTY.DecimalSeparator = '.';
            this.nbQTY.Location = new Point(434, 27);
            this.nbQTY.MaxLength = 18;
            this.nbQTY.Name = "nbQTY";
            this.nbQTY.Positive = true;
            this.nbQTY.Size = new Size(141, 20);
            this.nbQTY.TabIndex = 2;
            this.nbQTY.Text = "0";
            this.nbQTY.TextAlign = HorizontalAlignment.Right;
            this.nbQTY.ThousandSeparator = ' ';
            this.nbQTY.TypingMode = default(TypingMode);
            this.nbQTY.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.nbQTY.Validated += new EventHandler(this.nbQTY_Validated);
            // 
            // lGoodsName
            // 
            this.lGoodsName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lGoodsName.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.lGoodsName.Location = new Point(12, 9);
            this.lGoodsName.Name = "lGoodsName";
            this.lGoodsName.Size = new Size(416, 78);
            this.lGoodsName.TabIndex = 0;
            this.lGoodsName.Text = "Товар:";
            // 
            // label10
            // 
            this.label10.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label10.AutoSize = true;
            this.label10.Location = new Point(356, 3);
            this.label10.Name = "label10";
            this.label10.Size = new Size(84, 13);
            this.label10.TabIndex = 20;
            this.label10.Text = "Срок годности:";
            // 
            // label9
            // 
            this.label9.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label9.AutoSize = true;
            this.label9.Location = new Point(146, 3);
            this.label9.Name = "label9";
            this.label9.Size = new Size(41, 13);
            this.label9.TabIndex = 18;
            this.label9.Text = "Серия:";
            // 
            // tSeries
            // 
            this.tSeries.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.tSeries.Location = new Point(149, 21);
            this.tSeries.Name = "tSeries";
            this.tSeries.Size = new Size(204, 20);
            this.tSeries.TabIndex = 17;
            this.tSeries.Validated += new EventHandler(this.tSeries_Validated);
            // 
            // label8
            // 
            this.label8.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label8.AutoSize = true;
            this.label8.Location = new Point(467, 3);
            this.label8.Name = "label8";
            this.label8.Size = new Size(111, 13);
            this.label8.TabIndex = 15;
            this.label8.Text = "Срок годности в дн.:";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dtpBestBefore);
            this.panel3.Controls.Add(this.nbBestBeforeDays);
            this.panel3.Controls.Add(this.tSeries);
            this.panel3.Controls.Add(this.label8);
            this.panel3.Controls.Add(this.label10);
            this.panel3.Controls.Add(this.label9);
            this.panel3.Dock = DockStyle.Bottom;
            this.panel3.Location = new Point(0, 409);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(590, 47);
            this.panel3.TabIndex = 2;
            // 
            // dtpBestBefore
            // 
            this.dtpBestBefore.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.dtpBestBefore.BackColor = SystemColors.Window;
            this.dtpBestBefore.Checked = true;
            this.dtpBestBefore.DefaultDay = 14;
            this.dtpBestBefore.DefaultMonth = 9;
            this.dtpBestBefore.DefaultYear = 2009;
            this.dtpBestBefore.ErrorColor = Color.Red;
            this.dtpBestBefore.InsertKeyMode = InsertKeyMode.Overwrite;
            this.dtpBestBefore.Location = new Point(359, 21);
            this.dtpBestBefore.Mask = "00/00/0000";
            this.dtpBestBefore.MaxDate = new DateTime(((long)(0)));
            this.dtpBestBefore.MinDate = new DateTime(((long)(0)));
            this.dtpBestBefore.Name = "dtpBestBefore";
            this.dtpBestBefore.NormalColor = SystemColors.Window;
            this.dtpBestBefore.ReadOnly = true;
            this.dtpBestBefore.Size = new Size(106, 20);
            this.dtpBestBefore.TabIndex = 21;
            this.dtpBestBefore.Text = "05072006";
            this.dtpBestBefore.Value = new DateTime(2006, 7, 5, 0, 0, 0, 0);
            // 
            // nbBestBeforeDays
            // 
            this.nbBestBeforeDays.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.nbBestBeforeDays.DecimalPlaces = 0;
            this.nbBestBeforeDays.DecimalSeparator = '.';
            this.nbBestBeforeDays.Location = new Point(472, 21);
            this.nbBestBeforeDays.MaxLength = 18;
            this.nbBestBeforeDays.Name = "nbBestBeforeDays";
            this.nbBestBeforeDays.Positive = true;
            this.nbBestBeforeDays.ReadOnly = true;
            this.nbBestBeforeDays.Size = new Size(106, 20);
            this.nbBestBeforeDays.TabIndex = 16;
            this.nbBestBeforeDays.Text = "0";
            this.nbBestBeforeDays.TextAlign = HorizontalAlignment.Right;
            this.nbBestBeforeDays.ThousandSeparator = ' ';
            this.nbBestBeforeDays.TypingMode = default(TypingMode);
            this.nbBestBeforeDays.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // tecItems
            // 
            this.tecItems.ColumnHeaderCharacterCasing = CharacterCasing.Normal;
            this.tecItems.DataSource = null;
            this.tecItems.Dock = DockStyle.Fill;
            this.tecItems.Location = new Point(0, 0);
            this.tecItems.Mnemocode = "STOCK_CALCULATION_CARD_ITEM";
            this.tecItems.Name = "tecItems";
            this.tecItems.ObjectList = null;
            this.tecItems.SearchingEnabled = true;
            this.tecItems.Size = new Size(590, 128);
            this.tecItems.TabIndex = 0;
            // 
            // tecLots
            // 
            this.tecLots.ColumnHeaderCharacterCasing = CharacterCasing.Normal;
            this.tecLots.DataSource = null;
            this.tecLots.Dock = DockStyle.Fill;
            this.tecLots.Location = new Point(0, 26);
            this.tecLots.Mnemocode = "PRODUCTION_ITEM_LOT";
            this.tecLots.Name = "tecLots";
            this.tecLots.ObjectList = null;
            this.tecLots.SearchingEnabled = true;
            this.tecLots.Size = new Size(590, 79);
            this.tecLots.TabIndex = 1;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.FixedPanel = FixedPanel.Panel2;
            this.splitContainer1.Location = new Point(0, 172);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.tecItems);
            this.splitContainer1.Panel2.Controls.Add(this.tecLots);
            this.splitContainer1.Panel2.Controls.Add(this.searchPanel);
            this.splitContainer1.Size = new Size(590, 237);
            this.splitContainer1.SplitterDistance = 128;
            this.splitContainer1.TabIndex = 1;
            // 
            // searchPanel
            // 
            this.searchPanel.Dock = DockStyle.Top;
            this.searchPanel.ExcludeGoodsNotForSale = false;
            this.searchPanel.Location = new Point(0, 0);
            this.searchPanel.MaximumSize = new Size(0, 26);
            this.searchPanel.MinimumSize = new Size(400, 26);
            this.searchPanel.Name = "searchPanel";
            this.searchPanel.SearchPlugin = SearchPlugin.Stock;
            this.searchPanel.ShowNotFound = true;
            this.searchPanel.Size = new Size(590, 26);
            this.searchPanel.TabIndex = 0;
            // 
            // ProductionItemForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(590, 486);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "ProductionItemForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Строка документа 'Производство'";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
