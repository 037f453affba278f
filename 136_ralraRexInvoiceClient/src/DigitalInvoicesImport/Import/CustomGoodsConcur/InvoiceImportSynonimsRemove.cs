/*
 * Grid action that deletes every selected synonym row by running one stored-procedure call per row
 * through DataService_BL. It reloads the grid once, after all deletions.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur;
using System.Runtime.Remoting;
using ralraRex.Client.Core;
using ralraRex.MetaData;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur
{
	public class InvoiceImportSynonimsRemove : IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
			DataService_BL dataService_bl = new DataService_BL();
			foreach (DataRow tempRow in gridController.SelectedRows())
			{
				Guid tempGUID = gridController.RowGuid(tempRow);
                // An empty Guid is sent as SQL NULL; any other Guid is quoted as a string literal.
                dataService_bl.Execute(String.Format("EXEC USP_INVOICE_IMPORT_SYNONIM_DEL {0}", 
                    tempGUID == Guid.Empty ? "NULL" : String.Format("'{0}'", tempGUID)));
			}
			gridController.RefreshData();
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// Enabled only when the selection exists and holds at least one row.
			return (gridController.SelectedRows() != null) && (gridController.SelectedRows().Count > 0);
		}

		#endregion
	}
}
