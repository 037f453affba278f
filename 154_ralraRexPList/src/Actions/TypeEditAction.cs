/*
 * Grid action that opens the selected price-list type in edit mode and refreshes the grid unless
 * the dialog was cancelled.
 */
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.PList.Views;

namespace ralraRex.PList.Actions
{
	public class TypeEditAction : IPluginGridAction
	{
		public void Execute(IGridController gridController, System.Data.DataRow row)
		{
			using (var dlg = new PListTypeForm())
			{
				dlg.Initialize(gridController.RowGuid(row), false);
				if (dlg.ShowDialog() == DialogResult.Cancel)
				{
					return;
				}

				gridController.RefreshData();
			}
		}

		public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
		{
			return row != null;
		}
	}
}
