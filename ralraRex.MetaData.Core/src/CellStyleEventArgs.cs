using System;
using System.Drawing;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Цвета ячейки таблицы, которые задаёт ICellStyle. Пустой цвет (Color.Empty) таблица не
    /// меняет.
    /// </summary>
    public class CellStyleEventArgs : EventArgs
    {
        private Color foreColor = Color.Empty;
        private Color backColor = Color.Empty;
        private Color focusedCellForeColor = Color.Empty;
        private Color focusedRowBackColor = Color.Empty;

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
        /// Цвет текста ячейки, когда она в фокусе.
        /// </summary>
        public Color FocusedCellForeColor
        {
            get { return focusedCellForeColor; }
            set { focusedCellForeColor = value; }
        }

        /// <summary>
        /// Цвет фона ячейки, когда её строка в фокусе.
        /// </summary>
        public Color FocusedRowBackColor
        {
            get { return focusedRowBackColor; }
            set { focusedRowBackColor = value; }
        }
    }
}
