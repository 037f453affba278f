/*
 * A grid action deletes the rule in the given row after a yes/no confirmation, then reloads the
 * grid.
 */
using System;
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using System.Windows.Forms;

namespace ralraRex.SupplierDataCheck.Ui
{
	public class ConditionDeleteAction : BaseAction, IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			var id = (Guid)row["ID_SUPPLIER_CHECK_SETTINGS"];
			var text = (string)row["TEXT"];

			// Long texts are cut for the prompt: a 250-character text shows as its first 200
			// characters plus "...".
			if (text.Length > 200)
				text = text.Substring(0, 200) + "...";

			if (MessageBox.Show(String.Format("Вы действительно хотите удалить '{0}'?", text),
				"Правила", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				// Any answer but Yes leaves both the rule and the grid unchanged.
				return;
			}

			var bl = new SupplierDataChecks_BL();
			bl.DeleteSettings(id);

			gridController.RefreshData();
		}	
	}
}
