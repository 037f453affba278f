/*
 * Shows a replication snapshot config's dictionary, document and SQL lists in three grids, each
 * bound to its own BindingSource. ObjectToControl stores the config, rebuilds every grid's columns
 * and then binds the lists. buttonAdd_Click reads the stored config, so ObjectToControl must run
 * first. Pressing Space in the dictionary or document grid sets all selected tick boxes to one
 * shared value. The constructor takes the SQL and variables tabs off the tab control, leaving two
 * visible tabs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ReplicationLib.Snapshot
{
    public class ReplicationSnapshotConfigItemsControl : UserControl
    {
        /// <summary>
        /// The config last passed to ObjectToControl. Its Dictionaries, Documents and SqlBody lists
        /// are the grids' data, and buttonAdd_Click appends to its SqlBody.
        /// </summary>
        private REPLICATION_SNAPSHOT_CONFIG m_ReplicationSnapshotConfig;

        /// <summary>
        /// Each grid has its own BindingSource, so one list can be refreshed alone, as
        /// buttonAdd_Click does for the SQL list.
        /// </summary>
        private readonly BindingSource m_BindingSourceModelDictionary = new BindingSource();
        private readonly BindingSource m_BindingSourceModelDocument = new BindingSource();
        private readonly BindingSource m_BindingSourceSqlCode = new BindingSource();
        
        public ReplicationSnapshotConfigItemsControl()
        {
            InitializeComponent();
            // Both pages are built in InitializeComponent and then removed here, so only the
            // dictionary and document tabs show. The pages remain referenced by their fields.
            tabControlReplModel.TabPages.Remove(tabPageCode);
            tabControlReplModel.TabPages.Remove(tabPageSysOption);
        }

        public void ObjectToControl(REPLICATION_SNAPSHOT_CONFIG aValue)
        {
            // The columns are cleared and rebuilt on every call, so calling ObjectToControl again
            // does not add duplicate columns.
            InitializeDataGridView();
            m_ReplicationSnapshotConfig = aValue;

            // The binding sources get their lists before they are assigned to the grids. Each grid
            // therefore binds to a filled source and uses the explicit columns.
            m_BindingSourceSqlCode.DataSource = m_ReplicationSnapshotConfig.SqlBody;
            m_BindingSourceModelDictionary.DataSource = m_ReplicationSnapshotConfig.Dictionaries;
            m_BindingSourceModelDocument.DataSource = m_ReplicationSnapshotConfig.Documents;

            dgvModelDictionary.DataSource = m_BindingSourceModelDictionary;
            dgvModelDocument.DataSource = m_BindingSourceModelDocument;
            dgvSqlCode.DataSource = m_BindingSourceSqlCode;
        }

        public void ControlToObject(REPLICATION_SNAPSHOT_CONFIG aValue)
        {
        }

        private void InitializeDataGridView()
        {
            // ValueType tells each column to expect string or bool values from the bound
            // properties. The bool cell type gives the EXPORT tick boxes that InvertValues looks
            // for.
            DataGridViewTextBoxCell textBoxCell = new DataGridViewTextBoxCell() { ValueType = typeof(string) };
            DataGridViewCheckBoxCell checkBoxCell = new DataGridViewCheckBoxCell() { ValueType = typeof(bool) };
            {
                dgvModelDictionary.Columns.Clear();
                // With AutoGenerateColumns off, only the columns added below appear. Each is
                // matched to a property of the bound items by its DataPropertyName.
                dgvModelDictionary.AutoGenerateColumns = false;
                dgvModelDictionary.AllowUserToAddRows = false;
                dgvModelDictionary.AllowUserToResizeRows = false;
                dgvModelDictionary.RowHeadersWidth = 24;
                dgvModelDictionary.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;

                DataGridViewColumn column1 = new DataGridViewColumn(textBoxCell);
                column1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                // Only the name column is read-only. The EXPORT tick box stays editable, so Space
                // can toggle it.
                column1.ReadOnly = true;
                column1.HeaderText = "Справочник";
                column1.DataPropertyName = "DOC_NAME";
                dgvModelDictionary.Columns.Add(column1);

                DataGridViewColumn column2 = new DataGridViewColumn(checkBoxCell);
                column2.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                column2.Width = 60;
                column2.HeaderText = "Экспорт";
                column2.DataPropertyName = "EXPORT";
                dgvModelDictionary.Columns.Add(column2);
            }
            {
                dgvModelDocument.Columns.Clear();
                dgvModelDocument.AutoGenerateColumns = false;
                dgvModelDocument.AllowUserToAddRows = false;
                dgvModelDocument.AllowUserToResizeRows = false;
                dgvModelDocument.RowHeadersWidth = 24;
                dgvModelDocument.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;

                DataGridViewColumn column1 = new DataGridViewColumn(textBoxCell);
                column1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                column1.ReadOnly = true;
                column1.HeaderText = "Документ";
                column1.DataPropertyName = "DOC_NAME";
                dgvModelDocument.Columns.Add(column1);

                DataGridViewColumn column2 = new DataGridViewColumn(checkBoxCell);
                column2.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                column2.Width = 60;
                column2.HeaderText = "Экспорт";
                column2.DataPropertyName = "EXPORT";
                dgvModelDocument.Columns.Add(column2);
            }
            {
                dgvSqlCode.Columns.Clear();
                dgvSqlCode.AutoGenerateColumns = false;
                dgvSqlCode.AllowUserToAddRows = false;
                dgvSqlCode.AllowUserToResizeRows = false;
                dgvSqlCode.RowHeadersWidth = 24;
                dgvSqlCode.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;

                DataGridViewColumn column1 = new DataGridViewColumn(textBoxCell);
                column1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                column1.ReadOnly = true;
                column1.HeaderText = "Наименование";
                column1.DataPropertyName = "NAME";
                dgvSqlCode.Columns.Add(column1);

                DataGridViewColumn column2 = new DataGridViewColumn(textBoxCell);
                column2.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                column2.Width = 90;
                column2.HeaderText = "Тип";
                // The type and sequence columns bind to description properties, not to the EType
                // and ESequence values. The whole grid is also read-only, set in
                // InitializeComponent.
                column2.DataPropertyName = "TypeDescription";
                dgvSqlCode.Columns.Add(column2);

                DataGridViewColumn column3 = new DataGridViewColumn(textBoxCell);
                column3.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                column3.Width = 140;
                column3.HeaderText = "Запускать";
                column3.DataPropertyName = "SequenceDescription";
                dgvSqlCode.Columns.Add(column3);
            }
        }

        /// <summary>
        /// The first bool cell yielded by SelectedCells sets the target value, which is the
        /// opposite of its current value. Every other selected bool cell gets that same value
        /// instead of being flipped on its own. For example, if the cells yield true, false, true,
        /// all three become false. Cells whose value is not a bool, including null, are skipped,
        /// and an empty selection changes nothing. Any exception raised while setting values is
        /// shown in an error box instead of being passed on.
        /// </summary>
        private static void InvertValues(object aDataGridView)
        {
            DataGridView aDataGrid = aDataGridView as DataGridView;
            if (aDataGrid == null) {
                return;
            }
            int k = 0;
            bool value = true;
            try {
                foreach (DataGridViewCell item in aDataGrid.SelectedCells) {
                    if (item.Value is bool) {
                        if (k++ == 0) {
                            value = !(bool)item.Value;
                        }
                        item.Value = value;
                    }
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Space) {
                // Space is intercepted only when a model grid is the active control. Other keys,
                // and Space in other controls, go to the base handler.
                if (this.ActiveControl == dgvModelDictionary || this.ActiveControl == dgvModelDocument) {
                    InvertValues(this.ActiveControl);
                    // Returning true reports the key as handled, so the grid does not toggle the
                    // current tick box again after the inversion.
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // The new row takes the config's ID, a Procedure type and a BeforeData sequence. Its
            // name and body are fixed prefixes followed by DateTime.Now.
            REPLICATION_SNAPSHOT_CONFIG_SQL item = new REPLICATION_SNAPSHOT_CONFIG_SQL {
                ID_REPLICATION_SNAPSHOT_CONFIG = m_ReplicationSnapshotConfig.ID_REPLICATION_SNAPSHOT_CONFIG,
                NAME = "NAME " + DateTime.Now,
                EType = SnapShotSqlType.Procedure,
                ESequence = SnapShotSqlSequence.BeforeData,
                SQL_BODY = "SQL_BODY " + DateTime.Now
            };
            
            m_ReplicationSnapshotConfig.SqlBody.Add(item);
            // The item is added to the list directly rather than through the BindingSource.
            // ResetBindings(true) therefore makes the grid re-read the list and its schema.
            m_BindingSourceSqlCode.ResetBindings(true);
        }

        private void buttonEdit_Click(object sender, EventArgs e)
        {

        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {

        }

        private IContainer components;
        private TabControl tabControlReplModel;
        private TabPage tabModelDictionary;
        private TabPage tabModelDocument;
        private TabPage tabPageCode;
        private TabPage tabPageSysOption;
        public DataGridView dgvModelDictionary;
        public DataGridView dgvModelDocument;
        private Panel panel1;
        public DataGridView dgvSqlCode;
        private Button buttonDelete;
        private Button buttonAdd;
        private Button buttonEdit;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the tab control with its four pages, the three grids and the button panel. Layout
        /// is suspended and each grid is bracketed by BeginInit/EndInit, so the settings apply
        /// together at the end. The SQL grid sits at y=38, below the 32-pixel top-docked panel, and
        /// its four anchors make it resize with the page.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControlReplModel = new TabControl();
            this.tabModelDictionary = new TabPage();
            this.dgvModelDictionary = new DataGridView();
            this.tabModelDocument = new TabPage();
            this.dgvModelDocument = new DataGridView();
            this.tabPageCode = new TabPage();
            this.panel1 = new Panel();
            this.buttonEdit = new Button();
            this.buttonDelete = new Button();
            this.buttonAdd = new Button();
            this.dgvSqlCode = new DataGridView();
            this.tabPageSysOption = new TabPage();
            this.tabControlReplModel.SuspendLayout();
            this.tabModelDictionary.SuspendLayout();
            ((ISupportInitialize)(this.dgvModelDictionary)).BeginInit();
            this.tabModelDocument.SuspendLayout();
            ((ISupportInitialize)(this.dgvModelDocument)).BeginInit();
            this.tabPageCode.SuspendLayout();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.dgvSqlCode)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControlReplModel
            // 
            this.tabControlReplModel.Controls.Add(this.tabModelDictionary);
            this.tabControlReplModel.Controls.Add(this.tabModelDocument);
            this.tabControlReplModel.Controls.Add(this.tabPageCode);
            this.tabControlReplModel.Controls.Add(this.tabPageSysOption);
            this.tabControlReplModel.Dock = DockStyle.Fill;
            this.tabControlReplModel.Location = new Point(0, 0);
            this.tabControlReplModel.Name = "tabControlReplModel";
            this.tabControlReplModel.SelectedIndex = 0;
            this.tabControlReplModel.Size = new Size(453, 377);
            this.tabControlReplModel.TabIndex = 128;
            // 
            // tabModelDictionary
            // 
            this.tabModelDictionary.Controls.Add(this.dgvModelDictionary);
            this.tabModelDictionary.Location = new Point(4, 22);
            this.tabModelDictionary.Name = "tabModelDictionary";
            this.tabModelDictionary.Padding = new Padding(3);
            this.tabModelDictionary.Size = new Size(445, 351);
            this.tabModelDictionary.TabIndex = 1;
            this.tabModelDictionary.Text = "Модель \"Справочник\"";
            this.tabModelDictionary.UseVisualStyleBackColor = true;
            // 
            // dgvModelDictionary
            // 
            this.dgvModelDictionary.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvModelDictionary.Dock = DockStyle.Fill;
            this.dgvModelDictionary.Location = new Point(3, 3);
            this.dgvModelDictionary.Name = "dgvModelDictionary";
            this.dgvModelDictionary.Size = new Size(439, 345);
            this.dgvModelDictionary.TabIndex = 10;
            // 
            // tabModelDocument
            // 
            this.tabModelDocument.Controls.Add(this.dgvModelDocument);
            this.tabModelDocument.Location = new Point(4, 22);
            this.tabModelDocument.Name = "tabModelDocument";
            this.tabModelDocument.Padding = new Padding(3);
            this.tabModelDocument.Size = new Size(445, 351);
            this.tabModelDocument.TabIndex = 0;
            this.tabModelDocument.Text = "Модель \"Документ\"";
            this.tabModelDocument.UseVisualStyleBackColor = true;
            // 
            // dgvModelDocument
            // 
            this.dgvModelDocument.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvModelDocument.Dock = DockStyle.Fill;
            this.dgvModelDocument.Location = new Point(3, 3);
            this.dgvModelDocument.Name = "dgvModelDocument";
            this.dgvModelDocument.Size = new Size(439, 345);
            this.dgvModelDocument.TabIndex = 9;
            // 
            // tabPageCode
            // 
            this.tabPageCode.Controls.Add(this.panel1);
            this.tabPageCode.Controls.Add(this.dgvSqlCode);
            this.tabPageCode.Location = new Point(4, 22);
            this.tabPageCode.Name = "tabPageCode";
            this.tabPageCode.Size = new Size(445, 351);
            this.tabPageCode.TabIndex = 2;
            this.tabPageCode.Text = "Код SQL";
            this.tabPageCode.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonEdit);
            this.panel1.Controls.Add(this.buttonDelete);
            this.panel1.Controls.Add(this.buttonAdd);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(445, 32);
            this.panel1.TabIndex = 11;
            // 
            // buttonEdit
            // 
            this.buttonEdit.Location = new Point(37, 3);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new Size(28, 23);
            this.buttonEdit.TabIndex = 2;
            this.buttonEdit.Text = "~";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new EventHandler(this.buttonEdit_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new Point(71, 3);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new Size(28, 23);
            this.buttonDelete.TabIndex = 1;
            this.buttonDelete.Text = "-";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new EventHandler(this.buttonDelete_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new Point(3, 3);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new Size(28, 23);
            this.buttonAdd.TabIndex = 0;
            this.buttonAdd.Text = "+";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);
            // 
            // dgvSqlCode
            // 
            this.dgvSqlCode.AllowUserToAddRows = false;
            this.dgvSqlCode.AllowUserToDeleteRows = false;
            this.dgvSqlCode.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvSqlCode.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSqlCode.Location = new Point(1, 38);
            this.dgvSqlCode.Name = "dgvSqlCode";
            this.dgvSqlCode.ReadOnly = true;
            this.dgvSqlCode.Size = new Size(440, 311);
            this.dgvSqlCode.TabIndex = 10;
            // 
            // tabPageSysOption
            // 
            this.tabPageSysOption.Location = new Point(4, 22);
            this.tabPageSysOption.Name = "tabPageSysOption";
            this.tabPageSysOption.Size = new Size(445, 351);
            this.tabPageSysOption.TabIndex = 3;
            this.tabPageSysOption.Text = "Переменные";
            this.tabPageSysOption.UseVisualStyleBackColor = true;
            // 
            // ReplicationSnapshotConfigItemsControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tabControlReplModel);
            this.Name = "ReplicationSnapshotConfigItemsControl";
            this.Size = new Size(453, 377);
            this.tabControlReplModel.ResumeLayout(false);
            this.tabModelDictionary.ResumeLayout(false);
            ((ISupportInitialize)(this.dgvModelDictionary)).EndInit();
            this.tabModelDocument.ResumeLayout(false);
            ((ISupportInitialize)(this.dgvModelDocument)).EndInit();
            this.tabPageCode.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)(this.dgvSqlCode)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
