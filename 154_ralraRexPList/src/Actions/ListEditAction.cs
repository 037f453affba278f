/*
 * Grid action that opens the selected price list in its form in edit mode and refreshes the grid
 * unless the dialog was cancelled.
 */
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.PList.Views;

namespace ralraRex.PList.Actions
{
	public class ListEditAction : IPluginGridAction
	{
		public void Execute(IGridController gridController, System.Data.DataRow row)
		{
			using (var listForm = new PListForm())
			{
				listForm.Initialize(gridController.RowGuid(row), false);
				if (listForm.ShowDialog() == DialogResult.Cancel)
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
