// Stand-in for DevExpress.XtraGrid.Views.Base.FocusedRowObjectChangedEventArgs: the newly focused row.
using System;

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void FocusedRowObjectChangedEventHandler(object sender, FocusedRowObjectChangedEventArgs e);

    public class FocusedRowObjectChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Unlike DevExpress, whose arguments also carry the focused row's object as Row, this stub
        /// carries only the row handle.
        /// </summary>
        public FocusedRowObjectChangedEventArgs(int focusedRowHandle) { FocusedRowHandle = focusedRowHandle; }

        public int FocusedRowHandle { get; private set; }
    }
}
