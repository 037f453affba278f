/*
 * Grid action, always enabled, that opens an empty price-list form in create mode (Guid.Empty,
 * true) and refreshes the grid unless the dialog was cancelled.
 */
using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.PList.Views;

namespace ralraRex.PList.Actions
{
	public class ListAddAction : IPluginGridAction
	{
		public void Execute(IGridController gridController, System.Data.DataRow row)
		{
			using (var listForm = new PListForm())
			{
				listForm.Initialize(Guid.Empty, true);
				if (listForm.ShowDialog() == DialogResult.Cancel)
				{
					return;
				}

				gridController.RefreshData();
			}
		}

		public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
		{
			return true;
		}
	}
}
