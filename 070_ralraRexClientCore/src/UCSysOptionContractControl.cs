/*
 * Edits one SYS_OPTION whose VALUE holds the XML form of a SysOptionContractControl: a flag
 * allowing invoices over the contract sum, and a list of role names. Object2Control parses VALUE
 * into the checkbox and the _roles list, and Control2Object builds a fresh settings object from
 * them and writes its XML back. _roles is the grid's data source, so the add and remove handlers
 * change the grid by editing that list. The add and remove buttons follow the checkbox state.
 */
using ralraRex.BusinessObjects;
using ralraRex.Dictionary.Client;
using ralraRex.MetaData.Cache;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ralraRex.Client.Core
{
    public class UCSysOptionContractControl : UserControl, ISysOptionEditor
    {
        private IContainer components;
        private CheckBox cbAllowSavingInvoiceWithSumExcess;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private DataGridView gridRoles;
        private ToolStrip toolStrip1;
        private ToolStripButton btnAddRole;
        private ToolStripButton btnRemoveRole;
        private DataGridViewTextBoxColumn colRole;
        private Label label1;

        /// <summary>
        /// Bound to gridRoles; each item's Text fills colRole through its DataPropertyName, and the
        /// list order is the order Control2Object saves.
        /// </summary>
        private readonly BindingList<GridItem> _roles = new BindingList<GridItem>();

        /// <summary>
        /// The grid is read-only, with no new-row line and whole-row selection, so rows change only
        /// through _roles and RemoveRole_Click can use SelectedRows; AutoGenerateColumns is off, so
        /// colRole is the only column.
        /// </summary>
        public UCSysOptionContractControl()
        {
            InitializeComponent();
            gridRoles.AllowUserToAddRows = false;
            gridRoles.AutoGenerateColumns = false;
            gridRoles.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gridRoles.ReadOnly = true;
            btnAddRole.Click += AddRole_Click;
            btnRemoveRole.Click += RemoveRole_Click;
            cbAllowSavingInvoiceWithSumExcess.CheckedChanged += AllowSavingInvoiceWithSumExcess_CheckedChanged;
            gridRoles.DataSource = _roles;
        }

        public UserControl Control
        {
            get { return this; }
        }

        public Exception ValidateValues()
        {
            return null;
        }

        public void Control2Object(SYS_OPTION item)
        {
            var opt = new SysOptionContractControl();

            opt.AllowSavingInvoiceWithSumExcess = cbAllowSavingInvoiceWithSumExcess.Checked;
            opt.Roles.AddRange(_roles.Select(r => r.Text));

            item.VALUE = opt.ToXml();
        }

        public void Object2Control(SYS_OPTION item)
        {
            var opt = SysOptionContractControl.FromXml(item.VALUE);

            cbAllowSavingInvoiceWithSumExcess.Checked = opt.AllowSavingInvoiceWithSumExcess;
            // Called directly because CheckedChanged fires only when the value changes: loading
            // false into an already unchecked box would otherwise leave the buttons enabled.
            SetEnabled(opt.AllowSavingInvoiceWithSumExcess);
            _roles.Clear();
            foreach (var role in opt.Roles)
            {
                _roles.Add(new GridItem(role));
            }
        }

        /// <summary>
        /// Nothing is added when the role picker is closed without a selection; a role whose text
        /// already equals an entry (case-sensitive) is skipped, so the saved list has no
        /// duplicates.
        /// </summary>
        private void AddRole_Click(object sender, EventArgs e)
        {
            using (var view = AppManager.GetPluginView("ROLES"))
            {
                view.Show(ESelectMode.SELECT);
                if (view.SelectResult)
                {
                    var controller = view.Grid(0);
                    var row = controller.SelectedRow() as DataRow;
                    controller.RowGuid(row);
                    var text = controller.RowText(row);
                    if (!_roles.Any(r => r.Text == text))
                    {
                        _roles.Add(new GridItem(text));
                    }
                }
            }
        }

        /// <summary>
        /// Removes the bound item of each selected row; does nothing when no row is selected.
        /// </summary>
        private void RemoveRole_Click(object sender, EventArgs e)
        {
            if (gridRoles.SelectedRows.Count > 0)
            {
                foreach (DataGridViewRow row in gridRoles.SelectedRows)
                {
                    var r = row.DataBoundItem as GridItem;
                    _roles.Remove(r);
                }
            }
        }

        private void SetEnabled(bool isEnabled)
        {
            btnAddRole.Enabled = isEnabled;
            btnRemoveRole.Enabled = isEnabled;
        }

        private void AllowSavingInvoiceWithSumExcess_CheckedChanged(object sender, EventArgs e)
        {
            SetEnabled(cbAllowSavingInvoiceWithSumExcess.Checked);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            cbAllowSavingInvoiceWithSumExcess = new CheckBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            panel1 = new Panel();
            gridRoles = new DataGridView();
            colRole = new DataGridViewTextBoxColumn();
            toolStrip1 = new ToolStrip();
            btnAddRole = new ToolStripButton();
            btnRemoveRole = new ToolStripButton();
            label1 = new Label();
            tableLayoutPanel1.SuspendLayout();
            panel1.SuspendLayout();
            ((ISupportInitialize)gridRoles).BeginInit();
            toolStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // cbAllowSavingInvoiceWithSumExcess
            // 
            cbAllowSavingInvoiceWithSumExcess.AutoSize = true;
            cbAllowSavingInvoiceWithSumExcess.Location = new Point(3, 3);
            cbAllowSavingInvoiceWithSumExcess.Name = "cbAllowSavingInvoiceWithSumExcess";
            cbAllowSavingInvoiceWithSumExcess.Size = new Size(349, 17);
            cbAllowSavingInvoiceWithSumExcess.TabIndex = 0;
            cbAllowSavingInvoiceWithSumExcess.Text = "Разрешить сохранение ПН с превышением суммы по договору";
            cbAllowSavingInvoiceWithSumExcess.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(cbAllowSavingInvoiceWithSumExcess, 0, 0);
            tableLayoutPanel1.Controls.Add(panel1, 0, 2);
            tableLayoutPanel1.Controls.Add(label1, 0, 1);
            tableLayoutPanel1.Dock = DockStyle.Left;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.Size = new Size(372, 478);
            tableLayoutPanel1.TabIndex = 1;
            // 
            // panel1
            // 
            panel1.Controls.Add(gridRoles);
            panel1.Controls.Add(toolStrip1);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(3, 51);
            panel1.Name = "panel1";
            panel1.Size = new Size(366, 424);
            panel1.TabIndex = 1;
            // 
            // gridRoles
            // 
            gridRoles.BackgroundColor = SystemColors.Control;
            gridRoles.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gridRoles.Columns.AddRange(new DataGridViewColumn[] { colRole });
            gridRoles.Dock = DockStyle.Fill;
            gridRoles.Location = new Point(0, 25);
            gridRoles.Name = "gridRoles";
            gridRoles.Size = new Size(366, 399);
            gridRoles.TabIndex = 1;
            // 
            // colRole
            // 
            colRole.DataPropertyName = "Text";
            colRole.HeaderText = "Роль";
            colRole.Name = "colRole";
            colRole.Width = 300;
            // 
            // toolStrip1
            // 
            toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip1.Items.AddRange(new ToolStripItem[] { btnAddRole, btnRemoveRole });
            toolStrip1.Location = new Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new Size(366, 25);
            toolStrip1.TabIndex = 0;
            toolStrip1.Text = "toolStrip1";
            // 
            // btnAddRole
            // 
            btnAddRole.DisplayStyle = ToolStripItemDisplayStyle.Image;
            btnAddRole.Image = Properties.Resources.@add;
            btnAddRole.ImageTransparentColor = Color.Magenta;
            btnAddRole.Name = "btnAddRole";
            btnAddRole.Size = new Size(23, 22);
            btnAddRole.Text = "Добавить роль";
            // 
            // btnRemoveRole
            // 
            btnRemoveRole.DisplayStyle = ToolStripItemDisplayStyle.Image;
            btnRemoveRole.Image = Properties.Resources.delete;
            btnRemoveRole.ImageTransparentColor = Color.Magenta;
            btnRemoveRole.Name = "btnRemoveRole";
            btnRemoveRole.Size = new Size(23, 22);
            btnRemoveRole.Text = "Удалить роль";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(4, 28);
            label1.Margin = new Padding(4);
            label1.Name = "label1";
            label1.Size = new Size(321, 13);
            label1.TabIndex = 2;
            label1.Text = "Разрешить отработку ПН с превышением следующим ролям:";
            // 
            // UCSysOptionContractControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel1);
            Name = "UCSysOptionContractControl";
            Size = new Size(681, 478);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((ISupportInitialize)gridRoles).EndInit();
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ResumeLayout(false);
        }

        internal class GridItem
        {
            public string Text { get; set; }
            public GridItem(string text)
            {
                Text = text;
            }
        }
    }
}
