/*
 * A Windows Forms editor for one store place: a name and a description, plus two tabbed grids of
 * goods and lots that are changed directly on the edited StorePlace. Two search panels feed picked
 * goods or lots through a controller into duplicate-aware add helpers, and the grids are then
 * rebound to the items not marked Deleted. Deleting marks the selected rows Deleted, removes new
 * items from the list and keeps original items as soft-deleted entries. Scanned KIZ codes on the
 * lots tab go to a KizController, which sees this form through IKizView. Every editing path first
 * checks CanModify.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ralraRex.Client.Core.Controls;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.StockFilter.New;
using ralraRex.Dictionary.Client.StorePlace.New.Validation;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Dictionary.Client.StorePlace.New
{
    /// <summary>
    /// Форма редактирования места хранения
    /// </summary>
    public class StorePlaceForm : BaseForm, IBaseFormMethods, IKizView<StorePlaceLot>
    {
        /// <summary>
        /// Gets this form as its IKizView, so it works on the lots list, the lots grid and the lots
        /// barcode control exposed below.
        /// </summary>
        private readonly KizController<StorePlaceLot> _kizController;
        /// <summary>
        /// The four menu items are created in the constructor and put into the grid context menus
        /// only when each grid raises Load. Add and Delete on both grids use the same Insert and
        /// Delete shortcuts.
        /// </summary>
        private readonly ToolStripMenuItem _tsmiAddGoods;
        private readonly ToolStripMenuItem _tsmiDelGoods;
        private readonly ToolStripMenuItem _tsmiAddLot;
        private readonly ToolStripMenuItem _tsmiDelLot;

        /// <summary>
        /// Designer component container, released in Dispose.
        /// </summary>
        private IContainer components;
        private Label label1;
        private TextBox tbName;
        private Label label2;
        private TextBox tbDescription;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TableEditorControl tecGoods;
        private ralraRexSearchPanel spGoods;
        private TabPage tabPage2;
        private TableEditorControl tecLots;
        private ralraRexSearchPanel spLots;
        private Panel panel1;


        public StorePlaceForm()
        {
            InitializeComponent();

            // Created after InitializeComponent, so the lots panel and grid it reaches through
            // IKizView already exist.
            _kizController = new KizController<StorePlaceLot>(this);

            tecGoods.GridCellBeginEdit += OnGoodsGridCellBeginEdit;
            tecLots.GridCellBeginEdit += OnLotsGridCellBeginEdit;

            tecGoods.DataGridView.SelectionChanged += OnGoodsSelectionChanged;
            tecLots.DataGridView.SelectionChanged += OnLotsSelectionChanged;

            _tsmiAddGoods = new ToolStripMenuItem("Добавить", null, OnAddGoods, Keys.Insert);
            _tsmiDelGoods = new ToolStripMenuItem("Удалить", null, OnDeleteGoods, Keys.Delete);
            _tsmiAddLot = new ToolStripMenuItem("Добавить", null, OnAddLot, Keys.Insert);
            _tsmiDelLot = new ToolStripMenuItem("Удалить", null, OnDeleteLot, Keys.Delete);

            Load += StorePlaceForm_Load;
        }

        private void StorePlaceForm_Load(object sender, EventArgs e)
        {
            // The KIZ presenter is attached on Load rather than in the constructor.
            spLots.KizPresenter = new StorePlaceKizPresenter(tecLots);
        }

        private void OnLotsSelectionChanged(object sender, EventArgs e)
        {
            _tsmiAddLot.Enabled = CanModify;
            // Delete is enabled only when editing is allowed and at least one row is selected. Add
            // needs only the edit right.
            _tsmiDelLot.Enabled = CanModify && tecLots.DataGridView.SelectedRows.Count > 0;
        }

        private void OnGoodsSelectionChanged(object sender, EventArgs e)
        {
            _tsmiAddGoods.Enabled = CanModify;
            _tsmiDelGoods.Enabled = CanModify && tecGoods.DataGridView.SelectedRows.Count > 0;
        }

        private void OnLotsGridCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Blocks in-grid cell editing while the form is read-only.
            if (!CanModify)
            {
                e.Cancel = true;
            }
        }

        private void OnGoodsGridCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (!CanModify)
            {
                e.Cancel = true;
            }
        }

        private void OnAddGoods(object sender, EventArgs e)
        {
            // Opens the goods search plugin with an empty text query. The results come back
            // through spGoods_ValuesChanged.
            spGoods.ShowPlugin(SearchType.ByText, string.Empty);
        }

        private void OnAddLot(object sender, EventArgs e)
        {
            spLots.ShowPlugin(SearchType.ByText, string.Empty);
        }

        private void tecGoods_Load(object sender, EventArgs e)
        {
            // Replaces the grid's own context menu items with this form's Add and Delete items.
            tecGoods.ContextMenuGrid.Items.Clear();
            tecGoods.ContextMenuGrid.Items.AddRange(new ToolStripItem[] { _tsmiAddGoods, _tsmiDelGoods });

            tecGoods.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecGoods.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            tecGoods.DataGridView.MultiSelect = true;
        }

        private void tecLots_Load(object sender, EventArgs e)
        {
            tecLots.ContextMenuGrid.Items.Clear();
            tecLots.ContextMenuGrid.Items.AddRange(new ToolStripItem[] { _tsmiAddLot, _tsmiDelLot });

            tecLots.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecLots.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            tecLots.DataGridView.MultiSelect = true;
        }


        private void spLots_BeforePluginShow(object sender, BeforePluginShowEventArgs e)
        {
            // Cancelling stops the stock plugin from opening at all when the form is read-only.
            if (!CanModify)
            {
                e.Cancel = true;
                return;
            }

            var storePlace = (StorePlace)EditObject;
            var wrapper = (ralraRex.Client.Core.Store.StockSelectWrapper)e.PluginWrapper;
            // Each time before showing, the plugin is set to the ByStockInventRestore document
            // type and to multi-select.
            wrapper.StockFilter.StockFilterDocumentType =
                StockFilterDocumentType.ByStockInventRestore;
            wrapper.MultiSelect = true;

            // Remains is switched on only when e.Init is set, so it is not forced again on later
            // shows.
            if (e.Init)
            {
                wrapper.StockFilter.Remains = true;
            }
        }

        private void spLots_ValuesChanged(object sender, ValuesChangedEventArgs e)
        {
            if (!CanModify)
            {
                return;
            }
            var storePlace = (StorePlace)EditObject;

            // Turns the picked stock rows into StorePlaceLot items through the controller.
            var newLots = ((StorePlaceController)_controller).LoadLots(e.Lots);
            AddItemsHelper<StorePlaceLot> addLotItemsHelper = new StorePlaceLotAddItemsHelper();

            // Worked out before AddItems runs, because afterwards the scanned lot is already in
            // the list. It is true only for a scanned KIZ whose IdLotGlobal was not yet among the
            // lots.
            var isDuplicateKiz = e.Kiz != null && !storePlace.Lots.Exists(x => x.IdLotGlobal == e.Kiz.ID_LOT_GLOBAL);

            List<StorePlaceLot> duplicatedLots;
            // `changed` tells whether the list was modified, and duplicatedLots collects the
            // entries the helper treated as duplicates. Both are passed on to the grid refresh.
            var changed = addLotItemsHelper.AddItems(storePlace.Lots, newLots, out duplicatedLots);

            RefreshLots();

            if (changed)
            {
                ralraRexSearchPanel.RefreshGrid(this.tecLots, duplicatedLots);
            }

            // For a newly added scanned lot, attach the KIZ and then pull in every KIZ item of
            // that lot. Items whose ID_KIZ_GLOBAL is already in the lot's Kiz list are skipped.
            // For example, if three are loaded and one is already present, two are added.
            if (isDuplicateKiz)
            {
                _kizController.Attach(e.Kiz);

                var currentLot = storePlace.Lots.FirstOrDefault(x => x.IdLotGlobal == e.Kiz.ID_LOT_GLOBAL);
                if (currentLot != null)
                {
                    var kizsForScan = ((StorePlaceController)_controller).LoadKizItems(Guid.Empty, e.Kiz.ID_LOT_GLOBAL);
                    foreach (var kizItem in kizsForScan)
                    {
                        if (currentLot.Kiz.All(x => x.ID_KIZ_GLOBAL != kizItem.ID_KIZ_GLOBAL))
                        {
                            currentLot.Kiz.Add(kizItem);
                        }
                    }
                }
            }
        }

        private void RefreshLots()
        {
            StorePlace storePlace = (StorePlace)EditObject;

            // Binds a new filtered list, so soft-deleted lots stay in storePlace.Lots but are
            // hidden from the grid.
            tecLots.DataSource = storePlace.Lots.FindAll(x => !x.Deleted);
        }

        private void spGoods_BeforePluginShow(object sender, BeforePluginShowEventArgs e)
        {
            if (!CanModify)
            {
                e.Cancel = true;
                return;
            }
        }

        private void spGoods_ValuesChanged(object sender, ValuesChangedEventArgs e)
        {
            if (!CanModify)
            {
                return;
            }
            var storePlace = (StorePlace)EditObject;

            // Goods follow the lots flow, without any KIZ handling.
            var newGoods = ((StorePlaceController)_controller).LoadGoods(e.Goods);

            AddItemsHelper<StorePlaceGoods> addGoodItemsHelper = new StorePlaceGoodsAddItemsHelper();

            List<StorePlaceGoods> duplicatedGoods;
            bool changed = addGoodItemsHelper.AddItems(storePlace.Goods, newGoods, out duplicatedGoods);

            RefreshGoods();

            if (changed)
            {
                ralraRexSearchPanel.RefreshGrid(this.tecGoods, duplicatedGoods);
            }            
        }

        private void RefreshGoods()
        {
            StorePlace storePlace = (StorePlace)EditObject;

            this.tecGoods.DataSource = storePlace.Goods.FindAll(x => !x.Deleted);
        }

        private void OnDeleteLot(object sender, EventArgs e)
        {
            var storePlace = (StorePlace)EditObject;

            // DataBoundItem is the StorePlaceLot itself, because RefreshLots binds a list of those
            // objects.
            foreach (DataGridViewRow row in tecLots.DataGridView.SelectedRows)
            {
                ((StorePlaceLot)row.DataBoundItem).Deleted = true;
            }

            // Items added in this session are dropped from the list, while original ones stay
            // flagged as Deleted. For example, with three selected rows of which one is original,
            // two leave the list, one stays flagged, and none of the three are shown.
            storePlace.Lots.RemoveAll(x => !x.Original && x.Deleted);
            RefreshLots();
        }

        private void OnDeleteGoods(object sender, EventArgs e)
        {
            var storePlace = (StorePlace)EditObject;

            foreach (DataGridViewRow row in this.tecGoods.DataGridView.SelectedRows)
            {
                ((StorePlaceGoods)row.DataBoundItem).Deleted = true;
            }

            storePlace.Goods.RemoveAll(x => !x.Original && x.Deleted);
            RefreshGoods();
        }

        #region Implementation of IBaseFormMethods

        /// <summary>
        /// Reads the store place from EditObject, fills both text boxes and rebinds both grids.
        /// </summary>
        public void Object2Control(IBusinessObject editObject)
        {
            var storePlace = (StorePlace)EditObject;

            this.tbName.Text = storePlace.Name;
            this.tbDescription.Text = storePlace.Description;
            this.RefreshGoods();
            this.RefreshLots();
        }

        public void SetControlsState(bool canModify)
        {
            this.tbName.ReadOnly = !canModify;
            this.tbDescription.ReadOnly = !canModify;

            this.spGoods.Enabled = canModify;
            this.spLots.Enabled = canModify;
            // KizEnabled is set along with Enabled, so scanning follows the same edit right as the
            // search panels.
            this.spLots.KizEnabled = canModify;
        }

        public void Control2Object(IBusinessObject editObject)
        {
            // Only the name and description are copied back, because goods and lots are changed on
            // the StorePlace lists directly.
            var storePlace = (StorePlace)EditObject;

            storePlace.Name = this.tbName.Text;
            storePlace.Description = this.tbDescription.Text;
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            // Validation is handed to the controller.
            return ((StorePlaceController)_controller).ValidateObject(editObject);
        }

        public string DocumentType
        {
            get { return "Место хранения"; }
        }

        #endregion

        #region Реализация интерфейса IKizView

        Control IKizView<StorePlaceLot>.BarcodeView
        {
            get { return this.spLots.BarcodeControl; }
        }

        IList<StorePlaceLot> IKizView<StorePlaceLot>.Items
        {
            // Exposes the whole Lots list, soft-deleted entries included, unlike the grid binding.
            get { return ((StorePlace)EditObject).Lots; }
        }

        TableEditorControl IKizView<StorePlaceLot>.ItemsView
        {
            get { return tecLots; }
        }

        #endregion
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // While the lots panel is scanning, the form handles no command keys, and the base
            // form's handling is skipped too.
            if (spLots.IsScanned)
            {
                return false;
            }

            // Masking with Keys.KeyCode drops modifiers, so F6 with Shift or Ctrl also opens the
            // KIZ view.
            if ((keyData & Keys.KeyCode) == Keys.F6)
            {
                spLots.ShowKiz();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Besides its own controls, this places the inherited bottom panel and its buttons.
        /// SetChildIndex sets the docking order of the bottom panel, the header panel and the tabs.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.tbName = new TextBox();
            this.label2 = new Label();
            this.tbDescription = new TextBox();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.tecGoods = new TableEditorControl();
            this.spGoods = new ralraRexSearchPanel();
            this.tabPage2 = new TabPage();
            this.tecLots = new TableEditorControl();
            this.spLots = new ralraRexSearchPanel();
            this.panel1 = new Panel();
            this.pBottom.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new Point(683, 3);
            // 
            // bCancel
            // 
            this.bCancel.Location = new Point(758, 3);
            // 
            // bSave
            // 
            this.bSave.Location = new Point(608, 3);
            // 
            // pBottom
            // 
            this.pBottom.Location = new Point(0, 339);
            this.pBottom.Size = new Size(836, 29);
            this.pBottom.TabIndex = 2;
            // 
            // bPrev
            // 
            this.bPrev.Location = new Point(440, 3);
            // 
            // bNext
            // 
            this.bNext.Location = new Point(524, 3);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(2, 8);
            this.label1.Name = "label1";
            this.label1.Size = new Size(60, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Название:";
            // 
            // tbName
            // 
            this.tbName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbName.Location = new Point(68, 5);
            this.tbName.Name = "tbName";
            this.tbName.Size = new Size(765, 20);
            this.tbName.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(2, 34);
            this.label2.Name = "label2";
            this.label2.Size = new Size(60, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Описание:";
            // 
            // tbDescription
            // 
            this.tbDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbDescription.Location = new Point(68, 31);
            this.tbDescription.Multiline = true;
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new Size(765, 66);
            this.tbDescription.TabIndex = 3;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 100);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(836, 239);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.tecGoods);
            this.tabPage1.Controls.Add(this.spGoods);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(828, 213);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Товары";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tecGoods
            // 
            this.tecGoods.DataSource = null;
            this.tecGoods.Dock = DockStyle.Fill;
            this.tecGoods.Location = new Point(3, 29);
            this.tecGoods.Mnemocode = "STORE_PLACE_GOODS_NEW";
            this.tecGoods.Name = "tecGoods";
            this.tecGoods.ObjectList = null;
            this.tecGoods.SearchingEnabled = true;
            this.tecGoods.Size = new Size(822, 181);
            this.tecGoods.TabIndex = 1;
            this.tecGoods.Load += new EventHandler(this.tecGoods_Load);
            // 
            // spGoods
            // 
            this.spGoods.Dock = DockStyle.Top;
            this.spGoods.Location = new Point(3, 3);
            this.spGoods.MaximumSize = new Size(0, 26);
            this.spGoods.MinimumSize = new Size(400, 26);
            this.spGoods.Name = "spGoods";
            this.spGoods.SearchPlugin = SearchPlugin.Goods;
            this.spGoods.ShowNotFound = true;
            this.spGoods.Size = new Size(822, 26);
            this.spGoods.TabIndex = 0;
            this.spGoods.ValuesChanged += new EventHandler<ValuesChangedEventArgs>(this.spGoods_ValuesChanged);
            this.spGoods.BeforePluginShow += new EventHandler<BeforePluginShowEventArgs>(this.spGoods_BeforePluginShow);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tecLots);
            this.tabPage2.Controls.Add(this.spLots);
            this.tabPage2.Location = new Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(828, 213);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Партии";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tecLots
            // 
            this.tecLots.DataSource = null;
            this.tecLots.Dock = DockStyle.Fill;
            this.tecLots.Location = new Point(3, 29);
            this.tecLots.Mnemocode = "STORE_PLACE_LOTS_NEW";
            this.tecLots.Name = "tecLots";
            this.tecLots.ObjectList = null;
            this.tecLots.SearchingEnabled = true;
            this.tecLots.Size = new Size(822, 181);
            this.tecLots.TabIndex = 1;
            this.tecLots.Load += new EventHandler(this.tecLots_Load);
            // 
            // spLots
            // 
            this.spLots.Dock = DockStyle.Top;
            this.spLots.Location = new Point(3, 3);
            this.spLots.MaximumSize = new Size(0, 26);
            this.spLots.MinimumSize = new Size(400, 26);
            this.spLots.Name = "spLots";
            this.spLots.SearchPlugin = SearchPlugin.Stock;
            this.spLots.ShowNotFound = true;
            this.spLots.Size = new Size(822, 26);
            this.spLots.TabIndex = 0;
            this.spLots.ValuesChanged += new EventHandler<ValuesChangedEventArgs>(this.spLots_ValuesChanged);
            this.spLots.BeforePluginShow += new EventHandler<BeforePluginShowEventArgs>(this.spLots_BeforePluginShow);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tbDescription);
            this.panel1.Controls.Add(this.tbName);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(836, 100);
            this.panel1.TabIndex = 0;
            // 
            // StorePlaceForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(836, 368);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Name = "StorePlaceForm";
            this.Text = "StorePlaceForm";
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.pBottom.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Вспомогательный клаасс StorePlaceLotAddItemsHelper
        /// <summary>
        /// Adapts the generic add helper to lots. Items match by IdLotGlobal, and the helper tracks
        /// no quantities.
        /// </summary>
        private class StorePlaceLotAddItemsHelper : AddItemsHelper<StorePlaceLot>
        {
            protected override bool IsDuplicate(StorePlaceLot sourceItem, StorePlaceLot newItem)
            {
                // True when the two are different objects, so an item is never taken as a
                // duplicate of itself.
                var isEqualsReference = !ReferenceEquals(sourceItem, newItem);
                // Two distinct lots count as duplicates when their IdLotGlobal is equal, whatever
                // their other fields hold.
                var isQuantityDuplicate = (sourceItem.IdLotGlobal == newItem.IdLotGlobal);

                return isEqualsReference && isQuantityDuplicate;
            }

            protected override decimal GetItemQuantity(StorePlaceLot item)
            {
                // Quantity always reads as 0, and the setter below discards what it gets.
                return 0;
            }

            protected override void SetItemQuantity(StorePlaceLot item, decimal quantity)
            {
                return;
            }

            protected override ValuesChangedEventArgs ValuesChangedArgs
            {
                // This helper provides no ValuesChangedEventArgs.
                get { return null; }
            }

            protected override void CalculateItem(StorePlaceLot editingItem, StorePlaceLot newItem, EEditMode itemEditMode)
            {
                if (newItem != null)
                {
                    // When a new item is given, its QuantityRem is copied onto the item being
                    // edited.
                    editingItem.QuantityRem = newItem.QuantityRem;
                }
                // Clearing Deleted means a soft-deleted lot that is passed here again shows in the
                // grid once more.
                editingItem.Deleted = false;
            }
        }
        #endregion

        #region Вспомогательный класс StorePlaceGoodsAddItemsHelper
        /// <summary>
        /// The goods version of the lot helper, matching items by IdGoods and only clearing Deleted
        /// when it recalculates.
        /// </summary>
        private class StorePlaceGoodsAddItemsHelper : AddItemsHelper<StorePlaceGoods>
        {
            protected override bool IsDuplicate(StorePlaceGoods sourceItem, StorePlaceGoods newItem)
            {
                var isEqualsReference = !ReferenceEquals(sourceItem, newItem);
                var isQuantityDuplicate = (sourceItem.IdGoods == newItem.IdGoods);

                return isEqualsReference && isQuantityDuplicate;
            }

            protected override decimal GetItemQuantity(StorePlaceGoods item)
            {
                return 0;
            }

            protected override void SetItemQuantity(StorePlaceGoods item, decimal quantity)
            {
                return;
            }

            protected override ValuesChangedEventArgs ValuesChangedArgs
            {
                get { return null; }
            }

            protected override void CalculateItem(StorePlaceGoods editingItem, StorePlaceGoods newItem, EEditMode itemEditMode)
            {
                editingItem.Deleted = false;
            }
        }
        #endregion
    }

    /// <summary>
    /// A KIZ presenter for the lots grid.
    /// </summary>
    public class StorePlaceKizPresenter : KizPresenter
    {
        public StorePlaceKizPresenter(TableEditorControl editor)
            : base(editor)
        {
        }

        public override void Run(bool enabled)
        {
            // Always runs the base presenter with enabled set to false, whatever value is passed
            // in.
            base.Run(false);
        }
    }
}
