/*
 * Marks every cell of a deleted store place row red. A row counts as deleted when its DATE_DELETED
 * date differs from DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Client.StorePlace.New
{
	public class StorePlaceCellStyle : ICellStyle
	{
		/// <summary>
		/// The fieldName argument is not used, so all cells of a deleted row get the same style.
		/// </summary>
		public void SetCellStyle(DataRow row, string fieldName, CellStyleEventArgs e)
		{
			DateTime dateDeleted = Utils.GetDate(row, "DATE_DELETED");
			if (dateDeleted != DateTime.MinValue)
			{
				SetDeletedStyle(e);
			}
		}

		private void SetDeletedStyle(CellStyleEventArgs e)
		{
			// The back colour is set, and so are the focused colours, so the red still shows when
			// the cell or row has focus.
			e.BackColor = Color.Red;
			e.FocusedCellForeColor = Color.Red;
			e.FocusedRowBackColor = Color.Red;
		}
	}
}
