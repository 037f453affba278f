// Stand-in for DevExpress.XtraGrid.Views.Base.FocusedRowObjectChangedEventArgs: the newly focused row and its object.
using System;

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void FocusedRowObjectChangedEventHandler(object sender, FocusedRowObjectChangedEventArgs e);

    public class FocusedRowObjectChangedEventArgs : EventArgs
    {
        public FocusedRowObjectChangedEventArgs(int focusedRowHandle, object row) { FocusedRowHandle = focusedRowHandle; Row = row; }

        public int FocusedRowHandle { get; private set; }
        public object Row { get; private set; }
    }
}
