/*
 * Carries the DataGridView row that gained focus to handlers of a focused-row event; the
 * constructor stores it and the property stays settable.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.Controls.NewControls
{
    public class DataGridViewFocusedRowChangedEventArgs : EventArgs
    {
        private DataGridViewRow _row;
        public DataGridViewRow Row
        {
            get { return _row; }
            set { _row = value; }
        }
        public DataGridViewFocusedRowChangedEventArgs(DataGridViewRow pRow)
        {
            this.Row = pRow;
        }
    }
}
