/*
 * A grid action opens the settings editor on the row's existing rule id, with false and no
 * mnemocode, and refreshes the grid only after OK.
 */
using System;
using System.Data;
using ralraRex.MetaData.Core;
using System.Windows.Forms;

namespace ralraRex.SupplierDataCheck.Ui
{
	public class ConditionEditAction : BaseAction, IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			using (var form = new SettingsEditorForm())
			{
				form.Initialize((Guid)row["ID_SUPPLIER_CHECK_SETTINGS"], false, null);
				form.ShowInTaskbar = false;

				if (form.ShowDialog() == DialogResult.OK)
				{
					gridController.RefreshData();
				}
			}
		}
	}
}
