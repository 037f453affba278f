/*
 * Paints the text of a row red when the table has a DATE_DELETED column and that cell is not
 * DBNull.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.StorePlace
{
	internal class DeleteStyle : IRowStyle
	{
		public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
		{
			int columnIndex = row.Table.Columns.IndexOf("DATE_DELETED");
			// IndexOf returns -1 when the column is absent, so tables without the column are left
			// unstyled.
			if (columnIndex >= 0 && !(row[columnIndex] is DBNull))
			{
				rowStyle.ForeColor = Color.Red;
			}
		}
	}
}
