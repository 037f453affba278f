/*
 * Lets the user correct a summary inventory in two linked grids: the top grid shows the
 * comparative-sheet rows for one summary inventory, and the bottom grid shows the item lines for
 * the goods in the selected top row. Initialize has to run after construction and before the form
 * is used, because it loads the top list and wires the grid events that the other handlers depend
 * on. Moving to another top row or toggling the diff-only checkbox reloads the bottom lines
 * through INVENTORY_SVED_BL, optionally keeping only barcode groups with a discrepancy. Ending an
 * edit in the top grid writes the shown bottom lines back, and closing the form warns while any
 * top row is not completed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.Inventory.Client.InventorySved.Correct;
using ralraRex.Inventory.Client.InventorySved.Reports;
using ralraRex.Inventory.Client.InventoryVed.New.Client;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Inventory.Client.InventorySved
{
    /// <summary>
    /// [Сводная инвентаризация] Корректировка
    /// </summary>
    public class InventorySvedCorrectForm : Form
    {
        /// <summary>
        /// Rows of the top grid, loaded once in Initialize; refreshBottomGrid indexes this list by
        /// the top binding position, and FormClosing scans it for completion.
        /// </summary>
        private List<INVENTORY_SVED_CORRECT> fComparativeSheet;
        /// <summary>
        /// The list currently bound to the bottom grid, which may be filtered. It is reassigned on
        /// every refresh, so CurrentCorrectItem and the save loop work on exactly the lines the
        /// user sees.
        /// </summary>
        private List<INVENTORY_SVED_CORRECT_ITEM> fComparativeSheetDetails;

        private INVENTORY_SVED_BL svedBl = new INVENTORY_SVED_BL();

        /// <summary>
        /// Summary inventory id, set by Initialize and passed to every load, update and report
        /// call.
        /// </summary>
        private Guid fInventorySvedId = Guid.Empty;
        public Guid InventorySvedId
        {
            get { return fInventorySvedId; }
            set { fInventorySvedId = value; }
        }

        /// <summary>
        /// Item under the bottom grid's cursor, or null when the bottom binding position is -1.
        /// </summary>
        public INVENTORY_SVED_CORRECT_ITEM CurrentCorrectItem
        {
            get 
            {
                INVENTORY_SVED_CORRECT_ITEM result = null;
                if (gridGoods.BindingSource.Position != -1)
                {
                    result = fComparativeSheetDetails[gridGoods.BindingSource.Position];
                }
                return result;
            }
        }

        private readonly InventoryCorrectRowStyle rowStyle = new InventoryCorrectRowStyle();

        #region WinForm
        private System.ComponentModel.IContainer components;

        private TableEditorControl gridComparativeSheet;
        private Button buttonExit;
        private TableEditorControl gridGoods;
        private Button buttonPrintOne;
        private Button buttonPrintAll;
        private Label labelCompleted;
        private SplitContainer splitContainer1;
        private CheckBox chkDiffOnly;
       
        /// <summary>
        /// Handle of the numeric editing control whose minus-blocking handlers are attached;
        /// IntPtr.Zero means none are attached.
        /// </summary>
        private IntPtr editHandle = IntPtr.Zero;

        #endregion

        public InventorySvedCorrectForm()
        {
            InitializeComponent();
        }

        /// <param name="itemGuid"></param>
        public void Initialize(Guid itemGuid)
        {
            fInventorySvedId = itemGuid;
            // The top list is loaded before binding so the grid never shows an empty source first.
            fComparativeSheet = svedBl.LoadComparativeSheet(itemGuid);

            gridComparativeSheet.BindingSource.PositionChanged += BindingSource_PositionChanged;
            gridComparativeSheet.DataSource = fComparativeSheet;
            gridComparativeSheet.DataGridView.ReadOnly = true;
            gridComparativeSheet.DataGridView.MultiSelect = false;
            gridComparativeSheet.DataGridView.AllowUserToAddRows = false;
            gridComparativeSheet.DataGridView.AllowUserToDeleteRows = false;
            gridComparativeSheet.GridCellEndEdit += gridComparativeSheet_GridCellEndEdit;

            gridGoods.DataGridView.MultiSelect = false;
            gridGoods.DataGridView.AllowUserToAddRows = false;
            gridGoods.DataGridView.AllowUserToDeleteRows = false;
            gridGoods.DataGridView.EditingControlShowing += DataGridView_EditingControlShowing;
            gridGoods.GridCellBeginEdit += gridGoods_GridCellBeginEdit;
        }

        /// <summary>
        /// Saves the quantities of the bottom lines now shown. A line that already has a global ved
        /// item id gets its real quantity updated. A line with no such id is collected only if its
        /// real quantity is above zero, so zero-quantity new lines are never created. Afterwards
        /// the bottom grid's pending edit is ended and the lines are reloaded from storage.
        /// </summary>
        private void gridComparativeSheet_GridCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            var addItems = new List<INVENTORY_SVED_CORRECT_ITEM>();
            
            foreach (var item in fComparativeSheetDetails)
            {
                if (item.ID_INVENTORY_VED_ITEM_GLOBAL != Guid.Empty)
                {
                    svedBl.UpdateVedItemRealQuantity(item.ID_INVENTORY_VED_ITEM_GLOBAL, item.ID_INVENTORY_VED_GLOBAL, fInventorySvedId, item.QUANTITY_REAL);
                }
                else if (item.QUANTITY_REAL > 0)
                {
                    addItems.Add(item);
                }
            }

            // New lines go into the most recent inventory ved of this summary inventory, inserted
            // in one batch by the helper.
            if (addItems.Any())
            {
                var invVedId = svedBl.GetLastInventoryVedId(fInventorySvedId);

                // выполняем заполнение отдельно, так как нужно использовать вставку в позицию
                var helper = new AddItemsHelperInventoryVed(invVedId);
                helper.AddItemsByCorretion(addItems);
            }

            gridGoods.DataGridView.EndEdit();
            
            refreshBottomGrid();
        }

        private void BindingSource_PositionChanged(object sender, EventArgs e)
        { 
            refreshBottomGrid();
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Closing is silent when every top row is COMPLETED, and also when the list is empty.
        /// Otherwise the user must confirm; the default button is No, and answering No cancels the
        /// close.
        /// </summary>
        private void InventorySvedCorrectForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            bool isCompleted = true;

            foreach (var item in fComparativeSheet)
            {
                if (!item.COMPLETED)
                {
                    isCompleted = false;
                    break;
                }
            }

            if (!isCompleted)
            {
                if (MessageBox.Show("Не все позиции сличительной ведомости обработаны. При завершении работы с формой, необходимо будет отработать сводную инвентаризацию заново. Завершить работу с формой?",
                                    "Предупреждение", 
                                    MessageBoxButtons.YesNo, 
                                    MessageBoxIcon.Question, 
                                    MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    e.Cancel = true;
                }
            }
        }

        private void buttonPrintOne_Click(object sender, EventArgs e)
        {
            PrintReport(false);
        }

        private void buttonPrintAll_Click(object sender, EventArgs e)
        {
            PrintReport(true);
        }

        /// <summary>
        /// Печать отчета
        /// </summary>
        private void PrintReport(bool allGoods)
        {
            var current = gridComparativeSheet.BindingSource.Current as INVENTORY_SVED_CORRECT;
            if (current == null || current.ID_GOODS == 0)
            {
                MessageBox.Show("Нет данных!", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            var helper = new InventorySvedCorrectRep ();
            helper.PrintReport(InventorySvedId, allGoods ? 0 : current.ID_GOODS, chkDiffOnly.Checked);
        }

        /// <summary>
        /// Rebinds the bottom grid for the selected top row, or clears it when there is no
        /// selection.
        /// </summary>
        private void refreshBottomGrid()
        {
            INVENTORY_SVED_CORRECT currentCorrect = null;
            if (gridComparativeSheet.BindingSource.Position != -1)
            {
                currentCorrect = fComparativeSheet[gridComparativeSheet.BindingSource.Position];
            }

            if (currentCorrect == null)
            {
                gridGoods.DataSource = null;
                return;
            }
            // Hiding the grid on a completed row uncovers labelCompleted, which fills the same
            // split panel.
            gridGoods.Visible = !currentCorrect.COMPLETED;
            FilterItems(svedBl.LoadComparativeSheetItems(InventorySvedId, currentCorrect.ID_GOODS));
        }

        /// <param name="items"> исходный список для заполнения нижней таюлицы</param>
        private void FilterItems(List<INVENTORY_SVED_CORRECT_ITEM> items)
        {
            var chk = chkDiffOnly.Checked;            

            var wDiffResult = new List<INVENTORY_SVED_CORRECT_ITEM>();

            if (chk)
            {
                var grpDict = new Dictionary<string, List<INVENTORY_SVED_CORRECT_ITEM>>();

                foreach (var itm in items)
                {
                    if (!grpDict.ContainsKey(itm.INTERNAL_BARCODE ?? string.Empty))
                    {
                        grpDict.Add(itm.INTERNAL_BARCODE ?? string.Empty, new List<INVENTORY_SVED_CORRECT_ITEM>());
                    }
                    grpDict[itm.INTERNAL_BARCODE ?? string.Empty].Add(itm);
                }

                decimal fact;
                foreach (var grp in grpDict.Keys)
                {
                    fact = 0;

                    foreach (var itm in grpDict[grp])
                    {
                        fact += itm.QUANTITY_REAL;
                    }

                    if ((grpDict[grp].Count > 0) && (fact != grpDict[grp][0].QUANTITY_DOC))
                    {
                        wDiffResult.AddRange(grpDict[grp]);
                    }    
                }
            }

            // The chained assignment binds the grid and updates fComparativeSheetDetails together,
            // so the two never point at different lists.
            gridGoods.DataSource = fComparativeSheetDetails = chk ? wDiffResult : items;
        }

        private void chkDiffOnly_CheckedChanged(object sender, EventArgs e)
        {
            refreshBottomGrid();
        }

        private void InventorySvedCorrectForm_Load(object sender, EventArgs e)
        {
            // Hooked on Load rather than in Initialize so the top grid's rows are colored whenever
            // they paint.
            gridComparativeSheet.DataGridView.RowPrePaint += DataGridView_RowPrePaint;
        }

        /// <summary>
        /// Colors a top row by its DIFF_TYPE, but only when its DIFF_TYPE_NAME cell has non-blank
        /// text: IZL uses the excess color and NEDOS uses the shortage color. Any other code leaves
        /// the row's current color. A blank cell resets the row to the grid default. Rows beyond
        /// fComparativeSheet are ignored.
        /// </summary>
        private void DataGridView_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            if ((e.RowIndex >= 0) && (fComparativeSheet != null) && (e.RowIndex < fComparativeSheet.Count))
            {
                var grd = sender as DataGridView;
                var row = grd.Rows[e.RowIndex];

                var wCell = row.Cells.OfType<DataGridViewTextBoxCell>().FirstOrDefault(w => (string.Compare(w.OwningColumn.Name, "DIFF_TYPE_NAME", false) == 0) && ((w.Value != null) && (!string.IsNullOrWhiteSpace(w.Value.ToString()))));
                if ((wCell != null) && (row.DataBoundItem != null))
                {
                    var wItem = row.DataBoundItem as INVENTORY_SVED_CORRECT;
                    if (wItem != null)
                    {
                        switch (wItem.DIFF_TYPE)
                        {
                            case "IZL":
                                row.DefaultCellStyle.BackColor = rowStyle.ColorExcess;
                                break;
                            case "NEDOS":
                                row.DefaultCellStyle.BackColor = rowStyle.ColorShortage;
                                break;
                        }
                    }
                }
                else
                {
                    row.DefaultCellStyle.BackColor = grd.DefaultCellStyle.BackColor;
                }
            }
        }

        /// <summary>
        /// Attaches the minus-blocking handlers to a numeric editor when it appears and remembers
        /// its handle, so gridGoods_GridCellEndEdit can find the same control later and detach
        /// them.
        /// </summary>
        private void DataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is DataGridViewNumericEditingControl)
            {
                DataGridViewNumericEditingControl dgv = e.Control as DataGridViewNumericEditingControl;
                editHandle = dgv.Handle;
                dgv.KeyPress += tb_KeyPress;
                dgv.TextChanged += tb_TextChanged;
            }
        }

        /// <summary>
        /// Strips minus signs that reach the text without a keypress, such as pasted text, so an
        /// entered quantity is never negative.
        /// </summary>
        private void tb_TextChanged(object sender, EventArgs e)
        {
            var tb = (DataGridViewNumericEditingControl)sender;
            if (tb.Text.Contains('-'))
            {
                tb.Text = tb.Text.Replace("-", string.Empty);
            }
        }

        private void tb_KeyPress(object sender, KeyPressEventArgs e)
        { 
            if (e.KeyChar == '-')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Blocks editing of lines flagged IS_KIZ_SCAN. The row is looked up in the bound list, and
        /// an index outside the list allows the edit.
        /// </summary>
        private void gridGoods_GridCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            var items = (List<INVENTORY_SVED_CORRECT_ITEM>)gridGoods.DataSource;

            INVENTORY_SVED_CORRECT_ITEM current = e.RowIndex >= 0 && e.RowIndex < items.Count
                ? items[e.RowIndex]
                : null;

            e.Cancel = current != null && current.IS_KIZ_SCAN;
        }

       
        /// <summary>
        /// After a QUANTITY_REAL edit, detaches the handlers through the saved handle and clears
        /// it. DataGridView reuses its editing controls, so without this step each later edit would
        /// attach another copy of the handlers.
        /// </summary>
        private void gridGoods_GridCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView grid = (DataGridView)sender;
            DataGridViewColumn column = grid.Columns[e.ColumnIndex];

            if (String.Compare(column.DataPropertyName, "QUANTITY_REAL", false) == 0)
            {
                if (editHandle != IntPtr.Zero)
                {
                    DataGridViewNumericEditingControl dgv = Control.FromHandle(editHandle) as DataGridViewNumericEditingControl;
                    if (dgv != null)
                    {
                        dgv.KeyPress -= tb_KeyPress;
                        dgv.TextChanged -= tb_TextChanged;
                    }
                    editHandle = IntPtr.Zero;
                }
            }
        }

        #region WinForm

        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gridComparativeSheet = new TableEditorControl();
            this.buttonExit = new System.Windows.Forms.Button();
            this.gridGoods = new TableEditorControl();
            this.buttonPrintOne = new System.Windows.Forms.Button();
            this.buttonPrintAll = new System.Windows.Forms.Button();
            this.labelCompleted = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.chkDiffOnly = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridComparativeSheet
            // 
            this.gridComparativeSheet.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.gridComparativeSheet.DataSource = null;
            this.gridComparativeSheet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridComparativeSheet.DoNotUseCustomRowHeader = false;
            this.gridComparativeSheet.Location = new System.Drawing.Point(0, 0);
            this.gridComparativeSheet.Mnemocode = "INVENTORY_SVED_CORRECT_CS";
            this.gridComparativeSheet.Name = "gridComparativeSheet";
            this.gridComparativeSheet.ObjectList = null;
            this.gridComparativeSheet.SearchingEnabled = true;
            this.gridComparativeSheet.Size = new System.Drawing.Size(876, 320);
            this.gridComparativeSheet.SupportsSorting = true;
            this.gridComparativeSheet.TabIndex = 14;
            this.gridComparativeSheet.GridCellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridComparativeSheet_GridCellEndEdit);
            // 
            // buttonExit
            // 
            this.buttonExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExit.Location = new System.Drawing.Point(797, 530);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(75, 25);
            this.buttonExit.TabIndex = 9;
            this.buttonExit.Text = "Закрыть";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // gridGoods
            // 
            this.gridGoods.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.gridGoods.DataSource = null;
            this.gridGoods.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridGoods.DoNotUseCustomRowHeader = false;
            this.gridGoods.Location = new System.Drawing.Point(0, 0);
            this.gridGoods.Mnemocode = "INVENTORY_SVED_CORRECT_CS_ITEM";
            this.gridGoods.Name = "gridGoods";
            this.gridGoods.ObjectList = null;
            this.gridGoods.SearchingEnabled = true;
            this.gridGoods.Size = new System.Drawing.Size(876, 166);
            this.gridGoods.SupportsSorting = true;
            this.gridGoods.TabIndex = 13;
            this.gridGoods.GridCellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridGoods_GridCellEndEdit);
            // 
            // buttonPrintOne
            // 
            this.buttonPrintOne.Location = new System.Drawing.Point(4, 5);
            this.buttonPrintOne.Name = "buttonPrintOne";
            this.buttonPrintOne.Size = new System.Drawing.Size(222, 23);
            this.buttonPrintOne.TabIndex = 12;
            this.buttonPrintOne.Text = "Печать расхождений по одной строке";
            this.buttonPrintOne.UseVisualStyleBackColor = true;
            this.buttonPrintOne.Click += new System.EventHandler(this.buttonPrintOne_Click);
            // 
            // buttonPrintAll
            // 
            this.buttonPrintAll.Location = new System.Drawing.Point(231, 5);
            this.buttonPrintAll.Name = "buttonPrintAll";
            this.buttonPrintAll.Size = new System.Drawing.Size(244, 23);
            this.buttonPrintAll.TabIndex = 12;
            this.buttonPrintAll.Text = "Печать расхождений по всей ведомости";
            this.buttonPrintAll.UseVisualStyleBackColor = true;
            this.buttonPrintAll.Click += new System.EventHandler(this.buttonPrintAll_Click);
            // 
            // labelCompleted
            // 
            this.labelCompleted.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelCompleted.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelCompleted.Location = new System.Drawing.Point(0, 0);
            this.labelCompleted.Name = "labelCompleted";
            this.labelCompleted.Size = new System.Drawing.Size(876, 166);
            this.labelCompleted.TabIndex = 16;
            this.labelCompleted.Text = "Уже проверено";
            this.labelCompleted.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(5, 34);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gridComparativeSheet);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.gridGoods);
            this.splitContainer1.Panel2.Controls.Add(this.labelCompleted);
            this.splitContainer1.Size = new System.Drawing.Size(876, 490);
            this.splitContainer1.SplitterDistance = 320;
            this.splitContainer1.TabIndex = 17;
            // 
            // chkDiffOnly
            // 
            this.chkDiffOnly.AutoSize = true;
            this.chkDiffOnly.Location = new System.Drawing.Point(484, 9);
            this.chkDiffOnly.Name = "chkDiffOnly";
            this.chkDiffOnly.Size = new System.Drawing.Size(197, 17);
            this.chkDiffOnly.TabIndex = 18;
            this.chkDiffOnly.Text = "Показывать только расхождения";
            this.chkDiffOnly.UseVisualStyleBackColor = true;
            this.chkDiffOnly.CheckedChanged += new System.EventHandler(this.chkDiffOnly_CheckedChanged);
            // 
            // InventorySvedCorrectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Controls.Add(this.chkDiffOnly);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.buttonPrintAll);
            this.Controls.Add(this.buttonPrintOne);
            this.Controls.Add(this.buttonExit);
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "InventorySvedCorrectForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Корректировка позиций сводной инвентаризации";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InventorySvedCorrectForm_FormClosing);
            this.Load += new System.EventHandler(this.InventorySvedCorrectForm_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion

        
    }
}
