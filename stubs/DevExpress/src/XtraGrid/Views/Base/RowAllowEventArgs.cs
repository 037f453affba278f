// Stand-in for DevExpress.XtraGrid.Views.Base.RowAllowEventArgs: asks whether an action on a row (leaving it) is allowed.
using System;

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void RowAllowEventHandler(object sender, RowAllowEventArgs e);

    public class RowAllowEventArgs : EventArgs
    {
        public RowAllowEventArgs(int rowHandle, bool allow) { RowHandle = rowHandle; Allow = allow; }

        public int RowHandle { get; private set; }
        public bool Allow { get; set; }
    }
}
