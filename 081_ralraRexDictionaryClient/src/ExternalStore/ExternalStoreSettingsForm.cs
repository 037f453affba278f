/*
 * Edits the list of external stores held by the form's ExternalStoreSettings object, shown in a
 * table editor bound to Settings.Stores. The toolbar adds stores picked in a plugin store dialog,
 * removes the selected rows or clears the list, changing Settings.Stores directly and then
 * rebinding the grid through RefreshStores. Button enablement comes from CanModify, the grid
 * selection and the list count, and is recomputed when the selection changes and after additions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Dictionary.Client.Properties;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Dictionary.Client.ExternalStore
{
    public class ExternalStoreSettingsForm : BaseForm, IBaseFormMethods
    {
        private IContainer components = null;
        private ToolStrip toolStrip1;
        private ToolStripButton tsbAdd;
        private ToolStripButton tsbDel;
        private ToolStripButton tsbClear;
        private TableEditorControl tecStores;

        public ExternalStoreSettingsForm()
        {
            InitializeComponent();

            tecStores.GridCellBeginEdit += new DataGridViewCellCancelEventHandler(OnCellBeginEdit);
            tecStores.DataGridView.SelectionChanged += new EventHandler(OnGridStoresSelectionChanged);
        }

        private void OnGridStoresSelectionChanged(object sender, EventArgs e)
        {
            SetControlsState();
        }

        /// <summary>
        /// Cancels every edit while the form cannot modify, and lets only combo box cells be
        /// edited; their item list is refilled from the ExternalStoreType descriptions each time
        /// editing starts.
        /// </summary>
        private void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (!CanModify)
            {
                e.Cancel = true;
                return;
            }

            DataGridViewCell cell = ((DataGridView)sender)[e.ColumnIndex, e.RowIndex];
            if (cell is ComboBoxCell)
            {
                ((ComboBoxCell)cell).Items.Clear();
                foreach (GenericEnumDescription<ExternalStoreType> a in GenericEnumDescription<ExternalStoreType>.GetValues())
                    ((ComboBoxCell)cell).Items.Add(a);
            }
            else
                e.Cancel = true;
        }

        /// <summary>
        /// Casts EditObject, so it throws if the edited object is not an ExternalStoreSettings.
        /// </summary>
        private ExternalStoreSettings Settings
        {
            get { return (ExternalStoreSettings)EditObject; }
        }

        #region IBaseFormMethods Members

        public void Object2Control(IBusinessObject editObject)
        {
            tecStores.DataSource = Settings.Stores;
        }

        /// <summary>
        /// The canModify argument is not read; each button goes through its Can* property, which
        /// checks CanModify itself.
        /// </summary>
        public void SetControlsState(bool canModify)
        {
            tsbAdd.Enabled = CanAdd;
            tsbDel.Enabled = CanDelete;
            tsbClear.Enabled = CanClear;
        }

        public void Control2Object(IBusinessObject editObject)
        {
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            // Validation is handed to the form's controller, which must be an
            // ExternalStoreController for the cast to succeed.
            return ((ExternalStoreController)_controller).ValidateObject(editObject);
        }

        public string DocumentType
        {
            get { return "Список внешних складов"; }
        }

        private bool CanAdd
        {
            get { return CanModify; }
        }

        private bool CanDelete
        {
            // Depends on full-row selection being set in the Load handler, so SelectedRows counts
            // whole rows.
            get { return CanModify && tecStores.DataGridView.SelectedRows.Count > 0; }
        }

        private bool CanClear
        {
            get { return CanModify && Settings.Stores.Count > 0; }
        }

        #endregion

        private void tsbAdd_Click(object sender, EventArgs e)
        {
            if (!CanAdd)
                return;

            // Opens the STORE plugin view for multiple selection; picked stores come back through
            // OnSelected while the dialog is shown.
            using (PluginFormView pfvStore = AppManager.GetPluginView("STORE"))
            {
                pfvStore.SelectMode = ESelectMode.smMultiple;
                pfvStore.Pinnable = true;
                pfvStore.Selected += new EventHandler(OnSelected);
                BeforePluginShow(pfvStore);
                pfvStore.ShowDialog();
            }
        }

        /// <summary>
        /// Marks the dialog's store filter with IsSelf when such a filter exists; EndUpdate sits in
        /// finally so the filter leaves update mode even if the setter throws.
        /// </summary>
        private void BeforePluginShow(PluginFormView plugin)
        {
            UCStoreFilter sf = plugin.FindControl(typeof(UCStoreFilter)) as UCStoreFilter;
            if (sf == null)
                return;

            sf.BeginUpdate();
            try
            {
                sf.IsSelf = true;
            }
            finally
            {
                sf.EndUpdate();
            }
        }

        /// <summary>
        /// Builds a store from each selected row's ID_STORE and NAME. Example: with Id 5 already
        /// listed and 5 and 7 picked, 5 resolves to the existing object and 7 is appended, so both
        /// rows end up selected.
        /// </summary>
        private void OnSelected(object sender, EventArgs e)
        {
            PluginFormView pfv = (PluginFormView)sender;
            List<ExternalStore> select = new List<ExternalStore>();
            ExternalStore store;

            foreach (DataRow row in pfv.Grid(0).SelectedRows())
            {
                store = new ExternalStore();
                store.Id = Utils.GetLong(row, "ID_STORE");
                store.Name = Utils.GetString(row, "NAME");
                select.Add(AddStore(store));
            }

            RefreshStores(select);
        }

        /// <summary>
        /// Looks up by Id and returns the object already in the list for a duplicate, so the caller
        /// always gets the instance bound to the grid.
        /// </summary>
        private ExternalStore AddStore(ExternalStore store)
        {
            ExternalStore s = Settings.Stores.Find(delegate(ExternalStore st)
            {
                return st.Id == store.Id;
            });

            if (s == null)
            {
                Settings.Stores.Add(store);
                s = store;
            }

            return s;
        }

        /// <summary>
        /// Resets the bindings so added or removed items appear in the grid. With null it returns
        /// right after the reset, skipping reselection and SetControlsState.
        /// </summary>
        private void RefreshStores(List<ExternalStore> select)
        {
            tecStores.BindingSource.ResetBindings(false);
            tecStores.Refresh();

            if (select == null)
                return;

            ExternalStore store;
            // Reselects exactly the rows whose bound store is in select and deselects all others.
            foreach (DataGridViewRow row in tecStores.DataGridView.Rows)
            {
                store = (ExternalStore)row.DataBoundItem;
                row.Selected = select.Contains(store);
            }

            SetControlsState();
        }

        private void tsbDel_Click(object sender, EventArgs e)
        {
            if (!CanDelete)
                return;

            // Selected stores are copied first so the removals do not run while SelectedRows is
            // being enumerated.
            List<ExternalStore> list = new List<ExternalStore>();

            foreach (DataGridViewRow row in tecStores.DataGridView.SelectedRows)
                if (row.Selected)
                    list.Add((ExternalStore)row.DataBoundItem);

            foreach (ExternalStore store in list)
                Settings.Stores.Remove(store);

            RefreshStores(null);
        }

        private void tsbClear_Click(object sender, EventArgs e)
        {
            if (!CanClear)
                return;

            Settings.Stores.Clear();
            RefreshStores(null);
        }

        private void ExternalStoreSettingsForm_Load(object sender, EventArgs e)
        {
            // Removes the table editor's default context menu items and turns on multi-row,
            // full-row selection, which the delete logic relies on.
            tecStores.ContextMenuGrid.Items.Clear();

            tecStores.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecStores.DataGridView.MultiSelect = true;
            tecStores.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
        }

        #region Component Designer generated code


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the grid filling the form with the Add, Delete and Clear buttons stacked on a
        /// toolbar to its right, and wires the button clicks and the Load handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbAdd = new System.Windows.Forms.ToolStripButton();
            this.tsbDel = new System.Windows.Forms.ToolStripButton();
            this.tsbClear = new System.Windows.Forms.ToolStripButton();
            this.tecStores = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.pBottom.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(330, 3);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(405, 3);
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(255, 3);
            // 
            // pBottom
            // 
            this.pBottom.Size = new System.Drawing.Size(483, 29);
            this.pBottom.TabIndex = 1;
            // 
            // bPrev
            // 
            this.bPrev.Location = new System.Drawing.Point(87, 3);
            // 
            // bNext
            // 
            this.bNext.Location = new System.Drawing.Point(171, 3);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Right;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAdd,
            this.tsbDel,
            this.tsbClear});
            this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.toolStrip1.Location = new System.Drawing.Point(451, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(32, 272);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbAdd
            // 
            this.tsbAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAdd.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Добавить_16x16;
            this.tsbAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAdd.Name = "tsbAdd";
            this.tsbAdd.Size = new System.Drawing.Size(29, 20);
            this.tsbAdd.Text = "Добавить";
            this.tsbAdd.Click += new System.EventHandler(this.tsbAdd_Click);
            // 
            // tsbDel
            // 
            this.tsbDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDel.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Убрать_16x16;
            this.tsbDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDel.Name = "tsbDel";
            this.tsbDel.Size = new System.Drawing.Size(29, 20);
            this.tsbDel.Text = "Удалить";
            this.tsbDel.Click += new System.EventHandler(this.tsbDel_Click);
            // 
            // tsbClear
            // 
            this.tsbClear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbClear.Image = global::ralraRex.Dictionary.Client.Properties.Resources.close_box_16x16;
            this.tsbClear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbClear.Name = "tsbClear";
            this.tsbClear.Size = new System.Drawing.Size(29, 20);
            this.tsbClear.Text = "Очистить";
            this.tsbClear.Click += new System.EventHandler(this.tsbClear_Click);
            // 
            // tecStores
            // 
            this.tecStores.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecStores.DataSource = null;
            this.tecStores.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecStores.Location = new System.Drawing.Point(0, 0);
            this.tecStores.Mnemocode = "EXTERNAL_STORE_SETTINGS";
            this.tecStores.Name = "tecStores";
            this.tecStores.ObjectList = null;
            this.tecStores.SearchingEnabled = true;
            this.tecStores.Size = new System.Drawing.Size(451, 272);
            this.tecStores.TabIndex = 3;
            this.tecStores.TabStop = false;
            // 
            // ExternalStoreSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(483, 301);
            this.Controls.Add(this.tecStores);
            this.Controls.Add(this.toolStrip1);
            this.Name = "ExternalStoreSettingsForm";
            this.Text = "ExternalStoreSettingsForm";
            this.Load += new System.EventHandler(this.ExternalStoreSettingsForm_Load);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.Controls.SetChildIndex(this.toolStrip1, 0);
            this.Controls.SetChildIndex(this.tecStores, 0);
            this.pBottom.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
