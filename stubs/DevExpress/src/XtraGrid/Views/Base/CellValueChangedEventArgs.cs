// Stand-in for DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs: the cell whose value changes, and the value.
using System;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; }

        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
    }
}
