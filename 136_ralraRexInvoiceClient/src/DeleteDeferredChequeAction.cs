/*
 * Grid action that deletes the deferred cheque data of the current row and then refreshes the
 * grid. It is enabled only when the row has an ID_CHEQUE_GLOBAL.
 */
using System.Data;
using ralraRex.Invoice.Server;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client
{
	public class DeleteDeferredChequeAction : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			// удаляем данные о откл. печати чеков
			new INVOICE_BL().DeleteDeferredCheque(gridController.RowId(row));
			gridController.RefreshData();
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{						
			return row != null && row["ID_CHEQUE_GLOBAL"] != System.DBNull.Value;
		}
	}
}
