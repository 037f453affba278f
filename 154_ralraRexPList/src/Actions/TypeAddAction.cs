/*
 * Grid action, always enabled, that opens an empty price-list type form in create mode and
 * refreshes the grid unless the dialog was cancelled.
 */
using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.PList.Views;

namespace ralraRex.PList.Actions
{
	public class TypeAddAction : IPluginGridAction
	{
		public void Execute(IGridController gridController, System.Data.DataRow row)
		{
			using (var dlg = new PListTypeForm())
			{
				dlg.Initialize(Guid.Empty, true);
				if (dlg.ShowDialog() == DialogResult.Cancel)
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
