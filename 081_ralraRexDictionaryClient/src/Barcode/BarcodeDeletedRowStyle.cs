/*
 * Paints a grid row's text red when its table has a DATE_DELETED column holding a non-null value.
 */
using System;
using System.Drawing;
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Barcode
{
    internal class BarcodeDeletedRowStyle : IRowStyle
    {
        public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
        {
            // IndexOf returns -1 when the column is absent, so such grids keep their default
            // colour.
            int dateDeletedIndex = row.Table.Columns.IndexOf("DATE_DELETED");
            if (dateDeletedIndex >= 0 && !(row[dateDeletedIndex] is DBNull))
            {
                rowStyle.ForeColor = Color.Red;
            }
        }
    }
}
