/*
 * Grid actions for the role list: add, edit and copy open the role editor as a modal dialog in the
 * matching EEditMode and reload the grid once it closes, while delete asks for confirmation and
 * removes the role through the security provider. Execute casts the grid to GridController, so
 * only that concrete type works here.
 */
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Administration
{
	public class ActionRoleAdd : IPluginGridAction
	{
		private FormEditRole formEditRole;
		private GridController gridController;

		public void Execute(IGridController grid, System.Data.DataRow row)
		{
			gridController = (GridController)grid;
			formEditRole = new FormEditRole();
			formEditRole.InitForm(string.Empty, EEditMode.emNew);
			formEditRole.ShowDialog();
			// The grid reloads after ShowDialog returns, however the dialog was closed.
			gridController.RefreshData();
		}

		public bool IsEnabled(IGridController grid, System.Data.DataRow row)
		{
			return true;
		}
	}

	public class ActionRoleEdit : IPluginGridAction
	{
		private FormEditRole form;
		private GridController gridController;

		public void Execute(IGridController grid, System.Data.DataRow row)
		{
			gridController = (GridController)grid;
			form = new FormEditRole();
			// RowCode supplies the selected row's code; emEdit versus emCopy is the only
			// difference from ActionRoleCopy.
			form.InitForm(grid.RowCode(row), EEditMode.emEdit);
			form.ShowDialog();
			gridController.RefreshData();
		}

		public bool IsEnabled(IGridController grid, System.Data.DataRow row)
		{
			// A row counts as live only when DATE_DELETED reads as DateTime.MinValue, so deleted
			// roles cannot be edited or copied.
			return grid != null && row != null && row.GetDate("DATE_DELETED") == System.DateTime.MinValue;
		}
	}

	public class ActionRoleCopy : IPluginGridAction
	{
		private FormEditRole form;
		private GridController gridController;

		public void Execute(IGridController grid, System.Data.DataRow row)
		{
			gridController = (GridController)grid;
			form = new FormEditRole();
			form.InitForm(grid.RowCode(row), EEditMode.emCopy);
			form.ShowDialog();
			gridController.RefreshData();
		}

		public bool IsEnabled(IGridController grid, System.Data.DataRow row)
		{
			return grid != null && row != null && row.GetDate("DATE_DELETED") == System.DateTime.MinValue;
		}
	}

	public class ActionRoleDelete : IPluginGridAction
	{
		private GridController gridController;

		public void Execute(IGridController grid, System.Data.DataRow row)
		{
			gridController = (GridController)grid;
			// The prompt shows the row's second column value (ItemArray index 1).
			string msg = string.Format("Удалить роль [{0}]?", row.ItemArray[1].ToString());
			DialogResult dr = MessageBox.Show(msg, "Удаление", MessageBoxButtons.YesNo);
			if(dr == DialogResult.Yes)
			{
				// Only a Yes answer deletes and refreshes; No leaves data and grid untouched.
				SecurityContextEx.Context.SecurityProvider.RoleDelete(grid.RowCode(row));
				gridController.RefreshData();
			}
		}

		public bool IsEnabled(IGridController grid, System.Data.DataRow row)
		{
			// Unlike edit and copy, this check does not test grid for null.
			return row != null && row.GetDate("DATE_DELETED") == System.DateTime.MinValue;
		}
	}
}
