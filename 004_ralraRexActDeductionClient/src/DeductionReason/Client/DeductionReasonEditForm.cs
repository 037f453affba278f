/*
 * Lets the user maintain deduction reasons, mark which reasons apply to each store type and pick
 * goods kinds for each reason, with the data and persistence coming from a DeductionReasonModule.
 * Object2Control fills the store-type tree and the grid. FilterReasons rebinds the grid from the
 * module's Reasons, honouring the show-deleted toggle, and restores focus and selection by Id. The
 * check-box column runs in virtual mode: CellValueNeeded reads the selected store type's
 * BindedReasons, while CellValuePushed and the Space key call the module's Bind and then reload
 * BindedReasons through ListByStore. A reason counts as deleted when its DateDeleted differs from
 * DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.ActDeduction.Client.DeductionReason.BusinessObject;
using ralraRex.Common.EnumConverters;
using ralraRex.Controls;
using ralraRex.MetaData.Client;

namespace ralraRex.ActDeduction.Client.DeductionReason.Client
{
    using DeductionReason = ralraRex.ActDeduction.Client.DeductionReason.BusinessObject.DeductionReason;

    public partial class DeductionReasonEditForm : Form
    {
        #region private fields

        /// <summary>
        /// Set by the constructor that takes a module; the parameterless constructor leaves it
        /// null.
        /// </summary>
        private readonly DeductionReasonModule _controller;
        /// <summary>
        /// Check-box column created in Load and inserted at index 0; OnBeginEdit compares against
        /// it to allow editing in this column alone. It stays null until Load runs.
        /// </summary>
        private DataGridViewColumn _isSelectedColumn;

        #endregion

        #region construction

        /// <summary>
        /// Handlers are attached after InitializeComponent because tecReasons and its DataGridView
        /// are created there.
        /// </summary>
        public DeductionReasonEditForm()
        {
            InitializeComponent();
            tecReasons.DataGridView.CellValueNeeded += OnCellValueNeeded;
            tecReasons.DataGridView.CellValuePushed += OnCellValuePushed;
            tecReasons.GridCellBeginEdit += OnBeginEdit;
            tecReasons.DataGridView.CurrentCellDirtyStateChanged += CurrentCellDirtyStateChanged;
            tecReasons.DataGridView.SelectionChanged += OnSelectionChanged;
            tecReasons.DataGridView.KeyDown += OnDataGridViewKeyDown;
            tecReasons.DataGridView.CellFormatting += OnCellFormatting;
        }

        /// <summary>
        /// Colours deleted reasons red. SelectionBackColor is also set to red, so a selected
        /// deleted row still stands out from live rows.
        /// </summary>
        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Guards the Rows indexer against indexes outside the data rows.
            if (e.RowIndex < 0 || e.RowIndex >= tecReasons.DataGridView.RowCount)
                return;

            var reason = (DeductionReason)tecReasons.DataGridView.Rows[e.RowIndex].DataBoundItem;

            if (reason == null)
                return;

            if (reason.DateDeleted != DateTime.MinValue)
            {
                e.CellStyle.ForeColor = System.Drawing.Color.Red;
                e.CellStyle.SelectionBackColor = System.Drawing.Color.Red;
            }
        }

        /// <summary>
        /// Detaches the goods-kinds handler while refilling Items. Any change event raised by the
        /// refill then cannot reach ucGoodsKinds_ValuesListChangedNew, which would copy the list
        /// back into the new current reason and call UpdateGoodsKinds.
        /// </summary>
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            ucGoodsKinds.ValuesListChangedNew -= ucGoodsKinds_ValuesListChangedNew;
            ucGoodsKinds.Items.Clear();

            var reason = CurrentReason;
            if (reason != null)
                foreach (var goodsKind in reason.GoodsKinds)
                    ucGoodsKinds.Items.Add(goodsKind);

            ucGoodsKinds.ValuesListChangedNew += ucGoodsKinds_ValuesListChangedNew;
            // Button and goods-kind enablement depend on the new selection.
            SetControlsState();
        }

        /// <summary>
        /// tsbShowDel uses CheckOnClick, so Checked is already flipped when Click fires and
        /// FilterReasons reads the new state. The current selection is captured before rebinding;
        /// resetAll is false because the data itself is unchanged.
        /// </summary>
        private void tsbShowDel_Click(object sender, EventArgs e)
        {
            var selected = new List<DeductionReason>();
            var r = (DeductionReason)tecReasons.BindingSource.Current;
            foreach (DataGridViewRow row in tecReasons.DataGridView.SelectedRows)
            {
                var d = (DeductionReason)row.DataBoundItem;
                selected.Add(d);
            }
            FilterReasons(selected, r, false);
        }

        /// <summary>
        /// Chains to the parameterless constructor for layout and event wiring. It then stores the
        /// module before Object2Control, which reads _controller.StoreTypes.
        /// </summary>
        public DeductionReasonEditForm(DeductionReasonModule controller)
            : this()
        {
            _controller = controller;
            Object2Control();
            SetControlsState();
        }

        /// <summary>
        /// Edit and goods-kind editing need a current reason. Delete and restore need at least one
        /// selected live or deleted row respectively.
        /// </summary>
        private void SetControlsState()
        {
            tsbAdd.Enabled = AddReasonEnabled;
            tsbEdit.Enabled = EditReasonEnabled;
            tsbDel.Enabled = DelReasonEnabled;
            tsbRestore.Enabled = RestoreReasonEnabled;
            ucGoodsKinds.Enabled = EditReasonEnabled;
        }

        /// <summary>
        /// One tree node per store type, with the object kept in Tag for CurrentStoreType. No node
        /// is selected here; Load selects the first one.
        /// </summary>
        private void Object2Control()
        {
            tvStoreTypes.Nodes.Clear();
            foreach (var storeType in _controller.StoreTypes)
            {
                var node = new TreeNode(storeType.Name);
                node.Tag = storeType;
                tvStoreTypes.Nodes.Add(node);
            }

            // Initial fill with no selection and no focus.
            FilterReasons(new List<DeductionReason>(), null, false);
        }

        /// <summary>
        /// Rebinds the grid. When resetAll is true, ResetReasons runs before Reasons is read, which
        /// add, delete and restore rely on. With show-deleted off, only reasons whose DateDeleted
        /// equals MinValue are kept. Example: selected Ids {3,5}, focus Id 5, reason 5 deleted and
        /// the toggle off: Find returns null, the position stays where binding put it, and only row
        /// 3 is selected.
        /// </summary>
        private void FilterReasons(List<DeductionReason> selected, DeductionReason focus, bool resetAll)
        {
            if (resetAll)
                _controller.ResetReasons();
            var lists = _controller.Reasons;
            var reasons = lists.FindAll(r => { return tsbShowDel.Checked || r.DateDeleted == DateTime.MinValue; });
            // The DataSource swap happens while binding is suspended. ResetBindings(false) then
            // tells the grid the items changed but the schema did not.
            tecReasons.BindingSource.SuspendBinding();
            tecReasons.DataSource = reasons;
            tecReasons.BindingSource.ResumeBinding();
            tecReasons.BindingSource.ResetBindings(false);

            if (focus != null)
            {
                // Looked up by Id, not reference, because a reset may produce new instances.
                DeductionReason f = reasons.Find(r => r.Id == focus.Id);
                if (f != null)
                    tecReasons.BindingSource.Position = reasons.IndexOf(f);
            }

            // Every row's selection is rewritten, so rows not matched by Id end up unselected.
            foreach (DataGridViewRow row in tecReasons.DataGridView.Rows)
            {
                var reason = (DeductionReason)row.DataBoundItem;
                row.Selected = selected.Exists(r => r.Id == reason.Id) || (focus != null && reason.Id == focus.Id);
            }

            tecReasons.DataGridView.Refresh();
            SetControlsState();
        }

        /// <summary>
        /// Receives the committed check-box value. RefreshCurrentStoreType reloads BindedReasons
        /// from the module, so the next CellValueNeeded shows the stored state.
        /// </summary>
        private void OnCellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            var reason = (DeductionReason)tecReasons.DataGridView.Rows[e.RowIndex].DataBoundItem;

            if (reason == null)
                return;

            Bind(reason, (bool)e.Value);
            RefreshCurrentStoreType();
            tecReasons.DataGridView.RefreshEdit();
            tecReasons.DataGridView.Refresh();
        }

        /// <summary>
        /// Does nothing when no store type node is selected.
        /// </summary>
        private void Bind(DeductionReason reason, bool value)
        {
            DeductionReasonStoreType storeType = CurrentStoreType;

            if (storeType == null)
                return;

            _controller.Bind(reason, storeType, value);
        }

        /// <summary>
        /// Supplies the unbound check-box cell: checked when the selected store type has this
        /// reason bound, unchecked when no store type is selected.
        /// </summary>
        private void OnCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= tecReasons.DataGridView.RowCount)
                return;

            var reason = (DeductionReason)tecReasons.DataGridView.Rows[e.RowIndex].DataBoundItem;

            if (reason == null)
                return;

            e.Value = CurrentStoreTypeHasReason(reason);
        }

        private bool CurrentStoreTypeHasReason(DeductionReason reason)
        {
            DeductionReasonStoreType storeType = CurrentStoreType;

            if (storeType == null)
                return false;

            // Compared by Id because BindedReasons is refilled from ListByStore and holds
            // different instances.
            return storeType.BindedReasons.Find(r => r.Id == reason.Id) != null;
        }

        private DeductionReasonStoreType CurrentStoreType
        {
            get
            {
                if (tvStoreTypes.SelectedNode == null)
                    return null;
                return (DeductionReasonStoreType)tvStoreTypes.SelectedNode.Tag;
            }
        }

        private DeductionReason CurrentReason
        {
            get
            {
                // Null when the list is empty or holds no current item.
                return tecReasons.BindingSource.Current as DeductionReason;
            }
        }

        /// <summary>
        /// Commits a check-box click at once; otherwise CellValuePushed waits until the cell loses
        /// edit focus.
        /// </summary>
        private void CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            tecReasons.DataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Cancels editing in every column except the check-box column.
        /// </summary>
        private void OnBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            DataGridViewColumn c = tecReasons.DataGridView.Columns[e.ColumnIndex];
            e.Cancel = c != _isSelectedColumn;
        }

        /// <summary>
        /// The grid is configured here, after the constructor has bound data. VirtualMode makes the
        /// check-box column read and write through CellValueNeeded and CellValuePushed.
        /// </summary>
        private void DeductionReasonEditForm_Load(object sender, EventArgs e)
        {
            tecReasons.ContextMenuGrid.Items.Clear();
            tecReasons.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecReasons.DataGridView.MultiSelect = true;
            tecReasons.DataGridView.VirtualMode = true;
            tecReasons.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;

            _isSelectedColumn = new DataGridViewCheckBoxColumn();
            _isSelectedColumn.Frozen = true;
            _isSelectedColumn.Width = 20;
            tecReasons.DataGridView.Columns.Insert(0, _isSelectedColumn);

            // Raises AfterSelect, which loads the first store type's bindings. This requires at
            // least one store type.
            tvStoreTypes.SelectedNode = tvStoreTypes.Nodes[0];
        }

        private void tvStoreTypes_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
        }

        /// <summary>
        /// Reloads the newly selected store type's bindings and repaints the check-boxes.
        /// </summary>
        private void tvStoreTypes_AfterSelect(object sender, TreeViewEventArgs e)
        {
            RefreshCurrentStoreType();
            tecReasons.DataGridView.Refresh();
        }

        /// <summary>
        /// Replaces the cached BindedReasons with the module's list for the store's
        /// IdStoretypeGlobal.
        /// </summary>
        private void RefreshCurrentStoreType()
        {
            DeductionReasonStoreType storeType = CurrentStoreType;
            if (storeType == null)
                return;
            storeType.BindedReasons.Clear();
            storeType.BindedReasons.AddRange(_controller.ListByStore(storeType.IdStoretypeGlobal));
        }

        /// <summary>
        /// Space flips each selected row on its own, based on that row's state. Example: A bound
        /// and B unbound, both selected: A becomes unbound and B becomes bound. EndEdit runs first
        /// so an open cell edit is closed before Bind runs.
        /// </summary>
        private void OnDataGridViewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Space)
            {
                e.SuppressKeyPress = true;
                tecReasons.DataGridView.EndEdit();
                foreach (DataGridViewRow row in tecReasons.DataGridView.SelectedRows)
                {
                    var reason = (DeductionReason)row.DataBoundItem;
                    Bind(reason, !CurrentStoreTypeHasReason(reason));
                }

                RefreshCurrentStoreType();
                tecReasons.DataGridView.RefreshEdit();
                tecReasons.DataGridView.Refresh();
            }
            else if (e.KeyData == Keys.Return || e.KeyData == Keys.F2)
            {
                e.SuppressKeyPress = true;
                tsbEdit_Click(tsbEdit, EventArgs.Empty);
            }
            else if (e.KeyData == Keys.Delete)
            {
                e.SuppressKeyPress = true;
                tsbDel_Click(tsbEdit, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Adding is allowed without conditions.
        /// </summary>
        private bool AddReasonEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// EditReasonName saves the new reason. The reload with resetAll then focuses it by Id.
        /// </summary>
        private void tsbAdd_Click(object sender, EventArgs e)
        {
            if (!AddReasonEnabled)
                return;
            var reason = new DeductionReason();
            if (!EditReasonName(reason))
                return;
            FilterReasons(new List<DeductionReason>(), reason, true);
        }

        /// <summary>
        /// Shared by add and edit. Cancelling the dialog returns false before anything is saved.
        /// The code is derived from the entered name.
        /// </summary>
        private bool EditReasonName(DeductionReason reason)
        {
            using (var f = new DeductionReasonAddForm())
            {
                f.ReasonName = reason.Name;
                if (f.ShowDialog(this) != DialogResult.OK)
                    return false;
                reason.Name = f.ReasonName;
                reason.Code = GetReasonDedustionCode(reason.Name);
            }
            _controller.Save(reason);
            return true;
        }

        /// <summary>
        /// Looks up the name as an EWithdrawalType description. Any exception leaves the result
        /// null, so a name with no matching description saves with a null code.
        /// </summary>
        private int? GetReasonDedustionCode(string reasonName)
        {
            int? result = null;
            try
            {
                object o = EnumDescription.Parse(typeof (EWithdrawalType), reasonName);
                result = (int) o;
            }
            catch (Exception)
            {
            }

            return result;
        }

        private bool EditReasonEnabled
        {
            get { return CurrentReason != null; }
        }

        private void tsbEdit_Click(object sender, EventArgs e)
        {
            if (!EditReasonEnabled)
                return;
            DeductionReason reason = CurrentReason;
            if (reason == null)
                return;
            if (!EditReasonName(reason))
                return;
            // resetAll is false because the edited object is the instance already held in the
            // module's list.
            FilterReasons(new List<DeductionReason>(), reason, false);
        }

        /// <summary>
        /// True when at least one selected row is live.
        /// </summary>
        private bool DelReasonEnabled
        {
            get
            {
                bool canDel = false;
                foreach (DataGridViewRow row in tecReasons.DataGridView.SelectedRows)
                {
                    var reason = (DeductionReason)row.DataBoundItem;
                    if (CanDeleteReason(reason))
                    {
                        canDel = true;
                        break;
                    }
                }
                return canDel;
            }
        }

        /// <summary>
        /// Among the selected rows, only live reasons are deleted. The reload then resets the data;
        /// with show-deleted off, the deleted rows leave the grid and cannot be reselected.
        /// </summary>
        private void tsbDel_Click(object sender, EventArgs e)
        {
            if (!DelReasonEnabled)
                return;
            var selected = new List<DeductionReason>();
            var r = (DeductionReason)tecReasons.BindingSource.Current;
            foreach (DataGridViewRow row in tecReasons.DataGridView.SelectedRows)
            {
                var d = (DeductionReason)row.DataBoundItem;
                selected.Add(d);
                if (CanDeleteReason(d))
                {
                    _controller.Delete(d);
                }
            }
            FilterReasons(selected, r, true);
        }

        private bool CanDeleteReason(DeductionReason reason)
        {
            return reason.DateDeleted == DateTime.MinValue;
        }

        /// <summary>
        /// Replaces the current reason's GoodsKinds with the control's items and persists them
        /// through UpdateGoodsKinds.
        /// </summary>
        private void ucGoodsKinds_ValuesListChangedNew(object sender, ValuesListChangedEventArgs e)
        {
            if (!EditReasonEnabled)
                return;

            DeductionReason reason = CurrentReason;

            if (reason == null)
                return;

            reason.GoodsKinds.Clear();
            reason.GoodsKinds.AddRange(ucGoodsKinds.Items);

            _controller.UpdateGoodsKinds(reason);
        }

        /// <summary>
        /// True when at least one selected row is deleted.
        /// </summary>
        private bool RestoreReasonEnabled
        {
            get
            {
                bool canRestore = false;
                foreach (DataGridViewRow row in tecReasons.DataGridView.SelectedRows)
                {
                    var reason = (DeductionReason)row.DataBoundItem;
                    if (CanRestoreReason(reason))
                    {
                        canRestore = true;
                        break;
                    }
                }
                return canRestore;
            }
        }

        private bool CanRestoreReason(DeductionReason reason)
        {
            return reason.DateDeleted != DateTime.MinValue;
        }

        /// <summary>
        /// Mirrors tsbDel_Click: only deleted reasons among the selected rows are restored, then
        /// the reasons are reset and reselected.
        /// </summary>
        private void tsbRestore_Click(object sender, EventArgs e)
        {
            if (!RestoreReasonEnabled)
                return;
            var selected = new List<DeductionReason>();
            var r = (DeductionReason)tecReasons.BindingSource.Current;
            foreach (DataGridViewRow row in tecReasons.DataGridView.SelectedRows)
            {
                var d = (DeductionReason)row.DataBoundItem;
                selected.Add(d);
                if(CanRestoreReason(d))
                    _controller.Restore(d);
            }
            FilterReasons(selected, r, true);
        }

        #endregion
    }
}
