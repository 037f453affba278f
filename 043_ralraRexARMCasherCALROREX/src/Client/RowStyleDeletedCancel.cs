/*
 * Colours a grid row red when its table has a DEL_DATE column holding a non-null value. Rows
 * without that column, or with DBNull in it, keep their style.
 */
using System;
using ralraRex.MetaData.Core;
using System.Drawing;
using System.Data;

namespace ralraRex.ARMCasher_CALROREX.Client
{
    public class RowStyleDeletedCancel:IRowStyle
    {
        #region IRowStyle Members

        public void SetRowStyle(System.Data.DataRow row, RowStyleEvent rowStyle)
        {
            int idx = row.Table.Columns.IndexOf("DEL_DATE");
            if (idx < 0)
                return;

            if (row[idx] == DBNull.Value)
                return;

            rowStyle.SelectedForeColor = Color.Black;
            rowStyle.SelectedBackColor = Color.Red;
            rowStyle.ForeColor = Color.Red;
        }

        #endregion
    }
}
