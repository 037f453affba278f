/*
 * A read-only text cell with two buttons, "..." and "x", drawn over the right edge after the
 * normal cell paint. ButtonAt must match the rectangles Paint draws, so both depend on
 * BUTTON_WIDTH.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.MetaData.Core.MetaGe
{
    /// <summary>
    /// Ячейка выбора: текст значения и кнопки «...» (найти) и «x» (очистить) у правого края.
    /// Значение правится не вводом, а кнопками колонки DataGridViewPopupColumn.
    /// </summary>
    public class DataGridViewPopupCell : DataGridViewTextBoxCell
    {
        private const int BUTTON_WIDTH = 18;

        public DataGridViewPopupCell()
        {
            // Blocks typing, so the value changes only through the buttons.
            ReadOnly = true;
        }

        /// <summary>
        /// Кнопка под точкой x ячейки (в координатах ячейки); null, если точка не на кнопке.
        /// </summary>
        public EButtonActionType? ButtonAt(int x, Size cellSize)
        {
            // Example for a 100-pixel cell: x from 82 up is Clear, 64 to 81 is Find, below 64 is
            // text.
            if (x >= cellSize.Width - BUTTON_WIDTH)
                return EButtonActionType.Clear;
            if (x >= cellSize.Width - 2 * BUTTON_WIDTH)
                return EButtonActionType.Find;
            return null;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // Only the right edge is used, to place Find; below 36 pixels it clamps to zero and
            // the buttons start at the cell's left edge.
            Rectangle textBounds = new Rectangle(cellBounds.X, cellBounds.Y, Math.Max(0, cellBounds.Width - 2 * BUTTON_WIDTH), cellBounds.Height);
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            Rectangle find = new Rectangle(textBounds.Right, cellBounds.Y + 1, BUTTON_WIDTH, cellBounds.Height - 3);
            Rectangle clear = new Rectangle(find.Right, cellBounds.Y + 1, BUTTON_WIDTH, cellBounds.Height - 3);
            ButtonRenderer.DrawButton(graphics, find, "...", cellStyle.Font, false, System.Windows.Forms.VisualStyles.PushButtonState.Normal);
            ButtonRenderer.DrawButton(graphics, clear, "x", cellStyle.Font, false, System.Windows.Forms.VisualStyles.PushButtonState.Normal);
        }
    }
}
