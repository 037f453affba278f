/*
 * Windows Forms editor for the list of supplier data checks: a grid bound to the checks' items
 * and, below a splitter, a group box that hosts the parameter editing control of the current
 * check. When the current row changes, the edits in the hosted control are saved back first; then
 * the box is cleared and the new check's control, if it has one, is filled and made read-only when
 * the form cannot modify. In the grid only combo box cells can be edited, and their choices are
 * rebuilt from the action enumeration each time editing starts. Control2Object saves the
 * parameters shown at that moment.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck
{
    public class SupplierDataChecksForm : BaseForm, IBaseFormMethods
    {
        private System.ComponentModel.IContainer components = null;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecChecks;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Splitter splitter1;

        public SupplierDataChecksForm() {
            this.InitializeComponent();
            // The handlers are attached after InitializeComponent, since tecChecks is created
            // there.
            this.tecChecks.DataGridView.CellFormatting += OnCellFormatting;
            this.tecChecks.GridCellBeginEdit += this.OnGridCellBeginEdit;
            this.tecChecks.BindingSource.CurrentItemChanged += this.OnCurrentChanged;
        }

        private void OnCurrentChanged(object sender, EventArgs e) {
            var item = (SUPPLIER_DATA_CHECK)this.tecChecks.BindingSource.Current;
            
            // Saving must come before clearing, because the control still in the box holds the
            // edits of the previously selected check.
            this.SaveCurrentParam();

            this.groupBox1.Controls.Clear();
            if (item == null) {
                return;
            }
            ISupplierDataCheckParameter param = item.Parameters;
            // Checks without parameters leave the box empty.
            if (!param.HasParameters) {
                return;
            }

            ISupplierDataCheckParameterEditingControl ctrl = param.Control;
            if (ctrl == null) {
                return;
            }

            var control = (Control)ctrl;
            control.Dock = DockStyle.Fill;
            this.groupBox1.Controls.Add(control);
            // Object2Control fills the control from the check's parameter; SaveCurrentParam later
            // writes its values back through Control2Object.
            ctrl.Object2Control(param);
            ctrl.ReadOnly = !this.CanModify;
        }

        private void OnGridCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e) {
            // Without modify rights every cell edit is cancelled.
            if (!CanModify) {
                e.Cancel = true;
                return;
            }

            DataGridViewCell cell = ((DataGridView)sender)[e.ColumnIndex, e.RowIndex];
            if (cell is ComboBoxCell) {
                var combo = (ComboBoxCell)cell;
                combo.Items.Clear();
                // Distinct keeps one entry for enum names that share a value, so each action
                // appears once in the list.
                Array items = Enum.GetValues(typeof(SupplierDataCheckAction)).Cast<SupplierDataCheckAction>().Distinct().ToArray();
                foreach (SupplierDataCheckAction action in items) {
                    combo.Items.Add(new SupplierDataCheckActionDescription(action));
                }
            } else {
                // Any cell that is not a combo box cell stays read-only.
                e.Cancel = true;
            }
        }

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
            var grid = (DataGridView)sender;
            DataGridViewCell curCell = grid.CurrentCell;
            if (curCell == null) {
                return;
            }

            // Row header cells report column index -1, the same as the template's header cell, and
            // keep their normal formatting.
            if (grid.RowTemplate.HeaderCell.ColumnIndex == e.ColumnIndex) {
                return;
            }

            // Using the normal colours as selection colours hides the highlight on the current
            // cell only.
            if (curCell.RowIndex == e.RowIndex && curCell.ColumnIndex == e.ColumnIndex) {
                e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
                e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
            }
        }
        public void Object2Control(IBusinessObject editObject)
        {
            var items = (SUPPLIER_DATA_CHECKS)editObject;
            // Binds the grid to the Items of a SUPPLIER_DATA_CHECKS object; any other object type
            // makes the cast throw.
            this.tecChecks.DataSource = items.Items;
        }

        public void SetControlsState(bool canModify)
        {
        }

        public void Control2Object(IBusinessObject editObject)
        {
            // Writes back the parameters of the check currently shown in the group box.
            this.SaveCurrentParam();
        }

        private void SaveCurrentParam() {
            foreach (Control ctrl in this.groupBox1.Controls) {
                // OnCurrentChanged leaves at most one editing control in the box, but every
                // control of that kind found there is saved.
                if (ctrl is ISupplierDataCheckParameterEditingControl) {
                    ((ISupplierDataCheckParameterEditingControl)ctrl).Control2Object();
                }
            }
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            return true;
        }

        public string DocumentType
        {
            get { return "Контроль данных"; }
        }

        private void SupplierDataChecksForm_Load(object sender, EventArgs e)
        {
            // On load, the grid's context menu is emptied, whole rows are selected, header text
            // stays on one line, columns fill the width and rows grow to fit their content.
            tecChecks.ContextMenuGrid.Items.Clear();
            tecChecks.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecChecks.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            tecChecks.DataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            tecChecks.DataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {

                components.Dispose();

            }
            base.Dispose(disposing);

        }

        /// <summary>

        /// Required method for Designer support - do not modify

        /// the contents of this method with the code editor.

        /// </summary>

        private void InitializeComponent() {
            this.tecChecks = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(662, 5);
            this.bOK.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.bOK.Size = new System.Drawing.Size(100, 26);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(762, 5);
            this.bCancel.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.bCancel.Size = new System.Drawing.Size(100, 26);
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(562, 5);
            this.bSave.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.bSave.Size = new System.Drawing.Size(100, 26);
            // 
            // pBottom
            // 
            this.pBottom.Location = new System.Drawing.Point(0, 468);
            this.pBottom.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.pBottom.Padding = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.pBottom.Size = new System.Drawing.Size(867, 36);
            // 
            // bPrev
            // 
            this.bPrev.Location = new System.Drawing.Point(338, 5);
            this.bPrev.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.bPrev.Size = new System.Drawing.Size(112, 26);
            // 
            // bNext
            // 
            this.bNext.Location = new System.Drawing.Point(450, 5);
            this.bNext.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.bNext.Size = new System.Drawing.Size(112, 26);
            // 
            // tecChecks
            // 
            this.tecChecks.DataSource = null;
            this.tecChecks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecChecks.Location = new System.Drawing.Point(0, 0);
            this.tecChecks.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.tecChecks.Mnemocode = "SUPPLIER_DATA_CHECKS";
            this.tecChecks.Name = "tecChecks";
            this.tecChecks.ObjectList = null;
            this.tecChecks.SearchingEnabled = true;
            this.tecChecks.Size = new System.Drawing.Size(867, 297);
            this.tecChecks.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox1.Location = new System.Drawing.Point(0, 301);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(867, 167);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Параметры";
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 297);
            this.splitter1.Margin = new System.Windows.Forms.Padding(4);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(867, 4);
            this.splitter1.TabIndex = 3;
            this.splitter1.TabStop = false;
            // 
            // SupplierDataChecksForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(867, 504);
            this.Controls.Add(this.tecChecks);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.groupBox1);
            this.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.Name = "SupplierDataChecksForm";
            this.Text = "SupplierDataChecksForm";
            this.Load += new System.EventHandler(this.SupplierDataChecksForm_Load);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.splitter1, 0);
            this.Controls.SetChildIndex(this.tecChecks, 0);
            this.pBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
