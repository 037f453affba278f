using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    /// <summary>
    /// Ставка НДС товаров, создаваемых в справочнике по строкам накладной: строка - товар и
    /// производитель поставщика, флажки ставок 0, 10 и 18 %. Сначала отмечена ставка строки
    /// накладной; ОК отдаёт выбранные ставки в Vats.
    /// </summary>
    public class CustomConcurAutoCreateAssignVat : Form
    {
        private readonly DataGridView grid;
        private readonly BindingList<DigitalInvoiceItemGoodsVat> vats = new BindingList<DigitalInvoiceItemGoodsVat>();

        public CustomConcurAutoCreateAssignVat()
        {
            Text = "Ставка НДС создаваемых товаров";
            Width = 700;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;

            grid = new DataGridView();
            grid.Dock = DockStyle.Fill;
            grid.AutoGenerateColumns = false;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.Columns.Add(NewText("Goods", "Товар", 330));
            grid.Columns.Add(NewText("Producer", "Производитель", 180));
            grid.Columns.Add(NewFlag("VAT0", "0%"));
            grid.Columns.Add(NewFlag("VAT10", "10%"));
            grid.Columns.Add(NewFlag("VAT18", "18%"));
            grid.CurrentCellDirtyStateChanged += grid_CurrentCellDirtyStateChanged;
            grid.DataSource = vats;

            var buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Height = 34;
            var bCancel = new Button();
            bCancel.Text = "Отмена";
            bCancel.DialogResult = DialogResult.Cancel;
            var bOk = new Button();
            bOk.Text = "ОК";
            bOk.DialogResult = DialogResult.OK;
            buttons.Controls.Add(bCancel);
            buttons.Controls.Add(bOk);
            CancelButton = bCancel;

            Controls.Add(grid);
            Controls.Add(buttons);
        }

        public void Init(List<DigitalInvoiceItemGoodsLink> links)
        {
            vats.Clear();
            foreach (var link in links)
                vats.Add(new DigitalInvoiceItemGoodsVat(link));
        }

        /// <summary>
        /// Ставки строк (Vat = null - ставка не выбрана).
        /// </summary>
        public IList<DigitalInvoiceItemGoodsVat> Vats
        {
            get { return vats; }
        }

        private void grid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Флажок ставки применяется сразу: остальные флажки строки гаснут.
            if (grid.IsCurrentCellDirty && grid.CurrentCell is DataGridViewCheckBoxCell)
            {
                grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                vats.ResetItem(grid.CurrentCell.RowIndex);
            }
        }

        private static DataGridViewColumn NewText(string name, string header, int width)
        {
            var column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = name;
            column.HeaderText = header;
            column.ReadOnly = true;
            column.Width = width;
            return column;
        }

        private static DataGridViewColumn NewFlag(string name, string header)
        {
            var column = new DataGridViewCheckBoxColumn();
            column.DataPropertyName = name;
            column.HeaderText = header;
            column.Width = 50;
            return column;
        }
    }
}
