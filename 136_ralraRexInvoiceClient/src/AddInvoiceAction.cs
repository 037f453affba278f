/*
 * Grid action that starts invoice entry in insert mode through InvoiceManager, with an XML logger
 * context built from the plugin mnemocode and the current user guid.
 */
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Invoice.Client
{
	public class AddInvoiceAction : Gardelia.InventorySessionLock
	{
		protected override void InnerExecute(IGridController gridController, DataRow row)
		{
			var manager = new InvoiceManager
			{
				XmlLoggerContext = ActionLogger.GetXmlContext(gridController.PluginForm.MetaPlugin.Mnemocode,
													  SecurityContextEx.USER_GUID)
			};
			// If the manager is cancelled, the action ends without an error.
			try
			{
				manager.Execute(gridController, EEditMode.INSERT);
			}
			catch (System.OperationCanceledException)
			{ }
		}

		protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
		{
			return true;			
		}
	}
}
