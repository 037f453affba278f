/*
 * Edits a list of device registrations, each with a device ID, a user and a comment, shown in a
 * grid bound through bindingSource to a List<RegDevice2F3Mobile>. Object2Control parses VALUE with
 * SysOptionRegDevice2F3Mobile.FromXml and binds its list. ValidateValues rejects rows with a blank
 * ID, and Control2Object wraps that same bound list in a new object and writes its ToXml result
 * back. Toolbar buttons add and remove rows, while the image columns, a double click on the user
 * name and the Delete key pick or clear a row's user, each followed by a binding refresh.
 * Object2Control has to run first, since the list exists only once it sets the data source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ralraRex.Client.Core.Constants.F3Mobile;
using ralraRex.BusinessObjects;

namespace ralraRex.Client.Core.Constants
{
    public class UCSysOptionRegDevice2F3Mobile : UserControl, ISysOptionEditor
    {
        /// <summary>
        /// Holds the last parsed option; its list is bound directly, so grid edits change that
        /// list.
        /// </summary>
        private SysOptionRegDevice2F3Mobile _value;

        private IContainer components;
        private DataGridView dataGridView;
        private ToolStrip toolStrip;
        private ToolStripButton btnAdd;
        private ToolStripButton btnRemove;
        private BindingSource bindingSource;
        private DataGridViewTextBoxColumn colIMEI;
        private DataGridViewTextBoxColumn collUserName;
        private DataGridViewTextBoxColumn collIdUserGlobal;
        private DataGridViewImageColumn collUserButtonAdd;
        private DataGridViewImageColumn collUserButtonRemove;
        private DataGridViewTextBoxColumn colComment;

        public UCSysOptionRegDevice2F3Mobile()
        {
            InitializeComponent();

            btnAdd.Click += btnAdd_Click;
            btnRemove.Click += btnRemove_Click;

            dataGridView.CellClick += dataGridView_CellClick;
            dataGridView.CellDoubleClick += dataGridView_CellDoubleClick;
        }

        #region DataGridView events

        private void dataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Row index -1 is the header row, so header clicks are ignored. The user name column
            // is read-only, and a double click there opens the user selection instead of editing.
            if (e.RowIndex >= 0 && e.ColumnIndex == collUserName.Index)
                UserSelect(e.RowIndex);
        }

        private void dataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                // The two image columns act as buttons: one opens the user selection for the row,
                // and the other clears its user.
                if (e.ColumnIndex == collUserButtonAdd.Index)
                    UserSelect(e.RowIndex);
                else if (e.ColumnIndex == collUserButtonRemove.Index)
                    UserRemove(e.RowIndex);
            }
        }

        #endregion

        private void UserSelect(int rowIndex)
        {
            // DataBoundItem does not cast for rows not backed by a RegDevice2F3Mobile, so those
            // rows are skipped.
            var REGDEVICE2F3MOBILE = dataGridView.Rows[rowIndex].DataBoundItem as RegDevice2F3Mobile;
            if (REGDEVICE2F3MOBILE != null)
            {
                REGDEVICE2F3MOBILE.UserSelector.SelectData();
                // ResetBindings(false) makes the grid reread item values after the selector has
                // run, without treating the column schema as changed.
                bindingSource.ResetBindings(false);
            }
        }

        private void UserRemove(int rowIndex)
        {
            var REGDEVICE2F3MOBILE = dataGridView.Rows[rowIndex].DataBoundItem as RegDevice2F3Mobile;
            if (REGDEVICE2F3MOBILE != null)
            {
                REGDEVICE2F3MOBILE.UserClear();
                bindingSource.ResetBindings(false);
            }
        }
        public UserControl Control
        {
            get { return this; }
        }

        public Exception ValidateValues()
        {
            // Only null, empty or whitespace IDs are rejected; duplicate IDs pass.
            if (IsAnyEntryIMEIEmpty()) 
                return new Exception("В таблице есть строки с незаполненным ИД устройства.");
            return null;
        }

        public void Control2Object(SYS_OPTION item)
        {
            var soReg = new SysOptionRegDevice2F3Mobile();
            // The bound list itself is saved, including rows added with the toolbar; if
            // Object2Control never set a List, the cast gives null.
            soReg.RegDevice2F3MobileList = (bindingSource.DataSource as List<RegDevice2F3Mobile>);
            item.VALUE = soReg.ToXml();
        }

        public void Object2Control(SYS_OPTION item)
        {
            try
            {
                // An empty VALUE binds an empty list, so rows can still be added.
                if (!string.IsNullOrEmpty(item.VALUE))
                {
                    _value = SysOptionRegDevice2F3Mobile.FromXml(item.VALUE);
                    // A parsed option without a list also gets an empty one, so the grid has a
                    // List to add to.
                    bindingSource.DataSource = _value.RegDevice2F3MobileList ?? new List<RegDevice2F3Mobile>();
                }
                else
                {
                    bindingSource.DataSource = new List<RegDevice2F3Mobile>();
                }
            }
            catch (Exception exc)
            {
                // If parsing fails, the error is shown and the earlier data source stays bound.
                MessageBox.Show("Не удалось получить значение системной константы" + Environment.NewLine + exc.Message, "Регистрация устройства для F3Mobile", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Chooses what F3MobileAction does with the current row.
        /// </summary>
        public enum EAction
        {
            Add,
            Edit,
            Remove
        }
        //Добавление, редактирование или удаление записи
        private void F3MobileAction(EAction action, RegDevice2F3Mobile RegDevice2F3Mobile)
        {
            // The current row is read first: Add ignores it, while Edit and Remove do nothing when
            // no row is current (index -1).
            int index = GetCurrentIndex();
            if (action == EAction.Add)
            {
                // BindingSource.Add appends to the underlying List, so the new row is part of what
                // Control2Object saves.
                bindingSource.Add(RegDevice2F3Mobile);
            }
            else if (action == EAction.Edit)
            {
                if (index >= 0)
                {
                    bindingSource[index] = RegDevice2F3Mobile;
                }
            }
            else if (action == EAction.Remove)
            {
                if (index >= 0)
                {
                    bindingSource.RemoveAt(index);
                }
            }
        }
        private int GetCurrentIndex()
        {
            // CurrentRow is null when the grid has no current cell, which gives -1.
            return dataGridView.CurrentRow!=null ? dataGridView.CurrentRow.Index : -1 ;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Rows come only from this button, because AllowUserToAddRows is false in
            // InitializeComponent.
            var regEntry = new RegDevice2F3Mobile();
            F3MobileAction(EAction.Add, regEntry);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Removes only the row holding the current cell, not every selected row.
            F3MobileAction(EAction.Remove, null);
        }

        private bool IsAnyEntryIMEIEmpty()
        {
            var items = (bindingSource.DataSource as List<RegDevice2F3Mobile>);
            // A missing or empty list counts as having no blank IDs, so validation passes.
            if (items != null && items.Any())
            {
                return items.Any(item => string.IsNullOrWhiteSpace(item.IMEI)); 
            }
            return false;
        }
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Pressing Delete with exactly one selected cell in the user name column clears that
            // row's user, the same as the remove image column.
            if (keyData == Keys.Delete
                && dataGridView.SelectedCells != null
                && dataGridView.SelectedCells.Count == 1)
            {
                var cell = dataGridView.SelectedCells[0];
                if (cell.ColumnIndex == collUserName.Index)
                {
                    var REGDEVICE2F3MOBILE = dataGridView.Rows[cell.RowIndex].DataBoundItem as RegDevice2F3Mobile;
                    if (REGDEVICE2F3MOBILE != null)
                    {
                        REGDEVICE2F3MOBILE.UserClear();
                        bindingSource.ResetBindings(false);
                    }
                }
            }
            // The key is still passed to the base handler, so Delete is not consumed here.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This is the designer layout. The column order (ID, user name, hidden global user ID, add
        /// image, remove image, comment) sets the indices the click handlers compare against.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UCSysOptionRegDevice2F3Mobile));
            this.dataGridView = new DataGridView();
            this.bindingSource = new BindingSource(this.components);
            this.toolStrip = new ToolStrip();
            this.btnAdd = new ToolStripButton();
            this.btnRemove = new ToolStripButton();
            this.colIMEI = new DataGridViewTextBoxColumn();
            this.collUserName = new DataGridViewTextBoxColumn();
            this.collIdUserGlobal = new DataGridViewTextBoxColumn();
            this.collUserButtonAdd = new DataGridViewImageColumn();
            this.collUserButtonRemove = new DataGridViewImageColumn();
            this.colComment = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.dataGridView)).BeginInit();
            ((ISupportInitialize)(this.bindingSource)).BeginInit();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AutoGenerateColumns = false;
            this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new DataGridViewColumn[] {
                this.colIMEI,
                this.collUserName,
                this.collIdUserGlobal,
                this.collUserButtonAdd,
                this.collUserButtonRemove,
                this.colComment});
            this.dataGridView.DataSource = this.bindingSource;
            this.dataGridView.Dock = DockStyle.Fill;
            this.dataGridView.Location = new Point(0, 25);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.Size = new Size(723, 289);
            this.dataGridView.TabIndex = 3;
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new ToolStripItem[] {
                this.btnAdd,
                this.btnRemove});
            this.toolStrip.Location = new Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new Size(723, 25);
            this.toolStrip.TabIndex = 2;
            this.toolStrip.Text = "toolStrip1";
            // 
            // btnAdd
            // 
            this.btnAdd.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnAdd.Image = ((Image)(resources.GetObject("btnAdd.Image")));
            this.btnAdd.ImageTransparentColor = Color.Magenta;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(23, 22);
            this.btnAdd.ToolTipText = "Добавить";
            // 
            // btnRemove
            // 
            this.btnRemove.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnRemove.Image = ((Image)(resources.GetObject("btnRemove.Image")));
            this.btnRemove.ImageTransparentColor = Color.Magenta;
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new Size(23, 22);
            this.btnRemove.Text = "Удалить";
            // 
            // colIMEI
            // 
            this.colIMEI.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.colIMEI.DataPropertyName = "IMEI";
            this.colIMEI.FillWeight = 119.797F;
            this.colIMEI.Frozen = true;
            this.colIMEI.HeaderText = "ИД устройства";
            this.colIMEI.Name = "colIMEI";
            this.colIMEI.ToolTipText = "Фабричный номер телефона";
            this.colIMEI.Width = 150;
            // 
            // collUserName
            // 
            this.collUserName.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.collUserName.DataPropertyName = "UserName";
            this.collUserName.FillWeight = 119.797F;
            this.collUserName.Frozen = true;
            this.collUserName.HeaderText = "Пользователь";
            this.collUserName.Name = "collUserName";
            this.collUserName.ReadOnly = true;
            this.collUserName.ToolTipText = "Пользователь";
            this.collUserName.Width = 250;
            // 
            // collIdUserGlobal
            // 
            this.collIdUserGlobal.DataPropertyName = "IdUserGlobal";
            this.collIdUserGlobal.HeaderText = "";
            this.collIdUserGlobal.Name = "collIdUserGlobal";
            this.collIdUserGlobal.ReadOnly = true;
            this.collIdUserGlobal.Visible = false;
            // 
            // collUserButtonAdd
            // 
            this.collUserButtonAdd.DataPropertyName = "UserButtonAdd";
            this.collUserButtonAdd.FillWeight = 40.60914F;
            this.collUserButtonAdd.HeaderText = "";
            this.collUserButtonAdd.Image = Properties.Resources.add;
            this.collUserButtonAdd.Name = "collUserButtonAdd";
            this.collUserButtonAdd.Resizable = DataGridViewTriState.False;
            this.collUserButtonAdd.ToolTipText = "Добавить пользователя";
            this.collUserButtonAdd.Width = 30;
            // 
            // collUserButtonRemove
            // 
            this.collUserButtonRemove.HeaderText = "";
            this.collUserButtonRemove.Image = Properties.Resources.delete;
            this.collUserButtonRemove.Name = "collUserButtonRemove";
            this.collUserButtonRemove.Resizable = DataGridViewTriState.False;
            this.collUserButtonRemove.SortMode = DataGridViewColumnSortMode.Automatic;
            this.collUserButtonRemove.ToolTipText = "Удалить пользователя";
            this.collUserButtonRemove.Width = 30;
            // 
            // colComment
            // 
            this.colComment.DataPropertyName = "Comment";
            this.colComment.FillWeight = 119.797F;
            this.colComment.HeaderText = "Комментарий";
            this.colComment.Name = "colComment";
            this.colComment.ToolTipText = "Комментарий";
            this.colComment.Width = 220;
            // 
            // UCSysOptionRegDevice2F3Mobile
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.toolStrip);
            this.Name = "UCSysOptionRegDevice2F3Mobile";
            this.Size = new Size(723, 314);
            ((ISupportInitialize)(this.dataGridView)).EndInit();
            ((ISupportInitialize)(this.bindingSource)).EndInit();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
