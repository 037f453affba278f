/*
 * Describes a grid menu action for its handlers: which action, a message and the row index. The
 * constructor takes the starting value of the Cancel flag inherited from CancelEventArgs, and
 * handlers can change that flag.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.Controls.NewControls
{
    public class DataGridViewMenuActionEventArgs : CancelEventArgs
    {
        private string _msg;
        private EDataGridViewAction _action;
        private int _rowIndex;
        public string Message
        {
            get { return _msg; }
            set { _msg = value; }
        }
        public EDataGridViewAction Action
        {
            get { return _action; }
            set { _action = value; }
        }
        public int RowIndex
        {
            get { return _rowIndex; }
            set { _rowIndex = value; }
        }
        public DataGridViewMenuActionEventArgs(EDataGridViewAction action, string message, int rowIndex, bool cancel)
            : base(cancel)
        {
            _action = action;
            this._msg = message;
            _rowIndex = rowIndex;
        }
    }
}
