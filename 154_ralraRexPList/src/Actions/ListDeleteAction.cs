/*
 * Grid action that asks for a Yes confirmation naming the row, then deletes that price list
 * through PListDataManager and refreshes the grid.
 */
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.PList.Data.Managers;

namespace ralraRex.PList.Actions
{
	public class ListDeleteAction : IPluginGridAction
	{
		public void Execute(IGridController gridController, System.Data.DataRow row)
		{
			if (MessageBox.Show(
				string.Format("Вы действительно хотите удалить '{0}'?", gridController.RowText(row)),
				"Прайс-лист", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return;
			}

			var dm = new PListDataManager(null);
			dm.Delete(gridController.RowGuid(row));

			gridController.RefreshData();
		}

		public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
		{
			// Only rows whose Status is SAVE can be deleted; rows marked DEL are handled by
			// ListRestoreAction instead.
			return row != null && (string) row["Status"] == "SAVE";
		}
	}
}
