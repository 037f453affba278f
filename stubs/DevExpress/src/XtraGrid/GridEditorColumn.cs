// Part of the DevExpress stand-in (no DevExpress type): a DataGridView column whose cells are edited
// with the grid column's repository editor (see GridEditorHost).
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraGrid
{
    internal class GridEditorColumn : DataGridViewColumn
    {
        public GridEditorColumn() : base(new GridEditorCell()) { }

        internal class GridEditorCell : DataGridViewTextBoxCell
        {
            public override Type EditType { get { return typeof(GridEditorHost); } }

            public override Type ValueType { get { return typeof(object); } }

            public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
            {
                var presenter = (GridPresenter)DataGridView;
                var host = (GridEditorHost)presenter.EditingControl;
                host.Begin(presenter, presenter.GetGridColumn(ColumnIndex), rowIndex, dataGridViewCellStyle);
            }

            public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
            {
                return formattedValue;
            }
        }
    }
}
