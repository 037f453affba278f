/*
 * A grid action opens the settings editor for a new rule, passing a fresh id and the MNEMOCODE of
 * the master grid's focused row. It reloads the grid only if the dialog closes with OK.
 */
using System;
using System.Data;
using ralraRex.MetaData.Core;
using System.Windows.Forms;

namespace ralraRex.SupplierDataCheck.Ui
{
	public class ConditionAddAction : BaseAction, IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			var grid = GetMasterGrid(gridController);

			using (var form = new SettingsEditorForm())
			{
				form.Initialize(Guid.NewGuid(), true, (string)grid.FocusedRow()["MNEMOCODE"]);
				form.ShowInTaskbar = false;

				if (form.ShowDialog() == DialogResult.OK)
				{
					gridController.RefreshData();
				}
			}
		}

		public override bool IsEnabled(IGridController gridController, DataRow row)
		{
			var grid = GetMasterGrid(gridController);
			// The action is disabled without a focused master row, because Execute reads MNEMOCODE
			// from that row.
			return (grid.FocusedRow() != null);
		}
	}
}
