/*
 * Edit form for a STORE_PLACE record and its goods list. Object2Control shows the name and
 * description and binds the record's Goods list straight to the grid, so goods are added and
 * removed on the record itself. Control2Object copies back only the description and the name.
 * Goods come in through the search panel: the controller builds StorePlaceGoods rows for the
 * picked goods, a helper merges them, and the grid bindings are reset. Every editing path first
 * checks CanModify.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Client.Core.Controls;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Client.StorePlace
{
    public partial class StorePlace_Form : BaseForm, IBaseFormMethods
    {
        private readonly ToolStripMenuItem _tsmiAddGoods;
        private readonly ToolStripMenuItem _tsmiDelGoods;
        private readonly ToolStripMenuItem _tsmiAddLot;
        private readonly ToolStripMenuItem _tsmiDelLot;
        private long _contractorSelf;
        
        /// <summary>
        /// The context-menu items are created here but only placed in the grid menu by
        /// tecGoods_Load, which first clears the grid's default items. Insert and Delete act as
        /// their shortcuts.
        /// </summary>
        public StorePlace_Form()
        {
            InitializeComponent();
            tecGoods.GridCellBeginEdit += OnGoodsGridCellBeginEdit;
            tecGoods.DataGridView.SelectionChanged += OnGoodsSelectionChanged;
            _tsmiAddGoods = new ToolStripMenuItem("Добавить", null, OnAddGoods, Keys.Insert);
            _tsmiDelGoods = new ToolStripMenuItem("Удалить", null, OnDeleteGoods, Keys.Delete);
        }

        /// <summary>
        /// Delete is enabled only when the form is modifiable and at least one row is selected. Add
        /// depends only on CanModify. The context menu and the toolbar are kept in step.
        /// </summary>
        private void OnGoodsSelectionChanged(object sender, EventArgs e)
        {
            _tsmiAddGoods.Enabled = CanModify;
            _tsmiDelGoods.Enabled = CanModify && tecGoods.DataGridView.SelectedRows.Count > 0;
            tsbAddGoods.Enabled = CanModify;
            tsbDelGoods.Enabled = CanModify && tecGoods.DataGridView.SelectedRows.Count > 0;
        }

        /// <summary>
        /// Cancels in-grid cell edits on a read-only form, because the grid is bound directly to
        /// the record's Goods.
        /// </summary>
        void OnGoodsGridCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (!CanModify)
                e.Cancel = true;
        }

        #region IBaseFormMethods Members

        public bool ValidateObject(IBusinessObject editObject)
        {
            return ((StorePlaceController)_controller).Validate(editObject);
        }

        public string DocumentType
        {
            get { return "Место хранения"; }
        }

        public void Control2Object(IBusinessObject editObject)
        {
            STORE_PLACE item = (STORE_PLACE)editObject;
            item.NAME = txtName.Text;
            item.DESCRIPTION = txtDescription.Text;
        }

        public void Object2Control(IBusinessObject editObject)
        {
            STORE_PLACE item = (STORE_PLACE)editObject;
            txtName.Text = item.NAME;
            txtDescription.Text = item.DESCRIPTION;
            tecGoods.DataSource = item.Goods;
        }

        /// <summary>
        /// txtName is disabled whatever the value of canModify. The name changes only through the
        /// bEditName dialog, which writes to the record and then refreshes this box.
        /// </summary>
        public void SetControlsState(bool canModify)
        {
            txtName.Enabled = false;
            txtDescription.Enabled = canModify;
        }

        #endregion

        #region AddItemsHelper
        /// <summary>
        /// Merge rules for goods rows: the quantity is fixed at 0 and the per-item steps do
        /// nothing. Incoming rows are therefore added as they are, except for duplicates.
        /// </summary>
        class AddItemsHelperStorePlaceGoods : AddItemsHelper<StorePlaceGoods>
        {
            protected override bool IsDuplicate(StorePlaceGoods sourceItem, StorePlaceGoods newItem)
            {
                // Two rows are duplicates when they are distinct objects with the same IdGoods.
                // The reference check keeps a row from matching itself.
                return !ReferenceEquals(sourceItem, newItem) && (sourceItem.IdGoods == newItem.IdGoods);
            }

            protected override decimal GetItemQuantity(StorePlaceGoods item)
            {
                return 0;
            }

            protected override void SetItemQuantity(StorePlaceGoods item, decimal quantity)
            {

            }

            protected override ValuesChangedEventArgs ValuesChangedArgs
            {
                get { return null; }
            }

            protected override void CalculateItem(StorePlaceGoods editingItem, StorePlaceGoods newItem, EEditMode itemEditMode)
            {

            }

            protected override bool EditItem(bool single, StorePlaceGoods editingItem, StorePlaceGoods newItem, EEditMode itemEditMode)
            {
                return true;
            }
        }

        #endregion

        #region Товары

        private void spGoods_BeforePluginShow(object sender, BeforePluginShowEventArgs e)
        {
            if (!CanModify) e.Cancel = true;
        }

        /// <summary>
        /// Turns the goods picked in the search panel into rows for this store place via the
        /// controller, then merges them into sp.Goods. Only the rows actually added are passed on
        /// to the grid refresh.
        /// </summary>
        private void spGoods_ValuesChanged(object sender, ValuesChangedEventArgs e)
        {
            if (!CanModify) return;
            STORE_PLACE sp = (STORE_PLACE)EditObject;
            var list = ((StorePlaceController)_controller).GetGoods(sp.ID_STORE_PLACE, e.Goods);

            var helper = new AddItemsHelperStorePlaceGoods();
            List<StorePlaceGoods> addedItems;
            helper.AddItems(sp.Goods, list, out addedItems);

            RefreshGoods();
            ralraRexSearchPanel.RefreshGrid<StorePlaceGoods>(tecGoods, addedItems);
        }
        
        private void OnAddGoods(object sender, EventArgs e)
        {
            AddGoods();
        }

        private void AddGoods()
        {
            spGoods.ShowPlugin(SearchType.ByText, string.Empty);
        }

        private void OnDeleteGoods(object sender, EventArgs e)
        {
            DeleteGoods();
        }

        /// <summary>
        /// The selected rows are copied into a list before anything is removed. Removing from the
        /// bound list while enumerating SelectedRows would change that collection during the loop.
        /// </summary>
        private void DeleteGoods()
        {
            if (tecGoods.DataGridView.SelectedRows.Count == 0) return;
            STORE_PLACE sp = (STORE_PLACE)EditObject;
            List<StorePlaceGoods> list = new List<StorePlaceGoods>();
            foreach (DataGridViewRow row in tecGoods.DataGridView.SelectedRows)
                list.Add(row.DataBoundItem as StorePlaceGoods);
            foreach (StorePlaceGoods item in list)
                sp.Goods.Remove(item);
            RefreshGoods();
        }

        private void RefreshGoods()
        {
            // The grid does not see in-place changes to Goods by itself. Resetting the bindings
            // makes it reread the list.
            tecGoods.BindingSource.ResetBindings(false);
        }

        private void tecGoods_Load(object sender, EventArgs e)
        {
            tecGoods.ContextMenuGrid.Items.Clear();
            tecGoods.ContextMenuGrid.Items.AddRange(new ToolStripItem[] 
            {
                _tsmiAddGoods, _tsmiDelGoods               
            });
            // Full-row multiselect is what DeleteGoods depends on, since it reads SelectedRows
            // rather than selected cells.
            tecGoods.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecGoods.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            tecGoods.DataGridView.MultiSelect = true;
        }

        private void tsbAddGoods_Click(object sender, EventArgs e)
        {
            AddGoods();
        }

        private void tsbDelGoods_Click(object sender, EventArgs e)
        {
            DeleteGoods();
        }
        #endregion

        /// <summary>
        /// The value is fetched once and cached, with 0 meaning "not loaded yet". If the function
        /// really returned 0, the query would run on every read.
        /// </summary>
        private long ContractorSelf
        {
            get
            {
                if (_contractorSelf == 0)
                    _contractorSelf = CustomDataService.ExecText(@"select dbo.fn_const_contractor_self()").AsScalar().GetLong();
                return _contractorSelf;
            }
        }

        private void bEditName_Click(object sender, EventArgs e)
        {
            if (!CanModify) return;
            STORE_PLACE sp = (STORE_PLACE)EditObject;
            using (var frm = new StorePlaceNameEditForm(sp, (StorePlaceController)_controller))
            {
                // The dialog edits sp directly. The textbox is resynced from sp.NAME only when the
                // dialog returns OK.
                if (frm.ShowDialog(this) == DialogResult.OK)
                    txtName.Text = sp.NAME;
            }
        }
    }
}
