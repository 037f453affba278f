/*
 * A grid action that opens the import form as a modal dialog and refreshes the grid after it
 * closes, whatever the outcome. It is enabled for every row.
 */
using System.Windows.Forms;

using ralraRex.MetaData.Core;
using ralraRex.ImportReestrPrice.Client;
using System.Data;

namespace ralraRex.ImportReestrPrice.Client
{
	public class ImportReestrPriceAction : IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute( IGridController gridController, DataRow row )
		{
			using ( ReestrPriceImportForm frm = new ReestrPriceImportForm( gridController ) )
			{
				frm.ShowDialog();
				gridController.RefreshData(); 
			}
		}

		public bool IsEnabled( IGridController gridController, DataRow row )
		{
			return true;
		}

		#endregion
	}
}
