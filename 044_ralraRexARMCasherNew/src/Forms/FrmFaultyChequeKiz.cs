/*
 * Displays, read-only, the marking codes of a cheque from the list passed to the constructor:
 * code, quantity, series and expiry date. A null list shows an empty grid. KeyPreview lets the
 * form's KeyDown see Esc and Enter while the grid has focus, and either key closes the window.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Коды маркировки непробитого чека (только просмотр): код, количество, серия и срок годности.
    /// Esc или Enter закрывают окно.
    /// </summary>
    public class FrmFaultyChequeKiz : Form
    {
        public FrmFaultyChequeKiz(List<KizItem> kiz)
        {
            Text = "Коды маркировки чека";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            KeyPreview = true;
            ClientSize = new Size(720, 360);

            var grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoGenerateColumns = false,
                RowHeadersVisible = false
            };
            // Columns are bound by DataPropertyName to KizItem properties; AutoGenerateColumns is
            // off, so no others appear.
            AddColumn(grid, "BARCODE", "Код маркировки", 380);
            AddColumn(grid, "QUANTITY", "Количество", 90);
            AddColumn(grid, "SERIES_NUMBER", "Серия", 110);
            AddColumn(grid, "EXPIRATION_DATE", "Годен до", 110);
            grid.DataSource = kiz ?? new List<KizItem>();
            Controls.Add(grid);

            KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Enter)
                    Close();
            };
        }

        /// <summary>
        /// Adds a fixed-width text column bound to the named property.
        /// </summary>
        private static void AddColumn(DataGridView grid, string property, string header, int width)
        {
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = header, Width = width });
        }
    }
}
