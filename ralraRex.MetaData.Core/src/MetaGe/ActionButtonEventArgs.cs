/*
 * Tells which button of a selection cell was pressed and which grid row it belongs to; both values
 * are fixed when the object is created.
 */
using System;

namespace ralraRex.MetaData.Core.MetaGe
{
    /// <summary>
    /// Нажата кнопка ячейки выбора: какая и в какой строке.
    /// </summary>
    public class ActionButtonEventArgs : EventArgs
    {
        private readonly EButtonActionType actionType;
        private readonly int rowIndex;

        public ActionButtonEventArgs(EButtonActionType actionType, int rowIndex)
        {
            this.actionType = actionType;
            this.rowIndex = rowIndex;
        }

        public EButtonActionType ActionType
        {
            get { return actionType; }
        }

        public int RowIndex
        {
            get { return rowIndex; }
        }
    }
}
