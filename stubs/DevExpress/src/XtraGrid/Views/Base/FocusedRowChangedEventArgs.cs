// Stand-in for DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs: the newly focused row.
using System;

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { FocusedRowHandle = focusedRowHandle; }

        public int FocusedRowHandle { get; private set; }
    }
}
