/*
 * Grid action that opens the barcode control form for the invoice loaded by the grid's current row
 * guid. It is enabled only for rows in state SAVE.
 */
using System.Data;
using ralraRex.Invoice.Client.Views;
using ralraRex.Invoice.Server;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client.Actions
{
	public class ControlByBarcode: IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			var bl = new INVOICE_BL();
			var invoice = bl.Load(gridController.RowGuid());
			new InvoiceControlByBarcodeForm(invoice).ShowDialog();
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return row != null && row.GetString("DOCUMENT_STATE") == "SAVE";
		}
	}
}
