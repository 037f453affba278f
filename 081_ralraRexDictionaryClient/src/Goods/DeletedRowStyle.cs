/*
 * Styles a grid row from its data. Rows whose DATE_EXCLUDED column holds any non-null value get
 * red text, and rows whose IMPORTANT column reads as true get the first supplied background color.
 * The one-argument overload passes white for both colors.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using System.Data;
using System.Drawing;
namespace ralraRex.Dictionary.Client.Goods
{
    class DeletedRowStyle : IRowStyleEx
    {
        #region IRowStyle
        public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
        {
            SetRowStyle(row, rowStyle, Color.White, Color.White);
        }
        #endregion

        #region IRowStyleEx
        public void SetRowStyle(DataRow row, RowStyleEvent rowStyle,
            Color color1, Color color2)
        {
            // IndexOf returns -1 when the column is absent, so tables without either column are
            // left unstyled for that rule.
            int index = row.Table.Columns.IndexOf("DATE_EXCLUDED");
            if (index >= 0)
            {
                if (!(row[index] is DBNull))
                {
                    rowStyle.ForeColor = Color.Red;
                }
            }
            index = row.Table.Columns.IndexOf("IMPORTANT");
            if (index >= 0)
            {
                bool bIm = Utils.GetBool(row[index]);
                if (bIm)
                {
                    rowStyle.BackColor = color1;
                }
            }
        }
        #endregion
    }
}
