/*
 * A modal dialog that binds one document line to exactly one goods row of a government contract.
 * The two-argument constructor wraps each candidate in a SelectableGosContractGoods, binds the
 * list to the grid, and appends the line's name, quantity and price to the header labels. On Load,
 * one row is preselected. Clicking a checkbox or pressing Space toggles that row and clears every
 * other row, so at most one stays checked. OK is enabled only while exactly one row is checked,
 * and Selected returns that row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Contracts.Client.GosContract;

namespace ralraRex.Contracts.Client.GosContract.Client
{
    public class GosContractGoodsBindForm : Form
    {
        #region private fields

        /// <summary>
        /// These are wrapper copies and the grid binds to this list directly, so flags set here
        /// appear in the grid only after the BindingSource resets its items.
        /// </summary>
        private readonly List<SelectableGosContractGoods> _variants;
        private readonly IGosContractDocItem _item;

        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private Button bCancel;
        private Button bOK;
        private Label lPrice;
        private Label lQuantity;
        private Label lGoods;
        private TableEditorControl tecItems;

        #endregion [private fields]


        #region constructor(s)

        /// <summary>
        /// Only wires event handlers; _variants and _item are set by the two-argument constructor,
        /// which chains here and is needed before Load or Selected runs.
        /// </summary>
        public GosContractGoodsBindForm()
        {
            InitializeComponent();

            tecItems.DataGridView.KeyDown += DataGridView_KeyDown;
            tecItems.DataGridView.CurrentCellDirtyStateChanged += DataGridView_CurrentCellDirtyStateChanged;
            this.tecItems.GridCellBeginEdit += tecItems_GridCellBeginEdit;
        }

        void tecItems_GridCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Cancels editing in every column except the one bound to Selected, and also for
            // out-of-range column indexes, so only the checkbox can be changed.
            if (e.ColumnIndex < 0 || e.ColumnIndex > this.tecItems.DataGridView.ColumnCount - 1 || this.tecItems.DataGridView.Columns[e.ColumnIndex] == null || this.tecItems.DataGridView.Columns[e.ColumnIndex].DataPropertyName != "Selected")
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Метод обработки события динамичного изменения
        /// </summary>
        void DataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridViewCheckBoxCell cell = tecItems.DataGridView.CurrentCell as DataGridViewCheckBoxCell;

            // Если ячейка относится к типу DataGridViewCheckBoxCell.
            if (cell != null)
            {
                // Commits the checkbox value to the bound object at once, instead of when the cell
                // loses focus, so the exclusivity step below sees the new state.
                tecItems.DataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
                SelectableGosContractGoods current = (SelectableGosContractGoods)tecItems.BindingSource[tecItems.DataGridView.CurrentCell.RowIndex];
                this.UnSelectAllExcept(current);

                // Resets every row so that checkboxes cleared in other rows are redrawn.
                for (int i = 0; i < tecItems.BindingSource.Count; i++)
                {
                    tecItems.BindingSource.ResetItem(i);
                }
                tecItems.BindingSource.ResetCurrentItem();
            }
        }

        /// <summary>
        /// Метод обработки события нажатия на клавишу
        /// </summary>
        void DataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            // Проверяем нажатую клавишу и есть ли хоть одна строка
            if (tecItems.DataGridView.CurrentCell.RowIndex != -1)
            {
                // Space toggles the bound object directly and then applies the same one-checked
                // rule as a mouse click.
                if (e.KeyData == Keys.Space)
                {
                    // Ативируем блок ячейки
                    tecItems.DataGridView.BeginEdit(false);

                    // Заполняем переменную значениями из таблицы
                    SelectableGosContractGoods data = (SelectableGosContractGoods)tecItems.BindingSource[tecItems.DataGridView.CurrentCell.RowIndex];

                    // Выставлям значение по клику
                    data.Selected = !data.Selected;
                    this.UnSelectAllExcept(data);

                    // Выходим из режима редактирования
                    tecItems.DataGridView.EndEdit();

                    for (int i = 0; i < tecItems.BindingSource.Count; i++)
                    {
                        tecItems.BindingSource.ResetItem(i);
                    }

                    // Keeps Space from reaching the grid's default key handling after the toggle
                    // has been done here.
                    e.SuppressKeyPress = true;
                    e.Handled = true;

                }
            }
        }

        /// <summary>
        /// Compares objects by reference. It clears all other checked variants and then updates the
        /// OK button.
        /// </summary>
        private void UnSelectAllExcept(SelectableGosContractGoods goods)
        {
            foreach (var g in _variants)
            {
                if (g != goods && g.Selected)
                {
                    g.Selected = false;
                }
            }
            this.SetControlsState();
        }

        private void SetControlsState()
        {
            // Enabled only when Selected finds exactly one checked variant.
            bOK.Enabled = this.Selected != null;
        }

        public GosContractGoodsBindForm(IGosContractDocItem item, List<GOS_CONTRACT_GOODS> variants) : this()
        {
            // Each candidate is copied into a new wrapper through CopyTo, so Selected returns a
            // wrapper, not one of the objects the caller passed in.
            this._variants = variants.ConvertAll(goods => new SelectableGosContractGoods(goods));
            this._item = item;
            // The value is appended right after the existing caption with no separator; for
            // example, a price of 100 makes the label read the price caption followed directly by
            // 100.
            lGoods.Text = string.Format("{0}{1}", lGoods.Text, _item.GOODS_NAME);
            lQuantity.Text = string.Format("{0}{1}", lQuantity.Text, _item.QTY);
            lPrice.Text = string.Format("{0}{1}", lPrice.Text, _item.PRICE);
            tecItems.DataSource = this._variants;
        }

        #endregion [constructor(s)]

        #region public methods

        public GOS_CONTRACT_GOODS Selected
        {
            get
            {
                // Returns null when none is checked or when two or more are checked.
                var selected = _variants.FindAll(goods => goods.Selected);
                if (selected.Count != 1) return null;
                return selected[0];
            }
        }

        #endregion [public methods]

        private void GosContractGoodsBindForm_Load(object sender, EventArgs e)
        {
            this.tecItems.ContextMenuGrid.Items.Clear();
            this.tecItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.tecItems.DataGridView.MultiSelect = false;
            this.tecItems.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.tecItems.DataGridView.Focus();

            // The default is the first grid row, so at least one variant is required.
            SelectableGosContractGoods selectedGoodsByPrice = (SelectableGosContractGoods)(tecItems.DataGridView.Rows[0]).DataBoundItem;
            foreach (var goods in _variants)
            {
                // The unit check does not depend on the loop. For example, with item price 100,
                // numerator 1, denominator 1 and variants priced 90 and 100, the second variant is
                // chosen; with denominator 2, no variant matches and the first row stays.
                if (goods.PRICE == this._item.PRICE
                    && this._item.NUMERATOR == 1 && this._item.DENOMINATOR == 1)
                {
                    selectedGoodsByPrice = goods;
                    break;
                }
            }

            selectedGoodsByPrice.Selected = true;

            // Highlights the grid row for each checked variant so that the preselection is
            // visible.
            foreach (DataGridViewRow row in tecItems.DataGridView.Rows)
            {
                SelectableGosContractGoods goods = (SelectableGosContractGoods)row.DataBoundItem;
                if (goods.Selected)
                {
                    row.Selected = true;
                }
            }

            // Enables OK once the preselected row is set.
            this.SetControlsState();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.bCancel = new Button();
            this.bOK = new Button();
            this.lPrice = new Label();
            this.lQuantity = new Label();
            this.lGoods = new Label();
            this.tecItems = new TableEditorControl();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.bCancel);
            this.panel1.Controls.Add(this.bOK);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 232);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(653, 30);
            this.panel1.TabIndex = 2;
            // 
            // bCancel
            // 
            this.bCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bCancel.DialogResult = DialogResult.Cancel;
            this.bCancel.Location = new Point(575, 4);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new Size(75, 23);
            this.bCancel.TabIndex = 1;
            this.bCancel.Text = "Отмена";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // bOK
            // 
            this.bOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bOK.DialogResult = DialogResult.OK;
            this.bOK.Location = new Point(494, 4);
            this.bOK.Name = "bOK";
            this.bOK.Size = new Size(75, 23);
            this.bOK.TabIndex = 0;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            // 
            // lPrice
            // 
            this.lPrice.AutoSize = true;
            this.lPrice.Dock = DockStyle.Top;
            this.lPrice.Location = new Point(0, 26);
            this.lPrice.Name = "lPrice";
            this.lPrice.Size = new Size(36, 13);
            this.lPrice.TabIndex = 6;
            this.lPrice.Text = "Цена:";
            // 
            // lQuantity
            // 
            this.lQuantity.AutoSize = true;
            this.lQuantity.Dock = DockStyle.Top;
            this.lQuantity.Location = new Point(0, 13);
            this.lQuantity.Name = "lQuantity";
            this.lQuantity.Size = new Size(69, 13);
            this.lQuantity.TabIndex = 5;
            this.lQuantity.Text = "Количество:";
            // 
            // lGoods
            // 
            this.lGoods.AutoSize = true;
            this.lGoods.Dock = DockStyle.Top;
            this.lGoods.Location = new Point(0, 0);
            this.lGoods.Name = "lGoods";
            this.lGoods.Size = new Size(41, 13);
            this.lGoods.TabIndex = 4;
            this.lGoods.Text = "Товар:";
            // 
            // tecItems
            // 
            this.tecItems.ColumnHeaderCharacterCasing = CharacterCasing.Normal;
            this.tecItems.DataSource = null;
            this.tecItems.Dock = DockStyle.Fill;
            this.tecItems.Location = new Point(0, 39);
            this.tecItems.Mnemocode = "SelectableGosContractGoods";
            this.tecItems.Name = "tecItems";
            this.tecItems.ObjectList = null;
            this.tecItems.SearchingEnabled = true;
            this.tecItems.Size = new Size(653, 193);
            this.tecItems.TabIndex = 7;
            // 
            // GosContractGoodsBindForm
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new Size(653, 262);
            this.Controls.Add(this.tecItems);
            this.Controls.Add(this.lPrice);
            this.Controls.Add(this.lQuantity);
            this.Controls.Add(this.lGoods);
            this.Controls.Add(this.panel1);
            this.Name = "GosContractGoodsBindForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Выберите товар из гос. контракта";
            this.Load += new EventHandler(this.GosContractGoodsBindForm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
