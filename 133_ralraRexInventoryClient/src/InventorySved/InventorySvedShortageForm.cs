/*
 * Asks whether to process a summary sheet despite a detected shortage. It lists the shortage rows
 * in a grid where only the comment column can be edited. The dialog closes with OK from the
 * process button or with Cancel.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Inventory.BusinessObjects;

namespace ralraRex.Inventory.Client.InventorySved
{
    /// <summary>
    /// Недостача по сводной ведомости перед отработкой: список строк недостачи (комментарий можно
    /// вписать), OK - отработать документ, Отмена - не отрабатывать.
    /// </summary>
    public class InventorySvedShortageForm : Form
    {
        public InventorySvedShortageForm(IList<InventoryShortageItem> items, string docNum, string storeName)
        {
            Text = "Недостача";
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(800, 450);

            var label = new Label
            {
                Dock = DockStyle.Top,
                Height = 40,
                Padding = new Padding(6),
                Text = string.Format("Сводная ведомость № {0}, склад \"{1}\": обнаружена недостача. Отработать документ?", docNum, storeName)
            };

            // The grid binds to its own list built from items, so the grid never resizes the
            // caller's list. Adding and deleting rows are switched off as well.
            var grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoGenerateColumns = false,
                DataSource = new List<InventoryShortageItem>(items)
            };
            // Columns bind by property name. With column generation off, only these eight columns
            // appear.
            AddColumn(grid, "GoodsName", "Товар", true);
            AddColumn(grid, "Series", "Серия", true);
            AddColumn(grid, "BestBefore", "Срок годности", true);
            AddColumn(grid, "GosContract", "Госконтракт", true);
            AddColumn(grid, "QuantityRem", "Остаток", true);
            AddColumn(grid, "QuantityRes", "Резерв", true);
            AddColumn(grid, "QuantityInventory", "Посчитано", true);
            // Comment is the only editable column.
            AddColumn(grid, "Comment", "Комментарий", false);

            var buttonOk = new Button { Text = "Отработать", DialogResult = DialogResult.OK, Width = 100 };
            var buttonCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Width = 100 };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            // The right-to-left flow puts Cancel, added first, at the right edge with the process
            // button to its left.
            buttons.Controls.Add(buttonCancel);
            buttons.Controls.Add(buttonOk);

            // The fill grid is added before the docked label and buttons, so it takes only the
            // space they leave.
            Controls.Add(grid);
            Controls.Add(label);
            Controls.Add(buttons);
            // Enter processes the document and Escape cancels.
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        private static void AddColumn(DataGridView grid, string property, string header, bool readOnly)
        {
            grid.Columns.Add(new DataGridViewTextBoxColumn
            {
                DataPropertyName = property,
                HeaderText = header,
                ReadOnly = readOnly,
                AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells
            });
        }
    }
}
