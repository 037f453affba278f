/*
 * Column whose cells show action buttons. The column listens to mouse clicks and key presses of
 * the grid it belongs to and works out which button or key was used on one of its cells. It then
 * raises ActionButtonClick with that action and row; choosing a value is left to the handler.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.MetaData.Core.MetaGe
{
    /// <summary>
    /// Колонка выбора значения: нажатие кнопок ячейки (или F4, Delete на ячейке) сообщает
    /// ActionButtonClick, а выбор значения делает обработчик.
    /// </summary>
    public class DataGridViewPopupColumn : DataGridViewColumn
    {
        private DataGridView attachedGrid;

        public DataGridViewPopupColumn()
            : base(new DataGridViewPopupCell())
        {
        }

        /// <summary>
        /// Нажата кнопка ячейки.
        /// </summary>
        public event EventHandler<ActionButtonEventArgs> ActionButtonClick;

        protected override void OnDataGridViewChanged()
        {
            base.OnDataGridViewChanged();
            // Handlers move from the old grid to the new one, so a column that is moved or removed
            // keeps no old grid's events and never gets them twice.
            if (attachedGrid != null)
            {
                attachedGrid.CellMouseClick -= Grid_CellMouseClick;
                attachedGrid.KeyDown -= Grid_KeyDown;
            }
            attachedGrid = DataGridView;
            if (attachedGrid != null)
            {
                attachedGrid.CellMouseClick += Grid_CellMouseClick;
                attachedGrid.KeyDown += Grid_KeyDown;
            }
        }

        private void Grid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Clicks in other columns and on the header row (row -1) are ignored.
            if (e.ColumnIndex != Index || e.RowIndex < 0)
                return;
            DataGridViewPopupCell cell = attachedGrid[e.ColumnIndex, e.RowIndex] as DataGridViewPopupCell;
            if (cell == null)
                return;
            // e.X is relative to the cell, so ButtonAt decides from the position inside the cell
            // which button, if any, was hit; a click elsewhere in the cell raises nothing.
            EButtonActionType? action = cell.ButtonAt(e.X, cell.Size);
            if (action.HasValue)
                OnActionButtonClick(action.Value, e.RowIndex);
        }

        private void Grid_KeyDown(object sender, KeyEventArgs e)
        {
            DataGridViewCell current = attachedGrid.CurrentCell;
            if (current == null || current.ColumnIndex != Index)
                return;
            if (e.KeyCode == Keys.F4)
                OnActionButtonClick(EButtonActionType.Find, current.RowIndex);
            else if (e.KeyCode == Keys.Delete)
                OnActionButtonClick(EButtonActionType.Clear, current.RowIndex);
            else if (e.KeyCode == Keys.Enter && e.Control)
                OnActionButtonClick(EButtonActionType.Edit, current.RowIndex);
            else
                return;
            // Only the three recognized keys mark the event handled, which stops the grid's own
            // handling of them; other keys reach the grid as usual.
            e.Handled = true;
        }

        private void OnActionButtonClick(EButtonActionType action, int rowIndex)
        {
            // With no subscriber, the click is dropped.
            if (ActionButtonClick != null)
                ActionButtonClick(this, new ActionButtonEventArgs(action, rowIndex));
        }
    }
}
