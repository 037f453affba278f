/*
 * Edits a marketing-action document: a header of name, organizer and start and end dates, plus a
 * grid of items. Object2Control binds the grid straight to the document's Items list, so adding
 * and deleting rows change that list directly, and Control2Object copies back only the header
 * fields. To add items, the text typed in tbGoods goes to a multi-select lookup view, and the
 * picked rows' text values become ids for Controller.LoadItems. AddItemHelperMarketAct then merges
 * the loaded items into Items, skipping ones already present. UpdateContextMenuState enables or
 * disables the add and delete controls from CanModify and the grid selection, and it runs on
 * SetControlsState and on every selection change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Controls;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.Dictionary.Client.Controls;
using ralraRex.Dictionary.Client.Properties;
using ralraRex.Client.Core.Controls;


namespace ralraRex.Dictionary.Client.BarcodeMarketAct
{
    using Resources = ralraRex.Dictionary.Client.Properties.Resources;
    public class BarcodeMarketActEditForm : BaseForm, IBaseFormMethods
    {
        #region IBaseFormMethods members...

        /// <summary>
        /// Binds tecItems to doc.Items itself rather than to a copy.
        /// </summary>
        public void Object2Control(IBusinessObject editObject)
        {
            var doc = (MarketAct)editObject;
            tbName.Text = doc.Name;
            tbOrganizer.Text = doc.Organizer;
            dtFrom.Value = doc.DateFrom;
            dtTo.Value = doc.DateTo;
            tecItems.DataSource = doc.Items;
        }

        /// <summary>
        /// The grid is not made read-only here; OnBeginItemEdit cancels cell edits instead.
        /// </summary>
        public void SetControlsState(Boolean canModify)
        {
            tbName.ReadOnly = !canModify;
            tbOrganizer.ReadOnly = !canModify;
            dtFrom.ReadOnly = !canModify;
            dtTo.ReadOnly = !canModify;
            UpdateContextMenuState();
        }

        /// <summary>
        /// Items need no copying back because the grid already edits doc.Items in place.
        /// </summary>
        public void Control2Object(IBusinessObject editObject)
        {
            var doc = (MarketAct)editObject;
            doc.Name = tbName.Text;
            doc.Organizer = tbOrganizer.Text;
            doc.DateFrom = dtFrom.Value;
            doc.DateTo = dtTo.Value;
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            return Controller.ValidateObject(editObject);
        }

        #endregion

        /// <summary>
        /// Casts the base _controller, so the form works only with a BarcodeMarketActController.
        /// </summary>
        private BarcodeMarketActController Controller
        {
            get { return (BarcodeMarketActController)_controller; }
        }

        public string DocumentType
        {
            get { return "Маркетинговая акция"; }
        }

        /// <summary>
        /// Placed into the grid's context menu in the Load handler, replacing whatever items that
        /// menu had.
        /// </summary>
        readonly ToolStripMenuItem _tsmiAdd;
        readonly ToolStripMenuItem _tsmiDel;

        private IContainer components;
        private Label label3;
        private DateControl dtFrom;
        private Label label4;
        private DateControl dtTo;
        private Panel panel1;
        private TableEditorControl tecItems;
        private ToolStrip toolStrip1;
        private ToolStripButton tsbAdd;
        private ToolStripButton tsbDel;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel2;
        private TextBox tbGoods;
        private Label label1;
        private Panel panel3;
        private TextBox tbName;
        private Label label2;
        private Panel panel4;
        private TextBox tbOrganizer;
        private Label label5;
        private Button bSearch;

        public BarcodeMarketActEditForm()
        {
            InitializeComponent();
            // Insert and Delete act as shortcuts for the same handlers as the toolbar buttons.
            _tsmiAdd = new ToolStripMenuItem("Добавить", null, OnAddItem, Keys.Insert);
            _tsmiDel = new ToolStripMenuItem("Удалить", null, OnDelItem, Keys.Delete);
            tecItems.GridCellBeginEdit += OnBeginItemEdit;
            tecItems.DataGridView.SelectionChanged += OnSelectionChanged;
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            UpdateContextMenuState();
        }

        private void UpdateContextMenuState()
        {
            // The search box and its button follow CanAddItem too, since both only start an add.
            tbGoods.Enabled = bSearch.Enabled = tsbAdd.Enabled = _tsmiAdd.Enabled = CanAddItem;
            tsbDel.Enabled = _tsmiDel.Enabled = CanDelItem;
        }

        private bool CanAddItem
        {
            get
            {
                return CanModify;
            }
        }

        private void OnAddItem(object sender, EventArgs e)
        {
            if (!CanAddItem)
                return;
            using (var view = AppManager.GetPluginView("PBARCODE_MARKET_ACT_BARCODE"))
            {
                view.Grid(0).SetParameterValue("@CODE", tbGoods.Text);
                view.Pinnable = true;
                view.Selected += OnItemsSelected;
                view.Show(ESelectMode.Multi);
            }
        }

        /// <summary>
        /// Each selected row is wrapped in a DataRowItem and its Text becomes one id. For example,
        /// three selected rows give three ids and one LoadItems call.
        /// </summary>
        private void OnItemsSelected(object sender, EventArgs e)
        {
            if (!CanModify)
                return;
            var pv = (PluginFormView)sender;
            IGridController grid = pv.Grid(0);
            List<DataRow> rows = grid.SelectedRows();
            var ids = new string[rows.Count];
            for (int i = 0; i < ids.Length; i++)
            {
                var row = new DataRowItem(grid, rows[i]);
                ids[i] = row.Text;
            }
            List<MarketActItem> items = Controller.LoadItems(ids);
            AddItems(items);
        }

        void AddItems(List<MarketActItem> items)
        {
            // A null or empty result from LoadItems leaves the document and grid unchanged.
            if (items == null || items.Count == 0)
                return;
            var addItemHelper = new AddItemHelperMarketAct();
            var doc = (MarketAct)EditObject;
            List<MarketActItem> selected;
            // The grid is refreshed only when at least one new item was appended. Items found as
            // duplicates are still returned in selected.
            if (addItemHelper.AddItems(doc.Items, items, out selected))
            {
                ralraRexSearchPanel.RefreshGrid(tecItems, selected);
            }
        }

        private bool CanDelItem
        {
            get
            {
                // Delete needs both edit rights and at least one selected row.
                return CanModify && tecItems.DataGridView.SelectedRows.Count > 0;
            }
        }

        private void RefreshGrid()
        {
            // ResetBindings(false) re-reads the list values without re-reading its schema, so rows
            // added or removed in doc.Items show up.
            tecItems.BindingSource.ResetBindings(false);
        }

        private void OnDelItem(object sender, EventArgs e)
        {
            if (!CanDelItem)
                return;
            // The selected items are copied into an array first, so the set to remove is fixed
            // before doc.Items starts changing.
            var selectedRows = new MarketActItem[tecItems.DataGridView.SelectedRows.Count];
            for (int i = 0; i < selectedRows.Length; i++)
            {
                selectedRows[i] = (MarketActItem)tecItems.DataGridView.SelectedRows[i].DataBoundItem;
            }
            var doc = (MarketAct)EditObject;
            foreach (var row in selectedRows)
            {
                doc.Items.Remove(row);
            }
            RefreshGrid();
        }

        private void OnBeginItemEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Blocks in-grid cell edits while the document is read-only.
            if (!CanModify)
                e.Cancel = true;
        }

        private void BarcodeMarketActEditForm_Load(object sender, EventArgs e)
        {
            tecItems.ContextMenuGrid.Items.Clear();
            tecItems.ContextMenuGrid.Items.AddRange(new ToolStripItem[] { _tsmiAdd, _tsmiDel });
            // Full-row multi-select makes SelectedRows hold whole rows, which CanDelItem and
            // OnDelItem read.
            tecItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecItems.DataGridView.MultiSelect = true;
            tecItems.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
        }

        private void bSearch_Click(object sender, EventArgs e)
        {
            OnAddItem(this, e);
        }

        private void tbSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // SuppressKeyPress keeps Enter from reaching the text box after the search has
            // started.
            if (e.KeyData == Keys.Return && !e.Handled)
            {
                e.SuppressKeyPress = true;
                OnAddItem(this, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            label3 = new Label();
            dtFrom = new DateControl();
            label4 = new Label();
            dtTo = new DateControl();
            panel1 = new Panel();
            tableLayoutPanel1 = new TableLayoutPanel();
            panel2 = new Panel();
            bSearch = new Button();
            tbGoods = new TextBox();
            label1 = new Label();
            panel3 = new Panel();
            tbName = new TextBox();
            label2 = new Label();
            panel4 = new Panel();
            tbOrganizer = new TextBox();
            label5 = new Label();
            tecItems = new TableEditorControl();
            toolStrip1 = new ToolStrip();
            tsbAdd = new ToolStripButton();
            tsbDel = new ToolStripButton();
            pBottom.SuspendLayout();
            panel1.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            panel2.SuspendLayout();
            panel3.SuspendLayout();
            panel4.SuspendLayout();
            toolStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // bOK
            // 
            bOK.Location = new Point(680, 3);
            // 
            // bCancel
            // 
            bCancel.Location = new Point(755, 3);
            // 
            // bSave
            // 
            bSave.Location = new Point(605, 3);
            // 
            // pBottom
            // 
            pBottom.Location = new Point(0, 373);
            pBottom.Size = new Size(833, 29);
            // 
            // bPrev
            // 
            bPrev.Location = new Point(437, 3);
            // 
            // bNext
            // 
            bNext.Location = new Point(521, 3);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(11, 15);
            label3.Name = "label3";
            label3.Size = new Size(47, 13);
            label3.TabIndex = 5;
            label3.Text = "Начало:";
            // 
            // dtFrom
            // 
            dtFrom.Checked = true;
            dtFrom.DefaultDay = 3;
            dtFrom.DefaultMonth = 8;
            dtFrom.DefaultYear = 2012;
            dtFrom.ErrorColor = Color.Red;
            dtFrom.InsertKeyMode = InsertKeyMode.Overwrite;
            dtFrom.Location = new Point(77, 12);
            dtFrom.Mask = "00/00/0000";
            dtFrom.MaxDate = new DateTime(0L);
            dtFrom.MinDate = new DateTime(0L);
            dtFrom.Name = "dtFrom";
            dtFrom.NormalColor = SystemColors.Window;
            dtFrom.Size = new Size(98, 20);
            dtFrom.TabIndex = 6;
            dtFrom.Text = "03082012";
            dtFrom.Value = new DateTime(2012, 8, 3, 15, 43, 26, 675);
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(181, 15);
            label4.Name = "label4";
            label4.Size = new Size(65, 13);
            label4.TabIndex = 7;
            label4.Text = "Окончание:";
            // 
            // dtTo
            // 
            dtTo.Checked = true;
            dtTo.DefaultDay = 3;
            dtTo.DefaultMonth = 8;
            dtTo.DefaultYear = 2012;
            dtTo.ErrorColor = Color.Red;
            dtTo.InsertKeyMode = InsertKeyMode.Overwrite;
            dtTo.Location = new Point(252, 12);
            dtTo.Mask = "00/00/0000";
            dtTo.MaxDate = new DateTime(0L);
            dtTo.MinDate = new DateTime(0L);
            dtTo.Name = "dtTo";
            dtTo.NormalColor = SystemColors.Window;
            dtTo.Size = new Size(98, 20);
            dtTo.TabIndex = 8;
            dtTo.Text = "03082012";
            dtTo.Value = new DateTime(2012, 8, 3, 15, 43, 26, 700);
            // 
            // panel1
            // 
            panel1.Controls.Add(tableLayoutPanel1);
            panel1.Controls.Add(dtTo);
            panel1.Controls.Add(label4);
            panel1.Controls.Add(dtFrom);
            panel1.Controls.Add(label3);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(833, 89);
            panel1.TabIndex = 9;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.Controls.Add(panel2, 0, 1);
            tableLayoutPanel1.Controls.Add(panel3, 0, 0);
            tableLayoutPanel1.Controls.Add(panel4, 1, 0);
            tableLayoutPanel1.Location = new Point(9, 35);
            tableLayoutPanel1.Margin = new Padding(0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.Size = new Size(821, 48);
            tableLayoutPanel1.TabIndex = 9;
            tableLayoutPanel1.SetColumnSpan(panel2, 2);
            // 
            // panel2
            // 
            panel2.Controls.Add(bSearch);
            panel2.Controls.Add(tbGoods);
            panel2.Controls.Add(label1);
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new Point(0, 24);
            panel2.Margin = new Padding(0);
            panel2.Name = "panel2";
            panel2.Size = new Size(821, 24);
            panel2.TabIndex = 2;
            // 
            // bSearch
            // 
            bSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            bSearch.Location = new Point(794, 1);
            bSearch.Name = "bSearch";
            bSearch.Size = new Size(24, 23);
            bSearch.TabIndex = 3;
            bSearch.Text = "...";
            bSearch.UseVisualStyleBackColor = true;
            bSearch.Click += bSearch_Click;
            // 
            // tbGoods
            // 
            tbGoods.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tbGoods.Location = new Point(69, 3);
            tbGoods.MaxLength = 255;
            tbGoods.Name = "tbGoods";
            tbGoods.Size = new Size(719, 20);
            tbGoods.TabIndex = 1;
            tbGoods.KeyDown += tbSearch_KeyDown;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(3, 6);
            label1.Name = "label1";
            label1.Size = new Size(42, 13);
            label1.TabIndex = 0;
            label1.Text = "Поиск:";
            // 
            // panel3
            // 
            panel3.Controls.Add(tbName);
            panel3.Controls.Add(label2);
            panel3.Dock = DockStyle.Fill;
            panel3.Location = new Point(0, 0);
            panel3.Margin = new Padding(0);
            panel3.Name = "panel3";
            panel3.Size = new Size(410, 24);
            panel3.TabIndex = 0;
            // 
            // tbName
            // 
            tbName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tbName.Location = new Point(69, 3);
            tbName.MaxLength = 500;
            tbName.Name = "tbName";
            tbName.Size = new Size(338, 20);
            tbName.TabIndex = 1;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(3, 6);
            label2.Name = "label2";
            label2.Size = new Size(60, 13);
            label2.TabIndex = 0;
            label2.Text = "Название:";
            // 
            // panel4
            // 
            panel4.Controls.Add(tbOrganizer);
            panel4.Controls.Add(label5);
            panel4.Dock = DockStyle.Fill;
            panel4.Location = new Point(410, 0);
            panel4.Margin = new Padding(0);
            panel4.Name = "panel4";
            panel4.Size = new Size(411, 24);
            panel4.TabIndex = 1;
            // 
            // tbOrganizer
            // 
            tbOrganizer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tbOrganizer.Location = new Point(86, 3);
            tbOrganizer.MaxLength = 500;
            tbOrganizer.Name = "tbOrganizer";
            tbOrganizer.Size = new Size(322, 20);
            tbOrganizer.TabIndex = 1;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(4, 6);
            label5.Name = "label5";
            label5.Size = new Size(76, 13);
            label5.TabIndex = 0;
            label5.Text = "Организатор:";
            // 
            // tecItems
            // 
            tecItems.ColumnHeaderCharacterCasing = CharacterCasing.Normal;
            tecItems.DataSource = null;
            tecItems.Dock = DockStyle.Fill;
            tecItems.Location = new Point(0, 114);
            tecItems.Mnemocode = "PBARCODE_MARKET_ACT_ITEM";
            tecItems.Name = "tecItems";
            tecItems.ObjectList = null;
            tecItems.SearchingEnabled = true;
            tecItems.Size = new Size(833, 259);
            tecItems.TabIndex = 10;
            // 
            // toolStrip1
            // 
            toolStrip1.Items.AddRange(new ToolStripItem[] { tsbAdd, tsbDel });
            toolStrip1.Location = new Point(0, 89);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new Size(833, 25);
            toolStrip1.TabIndex = 11;
            toolStrip1.Text = "toolStrip1";
            // 
            // tsbAdd
            // 
            tsbAdd.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbAdd.Image = Resources.Добавить_16x16;
            tsbAdd.ImageTransparentColor = Color.Magenta;
            tsbAdd.Name = "tsbAdd";
            tsbAdd.Size = new Size(23, 22);
            tsbAdd.Text = "Добавить";
            tsbAdd.Click += OnAddItem;
            // 
            // tsbDel
            // 
            tsbDel.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbDel.Image = Resources.Удалить_16x16;
            tsbDel.ImageTransparentColor = Color.Magenta;
            tsbDel.Name = "tsbDel";
            tsbDel.Size = new Size(23, 22);
            tsbDel.Text = "Удалить";
            tsbDel.Click += OnDelItem;
            // 
            // BarcodeMarketActEditForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(833, 402);
            Controls.Add(tecItems);
            Controls.Add(toolStrip1);
            Controls.Add(panel1);
            Name = "BarcodeMarketActEditForm";
            Text = "BarcodeMarketActEditForm";
            Load += BarcodeMarketActEditForm_Load;
            Controls.SetChildIndex(pBottom, 0);
            Controls.SetChildIndex(panel1, 0);
            Controls.SetChildIndex(toolStrip1, 0);
            Controls.SetChildIndex(tecItems, 0);
            pBottom.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        /// <summary>
        /// A duplicate is whatever BarcodeMarketActController.IsDuplicateItem reports. Because
        /// ValuesChangedArgs is null, EditItem never takes its barcode or in-place stock branches,
        /// so a duplicate is only selected, never changed, and a new item is only appended.
        /// </summary>
        private class AddItemHelperMarketAct : AddItemsHelper<MarketActItem>
        {
            protected override bool IsDuplicate(MarketActItem sourceItem, MarketActItem newItem)
            {
                return BarcodeMarketActController.IsDuplicateItem(sourceItem, newItem);
            }

            protected override decimal GetItemQuantity(MarketActItem item)
            {
                // Only read in the barcode branch of EditItem, which this helper never enters.
                return -1;
            }

            protected override void SetItemQuantity(MarketActItem item, decimal quantity)
            {
            }

            protected override ValuesChangedEventArgs ValuesChangedArgs
            {
                get { return null; }
            }

            protected override void CalculateItem(MarketActItem editingItem, MarketActItem newItem, EEditMode itemEditMode)
            {
            }
        }
    }
}
