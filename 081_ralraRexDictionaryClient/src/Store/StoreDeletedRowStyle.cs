/*
 * Paints a row red when its table has a DATE_DELETED column holding a value; without the column,
 * or with DBNull in it, the style is left as it was.
 */
namespace ralraRex.Dictionary.Client.Store
{
    using ralraRex.MetaData.Core;
    using System;
    using System.Data;
    using System.Drawing;

    internal class StoreDeletedRowStyle : IRowStyle
    {
        public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
        {
            int index = row.Table.Columns.IndexOf("DATE_DELETED");
            if ((index >= 0) && !(row[index] is DBNull))
            {
                rowStyle.ForeColor = Color.Red;
            }
        }
    }
}
