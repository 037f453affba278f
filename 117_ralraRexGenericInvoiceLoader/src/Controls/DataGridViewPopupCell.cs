using System;
using System.Windows.Forms;

namespace ralraRex.GenericInvoiceLoader.Controls
{
    /// <summary>
    /// Ячейка, значение которой правится во всплывающем редакторе: начало правки ячейки
    /// поднимает CellPopup (подписчики, добавленные в CellBeginEdit, вызываются один раз).
    /// </summary>
    public class DataGridViewPopupCell : DataGridViewTextBoxCell
    {
        public event EventHandler CellPopup;

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            // Редактор открывается после выхода из правки, чтобы таблица могла обновить строку.
            DataGridView.BeginInvoke(new MethodInvoker(RaiseCellPopup));
        }

        private void RaiseCellPopup()
        {
            if (DataGridView != null)
                DataGridView.CancelEdit();
            if (DataGridView != null)
                DataGridView.EndEdit();
            EventHandler handler = CellPopup;
            CellPopup = null;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
