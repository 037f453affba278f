/*
 * Carries the six colours an IRowStyle sets for a grid row: normal text and background, the
 * selected row's pair, and the focused cell's pair.
 */
using System.Drawing;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Цвета строки таблицы, которые задаёт IRowStyle. Цвет, оставленный пустым
    /// (Color.Empty), таблица не меняет.
    /// </summary>
    public class RowStyleEvent
    {
        /// <summary>
        /// Every colour starts as Color.Empty, so a style that sets nothing leaves the row as the
        /// grid draws it.
        /// </summary>
        private Color foreColor = Color.Empty;
        private Color backColor = Color.Empty;
        private Color selectedForeColor = Color.Empty;
        private Color selectedBackColor = Color.Empty;
        private Color selectedCellForeColor = Color.Empty;
        private Color selectedCellBackColor = Color.Empty;

        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; }
        }

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; }
        }

        /// <summary>
        /// Цвет текста выделенной строки.
        /// </summary>
        public Color SelectedForeColor
        {
            get { return selectedForeColor; }
            set { selectedForeColor = value; }
        }

        /// <summary>
        /// Background of the selected row, paired with SelectedForeColor.
        /// </summary>
        public Color SelectedBackColor
        {
            get { return selectedBackColor; }
            set { selectedBackColor = value; }
        }

        /// <summary>
        /// Цвет текста ячейки в фокусе.
        /// </summary>
        public Color SelectedCellForeColor
        {
            get { return selectedCellForeColor; }
            set { selectedCellForeColor = value; }
        }

        /// <summary>
        /// Background of the focused cell, paired with SelectedCellForeColor; this cell pair is
        /// separate from the selected-row pair.
        /// </summary>
        public Color SelectedCellBackColor
        {
            get { return selectedCellBackColor; }
            set { selectedCellBackColor = value; }
        }
    }
}
