/*
 * Drives an editing form for a robot-warehouse "unloaded" document, whose item list in EditObject
 * is bound to the unloadItems grid. At construction the store is fixed to the first robot store,
 * and the search panel is limited to that store. Lots the user picks are turned into items by
 * RobotUnloadedItemsBL and merged into the list by AddItemsHelperUnloaded, which matches
 * duplicates by lot id. Deletion removes the selected rows from the same list. Each change ends in
 * RefreshForm, which rebinds or repaints the grid.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Client.Core.Controls;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Controls;
using ralraRex.StockRobot;
using ralraRex.Dictionary.Client.Controls;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.Client.Core.Store;

#endregion

namespace ralraRex.RobotUnloadedItems
{
    /// <summary>
    /// Форма документа роботизированного склада "Выгружено"
    /// </summary>
    public class FrmRobotUnloadedItem : BaseForm, IBaseFormMethods
    {

        private ToolStripMenuItem _tsmiAdd;
        private ToolStripMenuItem _tsmiDel;

        private IContainer components;
        private ralraRexSearchPanel searchPanel;
        private GroupBox groupBox1;
        private StoreContractor smartContractorStoreSelect;
        private GroupBox groupBox2;
        private TableEditorControl unloadItems;

        public FrmRobotUnloadedItem()
        {
            // InitializeComponent must run before Init, because Init uses the store selector that
            // it creates.
            InitializeComponent();
            Init();
            searchPanel.BeforePluginShow += searchPanel_BeforePluginShow;            
            searchPanel.ValuesChanged += searchPanel_ValuesChanged;
        }

        private ROBOT_UNLOADED Unloaded
        {
            // Throws InvalidCastException when EditObject is not a ROBOT_UNLOADED; every item
            // operation below goes through this cast.
            get { return (ROBOT_UNLOADED)EditObject; }
        }

        /// <summary>
        /// Инициализация некоторых компонентов
        /// </summary>
        private void Init()
        {
            // Both items are created here but only placed in the grid's context menu by the Load
            // handler; Insert and Delete act as their shortcuts.
            _tsmiAdd = new ToolStripMenuItem("Добавить", null, OnAddItem, Keys.Insert);
            _tsmiDel = new ToolStripMenuItem("Удалить", null, OnDeleteItems, Keys.Delete);

            // Only the first robot store is used, and the selector is then locked. When no robot
            // store exists, the user sees a message and the selector stays enabled.
            var roStores = new RobotManager().GetRobotsStores();
            if (roStores.Count > 0)
            {
                smartContractorStoreSelect.LoadByStoreId(roStores[0]);
                smartContractorStoreSelect.Enabled = false;
            }
            else
            {
                MessageBoxEx.ShowInfo("Не удалось найти настроенных роботизированных складов!");
            }
        }

        /// <summary>
        /// Контроллер документа 
        /// </summary>
        private RobotUnloadedItemsController Controller
        {
            get { return (RobotUnloadedItemsController)_controller; }
        }

        public void OnAddItem(object sender, EventArgs e)
        {
            // Only opens the stock search; the chosen lots come back through
            // searchPanel_ValuesChanged.
            searchPanel.ShowPlugin(SearchType.ItemsOnStore, string.Empty);
        }      

        /// <summary>
        /// Удаление позиций
        /// </summary>
        private void OnDeleteItems(object sender, EventArgs e)
        {
            // With nothing selected, the method returns before the grid is refreshed.
            if (unloadItems.DataGridView.SelectedRows.Count == 0)
                return;

            // Формирование списка позиций на удаление
            var delItems = new List<ROBOT_UNLOADED_ITEM>();
            // Rows are gathered into a separate list first so that SelectedRows is not read while
            // the bound list shrinks.
            foreach (DataGridViewRow row in unloadItems.DataGridView.SelectedRows)
                delItems.Add(row.DataBoundItem as ROBOT_UNLOADED_ITEM);

            foreach (var delItem in delItems)
                Unloaded.Items.Remove(delItem);

            RefreshForm(DocumentChangedType.ItemsDeleted);
        }

        #region События панели поиска

        private void searchPanel_BeforePluginShow(object sender, BeforePluginShowEventArgs e)
        {
            // The direct cast requires the stock plugin set on searchPanel in InitializeComponent.
            var searchPluginWrapper = (StockSelectWrapper)e.PluginWrapper;
            searchPluginWrapper.MultiSelect = true;
            // Pins the search to the form's store and disables the store field, so lots from other
            // stores cannot be chosen.
            searchPluginWrapper.StockFilter.StoreId = smartContractorStoreSelect.Store.Id;
            searchPluginWrapper.StockFilter.StoreEnabled = false;

            // Remains is set only on first initialisation, so later openings keep whatever the
            // user set.
            if (e.Init)
            {
                searchPluginWrapper.StockFilter.Remains = true;
            }
        }

        /// <summary>
        /// Обработка добавления партий в список
        /// </summary>
        private void searchPanel_ValuesChanged(object sender, ValuesChangedEventArgs e)
        {
            // Converts the selected lots into document items; an empty result makes AddItems
            // return false without touching the grid.
            var items = new RobotUnloadedItemsBL().LoadItems(e.Lots);
            
            AddItems(items, e);
        }

        #endregion События панели поиска

        #region Обработка событий вид-контроллер

        private void RefreshForm(DocumentChangedType changed)
        {
            switch (changed)
            {
                // Adding and deleting both rebind the grid and update control state, then jump to
                // the repaint step shared by the other cases.
                case DocumentChangedType.ItemsAdded:
                    unloadItems.BindingSource.ResetBindings(false);
                    SetControlsState();
                    goto case DocumentChangedType.StoreChanged;

                case DocumentChangedType.ItemsDeleted:
                    unloadItems.BindingSource.ResetBindings(false);
                    SetControlsState();
                    goto case DocumentChangedType.StoreChanged;

                case DocumentChangedType.StoreChanged:
                case DocumentChangedType.ItemChanged:
                case DocumentChangedType.RequestChanged:                    
                    unloadItems.DataGridView.Refresh();
                    break;
                default:
                    // Any value outside the five listed causes an exception instead of being
                    // ignored silently.
                    throw new ArgumentOutOfRangeException("changed");
            }
        }

        /// <summary>
        /// Добавление позиций 
        /// </summary>
        private bool AddItems(List<ROBOT_UNLOADED_ITEM> items, ValuesChangedEventArgs e)
        {
            if (items.Count == 0)
                return false;

            // The helper receives the event args so it can reach the search panel's context
            // through ValuesChangedArgs.
            AddItemsHelper<ROBOT_UNLOADED_ITEM> addItemsHelper =
                new AddItemsHelperUnloaded(this, e);

            List<ROBOT_UNLOADED_ITEM> addedItems;
            // addedItems receives only the items that were newly added, which are selected in the
            // grid afterwards.
            var addResults = addItemsHelper.AddItems(Unloaded.Items, items, out addedItems);

            // The data source is reassigned only on success, but the refresh and selection below
            // run in every case.
            if (addResults)
                unloadItems.DataSource = Unloaded.Items;
            RefreshForm(DocumentChangedType.ItemsAdded);
            
            ralraRexSearchPanel.SelectItems(unloadItems, addedItems);

            return addResults;
        }

        private class AddItemsHelperUnloaded : AddItemsHelper<ROBOT_UNLOADED_ITEM>
        {
            private readonly FrmRobotUnloadedItem _form;
            private readonly ValuesChangedEventArgs _valuesChangedEventArgs;

            public AddItemsHelperUnloaded(FrmRobotUnloadedItem form, ValuesChangedEventArgs valuesChangedEventArgs)
            {
                _form = form;
                _valuesChangedEventArgs = valuesChangedEventArgs;
            }

            /// <summary>
            /// Two items count as the same position when they share a lot id, whatever their
            /// quantities.
            /// </summary>
            protected override bool IsDuplicate(ROBOT_UNLOADED_ITEM sourceItem, ROBOT_UNLOADED_ITEM newItem)
            {
                return (sourceItem.ID_LOT == newItem.ID_LOT);
            }

            /// <summary>
            /// The quantity is read from QUANTITY but written to UNLOAD_QUANTITY, so the lot's
            /// quantity becomes the unload quantity and QUANTITY is left as it was.
            /// </summary>
            protected override decimal GetItemQuantity(ROBOT_UNLOADED_ITEM item)
            {
                return item.QUANTITY;
            }

            protected override void SetItemQuantity(ROBOT_UNLOADED_ITEM item, decimal quantity)
            {
                item.UNLOAD_QUANTITY = quantity;
            }
            
            /// <summary>
            /// Shows the search panel's edit dialog for the existing and the incoming item. On
            /// confirm, the dialog's overall quantity replaces UNLOAD_QUANTITY and true is
            /// returned. On cancel, the item is left unchanged and false is returned.
            /// </summary>
            public override bool EditSingleItem(ROBOT_UNLOADED_ITEM editingItem, ROBOT_UNLOADED_ITEM newItem, EEditMode itemEditMode)
            {
                ralraRexSearchPanelItems items = new ralraRexSearchPanelItems(
                    ConvertToSearchPanelEditItem(editingItem),
                    ConvertToSearchPanelEditItem(newItem));

                if (ralraRexSearchPanelItemEditForm.EditItem(items))
                {
                    editingItem.UNLOAD_QUANTITY = items.OverallQuantity;

                    CalculateItem(editingItem, newItem, itemEditMode);

                    return true;
                }

                return false;
            }

            private ralraRexSearchPanelItem ConvertToSearchPanelEditItem(ROBOT_UNLOADED_ITEM item)
            {
                // A null item, such as a missing new item, passes through as null instead of
                // becoming an edit entry.
                if (item == null) return null;

                // The edit entry always starts with quantity 1; only name, unit and the weight
                // flag come from the item.
                return new ralraRexSearchPanelItem(item.GOODS_NAME, item.SCALE_NAME, 1m, item.IS_WEIGHT);
            }

            protected override void CalculateItem(ROBOT_UNLOADED_ITEM editingItem, ROBOT_UNLOADED_ITEM newItem, EEditMode itemEditMode)
            {
                var controller = (RobotUnloadedItemsController)_form._controller;
                var doc = (ROBOT_UNLOADED)_form.EditObject;
            }

            protected override ValuesChangedEventArgs ValuesChangedArgs
            {
                get { return _valuesChangedEventArgs; }
            }
        }

        #endregion Обработка событий вид-контроллер

        #region Реализация интерфейса IBaseFormMethods

        public void Control2Object(IBusinessObject editObject)
        {

        }

        public string DocumentType
        {
            get
            {
                return String.Empty;
            }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            // Binds the grid to the items of the form's current EditObject, so the grid edits that
            // list directly.
            unloadItems.DataSource = ((ROBOT_UNLOADED)EditObject).Items;
        }

        /// <summary>
        /// Управление состоянием формы
        /// </summary>
        public void SetControlsState(bool canModify)
        {
        }

        #endregion Реализация интерфейса IBaseFormMethods

        #region Events

        private void FrmRobotUnloadedItem_Load(object sender, EventArgs e)
        {
            // The default context menu entries are removed, so the grid menu holds only Add and
            // Delete.
            unloadItems.ContextMenuGrid.Items.Clear();
            // Full-row multi-selection lets OnDeleteItems read whole rows and remove several items
            // at once.
            unloadItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            unloadItems.DataGridView.MultiSelect = true;
            unloadItems.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            unloadItems.DataGridView.CellFormatting += OnCellFormatting;            
            unloadItems.DataGridView.CellBeginEdit += OnCellBeginEdit;
            unloadItems.DataGridView.CellEndEdit += OnCellEndEdit;

            unloadItems.ContextMenuGrid.Items.AddRange(new ToolStripItem[]
                    {
                        _tsmiAdd,
                        _tsmiDel
                    });

        }

        #endregion

        #region Переопределенные методы

        public bool ValidateObject(IBusinessObject editObject)
        {
            // Whole-document validation is handed to the controller; the cast requires _controller
            // to be a RobotUnloadedItemsController.
            return ((RobotUnloadedItemsController)_controller).Validate(editObject);
        }

        #endregion Переопределенные методы

        #region Управление состоянием таблицы партий и формы

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // No highlighting happens when the form is read-only, and the row-header column (index
            // -1) is skipped.
            if (!CanModify) return;

            if (e.ColumnIndex < 0) return;

            // Formatting is skipped while the grid row count differs from the document's item
            // count, for example during a rebind.
            if (Unloaded.Items.Count != unloadItems.DataGridView.Rows.Count)
                return;

            var dataGridView = (DataGridView)sender;

            if (!dataGridView.Columns[e.ColumnIndex].ReadOnly)
            {
                // Editable columns get a fixed tint, also used as the selection colour, so
                // selected rows keep showing which cells can be edited.
                e.CellStyle.BackColor = e.CellStyle.SelectionBackColor = Color.FromArgb(0xFF, 0xFF, 0xFF, 0xE1);
                e.CellStyle.SelectionForeColor = Color.Black;
            }

            var curCell = unloadItems.DataGridView.CurrentCell;
            var cellToFormat = unloadItems.DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];

            // The current cell is drawn white with black text so it stands out from the tinted
            // selection around it.
            if (ReferenceEquals(curCell, cellToFormat))
            {
                e.CellStyle.SelectionBackColor = Color.White;
                e.CellStyle.SelectionForeColor = Color.Black;
            }
        }

        private void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Cancelling here blocks in-grid edits whenever the form cannot be modified.
            if (!CanModify) e.Cancel = true;
        }

        private void OnCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // ResetItem makes the grid re-read the edited row before it is validated.
            unloadItems.BindingSource.ResetItem(e.RowIndex);
            var cur = unloadItems.BindingSource.Current as ROBOT_UNLOADED_ITEM;
            if (cur != null)
            {
                var ag = new ValidationArgs(cur);
                // When item validation fails, the method returns without the ItemChanged repaint.
                if (!Controller.ValidateItemOnEdit(Unloaded, ag))
                    return;
            }

            RefreshForm(DocumentChangedType.ItemChanged);
        }

        /// <summary>
        /// Способ изменения документа
        /// </summary>
        private enum DocumentChangedType
        {
            StoreChanged,

            ItemsAdded,

            ItemChanged,

            ItemsDeleted,

            RequestChanged
        }

        #endregion Управление состоянием таблицы партий и формы

        protected override void Dispose(bool disposing)
        {
            // Releases the designer component container before the base form disposes its
            // controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the store selector, search panel and grid that Init and the
        /// constructor's event subscriptions rely on.
        /// </summary>
        private void InitializeComponent()
        {
            searchPanel = new ralraRexSearchPanel();
            groupBox1 = new GroupBox();
            smartContractorStoreSelect = new StoreContractor();
            groupBox2 = new GroupBox();
            unloadItems = new TableEditorControl();
            pBottom.SuspendLayout();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            SuspendLayout();
            // 
            // bOK
            // 
            bOK.Location = new Point(625, 3);
            // 
            // bCancel
            // 
            bCancel.Location = new Point(700, 3);
            // 
            // bSave
            // 
            bSave.Location = new Point(550, 3);
            // 
            // pBottom
            // 
            pBottom.Location = new Point(0, 385);
            pBottom.Size = new Size(778, 29);
            // 
            // bPrev
            // 
            bPrev.Enabled = false;
            bPrev.Location = new Point(382, 3);
            // 
            // bNext
            // 
            bNext.Enabled = false;
            bNext.Location = new Point(466, 3);
            // 
            // searchPanel
            // 
            searchPanel.Dock = DockStyle.Top;
            searchPanel.Location = new Point(0, 138);
            searchPanel.MaximumSize = new Size(0, 26);
            searchPanel.MinimumSize = new Size(400, 26);
            searchPanel.Name = "searchPanel";
            searchPanel.SearchPlugin = SearchPlugin.Stock;
            searchPanel.ShowNotFound = true;
            searchPanel.Size = new Size(778, 26);
            searchPanel.TabIndex = 2;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(smartContractorStoreSelect);
            groupBox1.Location = new Point(12, 19);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(298, 105);
            groupBox1.TabIndex = 7;
            groupBox1.TabStop = false;
            groupBox1.Text = "Склад";
            // 
            // smartContractorStoreSelect
            // 
            smartContractorStoreSelect.ClosePlugin = false;
            smartContractorStoreSelect.ContractorId = null;
            smartContractorStoreSelect.DocumentTypeId = 8;
            smartContractorStoreSelect.Location = new Point(7, 19);
            smartContractorStoreSelect.Name = "smartContractorStoreSelect";
            smartContractorStoreSelect.NotContractorId = null;
            smartContractorStoreSelect.Size = new Size(277, 51);
            smartContractorStoreSelect.StoreTypeCheckMode = 1;
            smartContractorStoreSelect.TabIndex = 0;
            smartContractorStoreSelect.TabStop = false;
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(groupBox1);
            groupBox2.Dock = DockStyle.Top;
            groupBox2.Location = new Point(0, 0);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(778, 138);
            groupBox2.TabIndex = 0;
            groupBox2.TabStop = false;
            // 
            // unloadItems
            // 
            unloadItems.DataSource = null;
            unloadItems.Dock = DockStyle.Fill;
            unloadItems.Location = new Point(0, 164);
            unloadItems.Mnemocode = "ROBOT_UNLOAD_ITEM";
            unloadItems.Name = "unloadItems";
            unloadItems.ObjectList = null;
            unloadItems.SearchingEnabled = true;
            unloadItems.Size = new Size(778, 221);
            unloadItems.TabIndex = 3;
            // 
            // FrmRobotUnloadedItem
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(778, 414);
            Controls.Add(unloadItems);
            Controls.Add(searchPanel);
            Controls.Add(groupBox2);
            Name = "FrmRobotUnloadedItem";
            ShowIcon = false;
            Text = "Добавить в выгруженные";
            Load += FrmRobotUnloadedItem_Load;
            Controls.SetChildIndex(groupBox2, 0);
            Controls.SetChildIndex(searchPanel, 0);
            Controls.SetChildIndex(pBottom, 0);
            Controls.SetChildIndex(unloadItems, 0);
            pBottom.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
