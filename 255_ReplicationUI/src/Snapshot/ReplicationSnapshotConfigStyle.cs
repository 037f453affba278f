/*
 * Row styler for the snapshot configuration grid that paints rows marked as deleted in red.
 */
using System;
using System.Data;
using System.Drawing;

using ralraRex.MetaData.Core;


namespace ReplicationUI.Snapshot
{
	class ReplicationSnapshotConfigStyle : IRowStyle
	{
        /// <summary>
        /// Выделить цветом помеченные на удаление записи
        /// </summary>
        public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
        {

            var index = row.Table.Columns.IndexOf("DATE_DELETED");
            // Tables without a DATE_DELETED column stay unstyled; any non-null value turns the
            // text red in the normal, selected-row and selected-cell states.
            if ( index >= 0 && !(row[index] is System.DBNull) ) // помеченные на удаление записи - красным
            {
                rowStyle.ForeColor = Color.Red;
                rowStyle.SelectedForeColor = Color.Red;
                rowStyle.SelectedCellForeColor = Color.Red;
            }
        }
	}
}
