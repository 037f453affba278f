// Stand-in for DevExpress.XtraGrid.Views.Grid.RowClickEventArgs: a mouse click on a row.
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Grid
{
    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);

    public class RowClickEventArgs : MouseEventArgs
    {
        public RowClickEventArgs(MouseEventArgs me, int rowHandle) : base(me.Button, me.Clicks, me.X, me.Y, me.Delta) { RowHandle = rowHandle; }

        public int RowHandle { get; private set; }
    }
}
