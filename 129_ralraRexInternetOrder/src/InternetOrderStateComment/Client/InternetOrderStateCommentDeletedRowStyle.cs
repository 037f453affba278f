/*
 * Grid row style for order state comments. A row whose DATE_DELETED is not DateTime.MinValue is
 * painted red.
 */
using System;
using System.Data;
using System.Drawing;

using ralraRex.MetaData.Core;

namespace ralraRex.InternetOrder.InternetOrderStateComment.Client
{
	/// <summary>
	/// Стили строки 
	/// </summary>
	public class InternetOrderStateCommentDeletedRowStyle : IRowStyle
	{
		#region IRowStyle Members

		public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
		{

			// The same MinValue test as the copy, delete and restore actions.
			bool deleted = Utils.GetDate(row, "DATE_DELETED") != DateTime.MinValue;

			// Если удален то красим в красный цвет
			if (deleted)
			{
				rowStyle.ForeColor = Color.Red;
				rowStyle.SelectedBackColor = Color.Red;
				rowStyle.SelectedCellForeColor = Color.Red;
			}
		}

		#endregion
	}

}
