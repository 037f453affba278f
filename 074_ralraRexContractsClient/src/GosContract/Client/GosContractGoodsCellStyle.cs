/*
 * Colours the ADD_QTY cell of a contract goods row brown, including the focused colours, when
 * ADD_QTY exceeds QTY; equal quantities are not marked.
 */
using System.Drawing;
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.GosContract.Client
{
	public class GosContractGoodsCellStyle : ICellStyle
	{
		public void SetCellStyle(DataRow row, string fieldName, CellStyleEventArgs e)
		{
			if (fieldName == "ADD_QTY")
			{
				SetQuantityOverdueStyle(row, e);
			}
		}

		private void SetQuantityOverdueStyle(DataRow row, CellStyleEventArgs e)
		{
			var qty = Utils.GetDecimal(row, "QTY");
			var addQty = Utils.GetDecimal(row, "ADD_QTY");

			if (addQty > qty)
			{
				e.BackColor = Color.Brown;
				e.FocusedCellForeColor = Color.Brown;
				e.FocusedRowBackColor = Color.Brown;
			}
		}
	}
}
