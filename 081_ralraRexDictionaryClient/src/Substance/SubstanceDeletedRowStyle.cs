/*
 * Colours a substance grid row red when its table has a DATE_DELETED column holding a non-DBNull
 * value.
 */
using System.Data;
using System.Drawing;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Substance
{
    internal class SubstanceDeletedRowStyle : IRowStyle
    {
        public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
        {
            int DELETED_COLUMN = row.Table.Columns.IndexOf("DATE_DELETED");

            // IndexOf gives -1 when the column is missing, and the row's style is then left
            // unchanged.
            if (DELETED_COLUMN >= 0 && !(row[DELETED_COLUMN] is System.DBNull))
                rowStyle.ForeColor = Color.Red;
        }
    }
}
