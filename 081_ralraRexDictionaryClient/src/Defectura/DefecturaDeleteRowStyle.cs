/*
 * Paints a grid row black on red, selected or not, when its DATE_DELETED is not DateTime.MinValue;
 * any other row keeps its style untouched.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Defectura
{
	public class DefecturaDeleteRowStyle : IRowStyle
	{
		public void SetRowStyle(System.Data.DataRow row, RowStyleEvent rowStyle)
		{
			var deleted = Utils.GetDate(row, "DATE_DELETED");

			var isDeleted = deleted != DateTime.MinValue;
			if (isDeleted)
			{
				rowStyle.ForeColor = System.Drawing.Color.Black;
				rowStyle.BackColor = System.Drawing.Color.Red;
				rowStyle.SelectedForeColor = System.Drawing.Color.Black;
				rowStyle.SelectedBackColor = System.Drawing.Color.Red;
			}
		}
	}
}
