/*
 * Lets the user tie one document line to one of several matching contract goods. Init shows the
 * line's name, quantity and price in the header label. It then binds the candidate goods, each
 * wrapped in a SelectableContractsGoods, to a grid whose first column is a tick box and whose
 * other columns are read-only. At most one tick is kept, OK is enabled only while exactly one row
 * is ticked, and after the dialog the caller reads the chosen goods from Selected.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Contracts.BusinessObjects;

namespace ralraRex.Contracts.Client.ContractsGoods
{
    /// <summary>
    /// Выбор одного из нескольких товаров договора, подходящих строке документа.
    /// </summary>
    public class ContractsGoodsBindForm : Form
    {
        private readonly Label lItem;
        private readonly DataGridView dgvGoods;
        private readonly Button bOK;
        /// <summary>
        /// Starts empty, so Selected returns null before Init is called.
        /// </summary>
        private List<SelectableContractsGoods> _variants = new List<SelectableContractsGoods>();

        public ContractsGoodsBindForm()
        {
            lItem = new Label { Dock = DockStyle.Top, Height = 36, Padding = new Padding(6) };
            dgvGoods = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                AutoGenerateColumns = false,
            };
            dgvGoods.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "Selected", HeaderText = "", Width = 30 });
            AddColumn("GOODS_NAME", "Товар", 250);
            AddColumn("PRICE", "Цена", 80);
            AddColumn("QUANTITY", "Кол-во", 70);
            AddColumn("QUANTITY_REM", "Остаток", 70);
            // Without an immediate commit, a tick box change would stay pending until the cell
            // lost focus, and CellValueChanged, which clears the other ticks and sets OK, would
            // fire late.
            dgvGoods.CurrentCellDirtyStateChanged += (s, e) => dgvGoods.CommitEdit(DataGridViewDataErrorContexts.Commit);
            dgvGoods.CellValueChanged += dgvGoods_CellValueChanged;

            bOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Enabled = false };
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            buttons.Controls.Add(bCancel);
            buttons.Controls.Add(bOK);

            Text = "Выбор товара контракта";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 300);
            AcceptButton = bOK;
            CancelButton = bCancel;
            // Controls added later are docked first, so the buttons take the bottom, lItem takes
            // the top and the grid fills what is left.
            Controls.Add(dgvGoods);
            Controls.Add(lItem);
            Controls.Add(buttons);
        }

        private void AddColumn(string property, string header, int width)
        {
            dgvGoods.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = header, Width = width, ReadOnly = true });
        }

        /// <summary>
        /// Строка документа и подходящие ей товары договора
        /// </summary>
        public void Init(IContractsGoodsDocItem item, List<CONTRACTS_GOODS> variants)
        {
            lItem.Text = string.Format("Товар: {0}\r\nКоличество: {1}  Цена: {2}", item.GOODS_NAME, item.QUANTITY, item.PRICE);
            // The given goods are not bound directly; each one is wrapped so the grid's first
            // column can bind to its Selected flag.
            _variants = variants.ConvertAll(goods => new SelectableContractsGoods(goods));
            dgvGoods.DataSource = _variants;
        }

        /// <summary>
        /// Выбранный товар договора; null, если выбрано не ровно одно
        /// </summary>
        public CONTRACTS_GOODS Selected
        {
            get
            {
                var selected = _variants.FindAll(goods => goods.Selected);
                // Zero ticks and several ticks both give null; with rows 0 and 2 ticked the result
                // is null, and with only row 2 ticked it is row 2's goods.
                return selected.Count == 1 ? selected[0].Goods : null;
            }
        }

        private void dgvGoods_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Row -1 is the header, and only the tick column (index 0) matters here.
            if (e.RowIndex < 0 || e.ColumnIndex != 0)
                return;

            // Only one line can be chosen: ticking one clears the others.
            var current = _variants[e.RowIndex];
            // Unticking a row clears nothing else, so it can leave no row ticked; the line below
            // then disables OK.
            if (current.Selected)
                foreach (var goods in _variants)
                    if (goods != current)
                        goods.Selected = false;

            // The other rows' Selected values were changed in code rather than through the grid,
            // so the grid is repainted to show the cleared ticks.
            dgvGoods.Invalidate();
            bOK.Enabled = Selected != null;
        }
    }
}
