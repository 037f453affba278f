/*
 * Builds, entirely in code, a dialog that shows terminal rows in a read-only grid. The grid
 * displays whichever list DataList was last given. The OK and Cancel buttons close the form, and
 * the caller reads the outcome from DialogResult; the form itself never changes the rows.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Client.Core.TCD
{
    /// <summary>
    /// Просмотр товаров, считанных с терминала сбора данных, перед добавлением в ведомость
    /// (DataList). OK - товары принять, Cancel - отказаться.
    /// </summary>
    public class FrmSetGoods : Form
    {
        private readonly DataGridView grid;
        private List<TCD_LOT_DATA> dataList;

        public FrmSetGoods()
        {
            Text = "Товары с терминала сбора данных";
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(640, 480);
            MinimizeBox = false;
            ShowInTaskbar = false;

            // AutoGenerateColumns is off, so only the four columns added below appear, each filled
            // from the TCD_LOT_DATA property named in its DataPropertyName.
            grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoGenerateColumns = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect
            };
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "BARCODE", HeaderText = "Штрихкод", Width = 120 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "GOODS_NAME", HeaderText = "Товар", Width = 280 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "QUANTITY", HeaderText = "Количество", Width = 80 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "PRICE", HeaderText = "Цена", Width = 80 });

            // RightToLeft flow puts the first-added Cancel at the right edge and OK to its left.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var btnOk = new Button { Text = "ОК", DialogResult = DialogResult.OK };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            // Enter triggers OK and Escape triggers Cancel.
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            // Adding the grid before the button panel lets the panel take the bottom strip first,
            // so the filled grid ends above it; added in the other order, the grid would lie under
            // the buttons.
            Controls.Add(grid);
            Controls.Add(buttons);
        }

        /// <summary>
        /// Считанные товары.
        /// </summary>
        public List<TCD_LOT_DATA> DataList
        {
            get { return dataList; }
            set
            {
                dataList = value;
                // Wrapping the list in a BindingSource binds the grid to it, and null clears the
                // grid.
                grid.DataSource = value == null ? null : new BindingSource { DataSource = value };
            }
        }
    }
}
