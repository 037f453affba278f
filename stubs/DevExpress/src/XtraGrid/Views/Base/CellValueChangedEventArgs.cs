// Stand-in for DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs: the column whose value changes, and the value.
using System;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(GridColumn column, object value) { Column = column; Value = value; }

        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
    }
}
