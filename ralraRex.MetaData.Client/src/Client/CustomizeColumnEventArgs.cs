using System;
using DevExpress.XtraGrid.Columns;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Колонка таблицы создана по описанию и может быть донастроена.
    /// </summary>
    public class CustomizeColumnEventArgs : EventArgs
    {
        public CustomizeColumnEventArgs(GridColumn column)
        {
            Column = column;
        }

        public GridColumn Column { get; private set; }
    }
}
