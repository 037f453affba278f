/*
 * Colours the ADD_SUM cell of a contract row brown, including the focused-cell and focused-row
 * colours, when ADD_SUM exceeds SUMM; other fields keep their default style.
 */
using System.Drawing;
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.GosContract.Client
{
	public class GosContractCellStyle : ICellStyle
	{
		#region ICellStyle Members

		public void SetCellStyle(DataRow row, string fieldName, CellStyleEventArgs e)
		{
			if (fieldName == "ADD_SUM")
			{
				SetSumOverdueStyle(row, e);
			}
		}

		#endregion

		private void SetSumOverdueStyle(DataRow row, CellStyleEventArgs e)
		{
			var sum = Utils.GetDecimal(row, "SUMM");
			var addSum = Utils.GetDecimal(row, "ADD_SUM");

			// Equal values, for example 100 and 100, are not marked.
			if (addSum > sum)
			{
				e.BackColor = Color.Brown;
				e.FocusedCellForeColor = Color.Brown;
				e.FocusedRowBackColor = Color.Brown;
			}
		}
	}
}
