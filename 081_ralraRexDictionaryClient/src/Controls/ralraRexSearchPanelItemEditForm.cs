/*
 * Asks for a quantity for one search-panel line in a modal dialog and writes it back to the line.
 * EditItem is the only way in: it builds the form, shows it, and on OK copies the NumericUpDown
 * value into the item picked by EditedItem. The constructor uses the same choice for the start
 * value, so the dialog starts from and writes to the same item. Cancel leaves every item
 * unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Dictionary.Client.Controls
{
    /// <summary>
    /// Ввод количества строки, добавляемой панелью поиска: при повторном добавлении (есть NewItem)
    /// вводится добавляемое количество, иначе - количество самой строки. Весовой товар вводится
    /// с тремя знаками, штучный - целым.
    /// </summary>
    public class ralraRexSearchPanelItemEditForm : Form
    {
        /// <summary>
        /// Kept as a field because EditItem reads its Value after ShowDialog returns.
        /// </summary>
        private readonly NumericUpDown numQuantity;

        private ralraRexSearchPanelItemEditForm(ralraRexSearchPanelItems items)
        {
            Text = "Количество";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(380, 120);

            var lblName = new Label { Text = items.ItemName, Location = new Point(12, 12), Size = new Size(356, 20) };
            // With NewItem present, the caption shows the current line quantity with trailing
            // zeros dropped by 0.###. For example, EditingItem.Quantity 3.000 with ScalingName
            // "kg" gives "Добавить к 3, kg:".
            string caption = items.NewItem == null
                ? "Количество"
                : string.Format("Добавить к {0:0.###}", items.EditingItem.Quantity);
            if (!string.IsNullOrEmpty(items.ScalingName))
                caption += ", " + items.ScalingName;
            var lblQuantity = new Label { Text = caption + ":", Location = new Point(12, 44), Size = new Size(200, 20) };
            // The start value is clamped to 0..999999 because assigning Value outside Minimum and
            // Maximum throws ArgumentOutOfRangeException.
            numQuantity = new NumericUpDown
            {
                Location = new Point(220, 42),
                Size = new Size(148, 20),
                DecimalPlaces = items.IsWeight ? 3 : 0,
                Minimum = 0,
                Maximum = 999999,
                Value = Math.Min(999999m, Math.Max(0m, EditedItem(items).Quantity))
            };
            var btnOk = new Button { Text = "ОК", DialogResult = DialogResult.OK, Location = new Point(212, 84), Size = new Size(75, 25) };
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(293, 84), Size = new Size(75, 25) };
            Controls.AddRange(new Control[] { lblName, lblQuantity, numQuantity, btnOk, btnCancel });
            // Enter confirms and Esc cancels, closing the dialog with the matching button's
            // DialogResult.
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Показывает окно; OK записывает введённое количество в NewItem (или в EditingItem, если
        /// NewItem нет) и даёт true, так что OverallQuantity - итог строки.
        /// </summary>
        public static bool EditItem(ralraRexSearchPanelItems items)
        {
            using (var form = new ralraRexSearchPanelItemEditForm(items))
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return false;
                // Read inside the using block, before the form and its controls are disposed.
                EditedItem(items).Quantity = form.numQuantity.Value;
                return true;
            }
        }

        private static ralraRexSearchPanelItem EditedItem(ralraRexSearchPanelItems items)
        {
            return items.NewItem ?? items.EditingItem;
        }
    }
}
