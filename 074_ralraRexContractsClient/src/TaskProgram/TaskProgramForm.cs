/*
 * Edits a TASK_PROGRAM: its name, its comment and a list of store rows, each of which may carry a
 * state-contract type. Object2Control loads the store rows from the data manager by the program's
 * global id and binds that same list to tecStores. The add, edit and delete handlers change the
 * list in place and then call ResetBindings so the grid shows the change. Control2Object hands the
 * list back on the object, and ValidateObject only checks the name. Object2Control has to run
 * before the list is edited, because it replaces the list and sets the grid's DataSource, which is
 * null until then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Interfaces;
using ralraRex.Contracts.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.TaskProgram
{
    public partial class TaskProgramForm : BaseForm, IBaseFormMethods
    {
        /// <summary>
        /// Starts empty but is replaced by Object2Control. The grid is bound to this exact
        /// instance, so any change has to mutate it rather than assign a new list, or the grid and
        /// Control2Object would no longer agree.
        /// </summary>
        private List<StoreToGosContractType> stores = new List<StoreToGosContractType>();
        private readonly IStoreToGosContractDataManager storeToGosContractDataManager = new StoreToGosContractDataManager(null);
        private readonly ToolStripMenuItem tsmiAdd;
        private readonly ToolStripMenuItem tsmiDelete;
        private readonly ToolStripMenuItem tsmiEdit;

        /// <summary>
        /// The context-menu items are built after InitializeComponent and reuse the toolbar click
        /// handlers, so Insert, F2 and Delete do the same as the toolbar buttons; tecStores_Load
        /// later puts them into the grid's menu.
        /// </summary>
        public TaskProgramForm()
        {
            InitializeComponent();
            tsmiAdd = new ToolStripMenuItem("Добавить", null, tsbAddStore_Click, Keys.Insert);
            tsmiEdit = new ToolStripMenuItem("Редактировать тип госконтракта для склада", null, tsbEditStore_Click, Keys.F2);
            tsmiDelete = new ToolStripMenuItem("Удалить", null, tsbDeleteStore_Click, Keys.Delete);
        }

        #region IBaseFormMethods Members (Mnemocode Description)
        /// <summary>
        /// Fixed caption for the edited document type, whatever object is loaded.
        /// </summary>
        public string DocumentType
        {
            get { return "Целевая программа"; }
        }
        #endregion

        /// <summary>
        /// Opens the store picker in multi-select mode; its Selected handler passes the picker's
        /// grid to AddStores. If the dialog returns Cancel, the method returns before the grid
        /// refresh.
        /// </summary>
        private void tsbAddStore_Click(object sender, EventArgs e)
        {
            using (var pluginView = AppManager.GetPluginView("STORE"))
            {
                pluginView.Pinnable = true;
                pluginView.Selected +=
                    (plugin, selectedEventArgs) => AddStores(((PluginFormView)plugin).Grid());
                if (pluginView.Show(ESelectMode.Multi) == DialogResult.Cancel)
                    return;
            }
            tecStores.BindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Turns each selected picker row into a store row with an empty type. A store is skipped
        /// when the list already has a row for it with an empty type, so each store has at most one
        /// untyped row but may appear again with other types. The check runs against the growing
        /// list, so the same store picked twice in one selection is added once.
        /// </summary>
        public void AddStores(IGridController gridController)
        {
            var addStores = gridController.SelectedRows()
                .ConvertAll(row =>
                {
                    var rowItem = new DataRowItem(gridController, row);
                    return new StoreToGosContractType
                    {
                        StoreIdGlobal = rowItem.Guid,
                        StoreName = rowItem.Text,
                        GosContractTypeIdGlobal = Guid.Empty
                    };
                });
            foreach (var item in addStores)
                if (!stores.Any(s => s.StoreIdGlobal == item.StoreIdGlobal && s.GosContractTypeIdGlobal == Guid.Empty))
                    stores.Add(item);
        }

        /// <summary>
        /// Replaces the grid's default context menu with the three items from the constructor and
        /// enables full-row multi-selection, which the delete handler relies on.
        /// </summary>
        private void tecStores_Load(object sender, EventArgs e)
        {
            tecStores.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecStores.DataGridView.MultiSelect = true;
            tecStores.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            tecStores.ContextMenuGrid.Items.Clear();
            tecStores.ContextMenuGrid.Items.AddRange(new ToolStripItem[] { tsmiAdd,tsmiEdit, tsmiDelete });
            tecStores.ContextMenuGrid.Enabled = true;
        }

        /// <summary>
        /// Removes the bound object of each selected row from the list, then rebinds once so the
        /// grid drops those rows.
        /// </summary>
        private void tsbDeleteStore_Click(object sender, EventArgs e)
        {
            foreach (var row in tecStores.DataGridView.SelectedRows.OfType<DataGridViewRow>())
                stores.Remove((StoreToGosContractType)row.DataBoundItem);
            tecStores.BindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Needs exactly one selected row; with none or several it does nothing. The picker runs in
        /// single-select mode, and its Selected handler sets the type on that row's object.
        /// </summary>
        private void tsbEditStore_Click(object sender, EventArgs e)
        {
            if (tecStores.DataGridView.SelectedRows.Count != 1)
                return;
            var selectedStoreToGosContractType = (StoreToGosContractType)tecStores.DataGridView.SelectedRows[0].DataBoundItem;
            using (var pluginView = AppManager.GetPluginView("GOS_CONTRACT_TYPE"))
            {
                pluginView.Pinnable = true;
                pluginView.Selected +=
                    (plugin, selectedEventArgs) => EditGosContractTypeForStore(selectedStoreToGosContractType, ((PluginFormView)plugin).Grid());
                if (pluginView.Show(ESelectMode.Single) == DialogResult.Cancel)
                    return;
            }
            tecStores.BindingSource.ResetBindings(false);
        }

        /// <summary>
        /// With no row picked the store row is left unchanged; otherwise the first picked row
        /// supplies the type's guid and display text.
        /// </summary>
        public void EditGosContractTypeForStore(StoreToGosContractType storeToGosContractType, IGridController gridController)
        {
            var selectedRows = gridController.SelectedRows();
            if (selectedRows.Count < 1)
                return;
            var gosContractType = selectedRows[0];
            var gosContractTypeRowItem = new DataRowItem(gridController, gosContractType);
            // The selected row object itself is edited, so other rows for the same store and
            // type are left untouched.
            var store = storeToGosContractType;
            store.GosContractTypeIdGlobal = gosContractTypeRowItem.Guid;
            store.GosContractTypeName = gosContractTypeRowItem.Text;
        }

        #region IBaseFormMethods Members

        /// <summary>
        /// Replaces the stores list with what the data manager returns for this program and binds
        /// it, discarding any earlier edits.
        /// </summary>
        public void Object2Control(IBusinessObject editObject)
        {
            var taskProgram = (TASK_PROGRAM)editObject;

            textBoxName.Text = taskProgram.PROGRAM_NAME;
            textBoxComment.Text = taskProgram.COMMENT;
            stores = storeToGosContractDataManager.GetByTaskProgram(taskProgram.ID_TASK_PROGRAM_GLOBAL);
            tecStores.DataSource = stores;
        }

        /// <summary>
        /// Disabling the group box also disables the stores grid and toolbar inside it.
        /// </summary>
        public void SetControlsState(bool canModify)
        {
            textBoxName.Enabled = canModify;
            textBoxComment.Enabled = canModify;
            bOK.Enabled = canModify;
            bSave.Enabled = canModify;
            groupBox.Enabled = canModify;
        }

        /// <summary>
        /// Gives the object the same list instance the grid edits, not a copy.
        /// </summary>
        public void Control2Object(IBusinessObject editObject)
        {
            var taskProgram = (TASK_PROGRAM)editObject;
            taskProgram.PROGRAM_NAME = textBoxName.Text;
            taskProgram.COMMENT = textBoxComment.Text;
            taskProgram.Stores = stores;
        }

        /// <summary>
        /// Checks the name on the object, so Control2Object must run first for the text box value
        /// to be the one checked; a null or empty name shows an error for 3000 and fails.
        /// </summary>
        public bool ValidateObject(IBusinessObject editObject)
        {
            var taskProgram = (TASK_PROGRAM)editObject;
            if (string.IsNullOrEmpty(taskProgram.PROGRAM_NAME))
            {
                Logger.ShowMessage("Наименование программы не может быть пустым!", 3000, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        #endregion
    }
}
