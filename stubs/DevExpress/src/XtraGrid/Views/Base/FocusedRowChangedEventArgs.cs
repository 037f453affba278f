// Stand-in for DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs: another row was focused (its
// handlers read nothing from it).
using System;

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { }
    }
}
