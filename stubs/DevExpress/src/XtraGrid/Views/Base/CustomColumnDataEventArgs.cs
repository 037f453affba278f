// Stand-in for DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs: asks for (or hands over) the
// value of an unbound column in a row of the data source.
using System;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);

    public class CustomColumnDataEventArgs : EventArgs
    {
        public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object row, object value, bool isGetData)
        {
            Column = column; ListSourceRowIndex = listSourceRowIndex; Row = row; Value = value; IsGetData = isGetData;
        }

        public GridColumn Column { get; private set; }
        public int ListSourceRowIndex { get; private set; }
        public object Row { get; private set; }
        public object Value { get; set; }
        public bool IsGetData { get; private set; }
        public bool IsSetData { get { return !IsGetData; } }
    }
}
