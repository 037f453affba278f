/*
 * Carries the DataGridView column that gained focus to handlers of a focused-column event; the
 * constructor stores it and the property stays settable.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.Controls.NewControls
{
    public class DataGridViewFocusedColumnChangedEventArgs : EventArgs
    {
        private DataGridViewColumn _column;
        public DataGridViewColumn Column
        {
            get { return _column; }
            set { _column = value; }
        }
        public DataGridViewFocusedColumnChangedEventArgs(DataGridViewColumn pColumn)
        {
            this.Column = pColumn;
        }
    }
}
