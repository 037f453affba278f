/*
 * Grid action that opens the synonym form in add mode. When the dialog closes with OK, it reloads
 * the whole grid so the new record appears.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur
{
	public class InvoiceImportSynonimAdd : IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
			using (InvoiceImportSynonimForm editForm = new InvoiceImportSynonimForm())
			{
				editForm.Init(gridController, EEditMode.Add);
				if (editForm.ShowDialog() == DialogResult.OK)
				{
					gridController.RefreshData();
				}
			}
		}

		/// <summary>
		/// Always enabled, even with no current row, because adding needs no source record.
		/// </summary>
		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return true;
		}

		#endregion
	}
}
