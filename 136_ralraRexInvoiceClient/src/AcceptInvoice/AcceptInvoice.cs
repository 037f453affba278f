/*
 * Plugin entry point that opens the accept-invoice controller in view mode on a new, empty row
 * item.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client.AcceptInvoice
{
	public class AcceptInvoice : IPluginModule
	{
		public void Execute()
		{
			var controller = new AcceptInvoiceController();
			controller.Edit(new DataRowItem(), EEditMode.VIEW);
		}
	}
}
