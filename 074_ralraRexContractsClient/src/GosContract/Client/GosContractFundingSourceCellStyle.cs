/*
 * Paints soft-deleted funding-source rows red: when DATE_DELETED holds any value other than
 * DateTime.MinValue, the text and the focused-row colours turn red.
 */
using System;
using System.Data;
using System.Drawing;

using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.GosContract.Client
{
	public class GosContractFundingSourceCellStyle: ICellStyle
	{
		#region ICellStyle Members

		public void SetCellStyle(DataRow row, string fieldName, CellStyleEventArgs e)
		{
			SetDeleteCellStyle(row, e);
		}

		#endregion

		private void SetDeleteCellStyle(DataRow row, CellStyleEventArgs e)
		{
			// DateTime.MinValue marks a row that is not deleted, so such rows keep their default
			// colours.
			if (row.GetDate("DATE_DELETED") == DateTime.MinValue)
				return;
			e.ForeColor = Color.Red;
			e.FocusedRowBackColor = Color.Red;
			e.FocusedCellForeColor = Color.Red;
		}
	}
}
