/*
 * Colours a grid row red, both normally and when selected, if its DATE_DELETED value is anything
 * other than DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.StorageCondition
{
	public class DeletedRowStyle: IRowStyle
	{
		public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
		{
			// Rows whose date reads as DateTime.MinValue keep the grid's default colours.
			DateTime deletedDate = Utils.GetDate(row, "DATE_DELETED");
			if (deletedDate != DateTime.MinValue)
			{
				rowStyle.SelectedForeColor = Color.Red;
				rowStyle.ForeColor = Color.Red;
			}
		}
	}
}
