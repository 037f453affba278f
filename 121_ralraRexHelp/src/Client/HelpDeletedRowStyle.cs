/*
 * Row style that paints help records red in the grid once their DATE_DELETED is set to anything
 * other than DateTime.MinValue.
 */
using System;
using System.Drawing;
using System.Data;

using ralraRex.MetaData.Core;


namespace ralraRex.Help.Client
{
	public class HelpDeletedRowStyle:IRowStyle
	{
		#region IRowStyle Members

		public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
		{
			bool isDeleted=ralraRex.MetaData.Core.Utils.GetDate(row,"DATE_DELETED")!=DateTime.MinValue;

			if (isDeleted)
			{
				rowStyle.ForeColor =Color.Red;
				rowStyle.SelectedBackColor = Color.Red;
				rowStyle.SelectedCellForeColor = Color.Red;
			}	
		}

		#endregion
	}
}
