/*
 * Carries the DataGridView cell that gained focus to handlers of a focused-cell event; the
 * constructor stores it and the property stays settable.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.Controls.NewControls
{
    public class DataGridViewFocusedCellChangedEventArgs : EventArgs
    {
        private DataGridViewCell _cell;
        public DataGridViewCell Cell
        {
            get { return _cell; }
            set { _cell = value; }
        }
        public DataGridViewFocusedCellChangedEventArgs(DataGridViewCell pCell)
        {
            this.Cell = pCell;
        }
    }
}
