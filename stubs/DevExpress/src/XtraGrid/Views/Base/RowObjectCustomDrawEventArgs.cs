// Stand-in for DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs: lets a handler paint a row
// part; a grid view raises it for each group row it paints, with the group row's info.
using System;

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void RowObjectCustomDrawEventHandler(object sender, RowObjectCustomDrawEventArgs e);

    public class RowObjectCustomDrawEventArgs : EventArgs
    {
        internal RowObjectCustomDrawEventArgs(int rowHandle, object info) { RowHandle = rowHandle; Info = info; }

        public int RowHandle { get; private set; }
        public object Info { get; private set; }
    }
}
