/*
 * Lets the cashier pick a discount card type from a supplied list. The constructor is private, so
 * the form is reached only through the static ShowDialog. That method builds the form, shows it
 * modally, reads the selected type from the BindingSource and disposes it. A double click on a
 * data row, the Create button or Enter end the dialog with OK; Cancel or Esc make it return null.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Discount2.BusinessObjects;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Выбор вида дисконтной карты, по которому создаётся новая карта с набранным штрихкодом
    /// (виды, маска штрихкода которых подходит под набранный номер). Enter — выбрать, Esc — отмена.
    /// </summary>
    public class FrmCreateDKByType : Form
    {
        /// <summary>
        /// Its Current follows the grid's selected row, and that item is what the static ShowDialog
        /// returns.
        /// </summary>
        private readonly BindingSource _binding = new BindingSource();

        private FrmCreateDKByType(List<DISCOUNT2_CARD_TYPE> cardTypes)
        {
            Text = "Создание дисконтной карты: выбор вида карты";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(560, 300);

            var grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                MultiSelect = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoGenerateColumns = false,
                RowHeadersVisible = false,
                DataSource = _binding
            };
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "NAME", HeaderText = "Вид карты", Width = 330 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "BARCODE_MASK", HeaderText = "Маска штрихкода", Width = 200 });
            // RowIndex is -1 for the header row, so double clicking a column header does not
            // accept.
            grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) DialogResult = DialogResult.OK; };
            _binding.DataSource = cardTypes;

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "Создать", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);

            Controls.Add(grid);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Показывает виды карт; возвращает выбранный вид или null, если кассир отказался.
        /// </summary>
        public static DISCOUNT2_CARD_TYPE ShowDialog(List<DISCOUNT2_CARD_TYPE> cardTypes)
        {
            // The selection is read inside the using block, before the form is disposed.
            using (var frm = new FrmCreateDKByType(cardTypes))
            {
                // OK with an empty list still returns null, since Current is then null.
                return frm.ShowDialog() == DialogResult.OK ? frm._binding.Current as DISCOUNT2_CARD_TYPE : null;
            }
        }
    }
}
