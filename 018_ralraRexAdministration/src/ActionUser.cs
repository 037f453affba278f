/*
 * Grid actions for the user list, built like the role actions. Add, edit and copy open the user
 * editor modally in the matching EEditMode and refresh the grid afterwards. Delete confirms, then
 * calls UserDelete. Change password hands the row code to the security context, and print badge
 * loads the user and prints one badge. Every action except add requires a row whose DATE_DELETED
 * is DateTime.MinValue.
 */
using System;
using System.Windows.Forms;
using ralraRex.Administration.Badge;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Administration
{
	public class ActionUserAdd : IPluginGridAction
	{
		private FormEditUser formEditUser;
		private GridController gridController;

		public void Execute(IGridController grid, System.Data.DataRow row)
		{
			gridController = (GridController)grid;
			formEditUser = new FormEditUser();
			formEditUser.InitForm(string.Empty, EEditMode.emNew);
			formEditUser.ShowDialog();
			// Refresh runs after the modal dialog closes, whether or not anything was saved.
			gridController.RefreshData();
		}

		public bool IsEnabled(IGridController grid, System.Data.DataRow row)
		{
			return true;
		}
	}

	public class ActionUserEdit : IPluginGridAction
	{
		private FormEditUser form;
		private GridController gridController;

		public void Execute(IGridController grid, System.Data.DataRow row)
		{
			gridController = (GridController)grid;
			form = new FormEditUser();
			// The row's code with emEdit or emCopy is the only difference between edit and copy.
			form.InitForm(grid.RowCode(row), EEditMode.emEdit);
			form.ShowDialog();
			gridController.RefreshData();
		}

		public bool IsEnabled(IGridController grid, System.Data.DataRow row)
		{
			return grid != null && row != null && row.GetDate("DATE_DELETED") == System.DateTime.MinValue;
		}
	}

	public class ActionUserCopy : IPluginGridAction
	{
		private FormEditUser form;
		private GridController gridController;

		public void Execute(IGridController grid, System.Data.DataRow row)
		{
			gridController = (GridController)grid;
			form = new FormEditUser();
			form.InitForm(grid.RowCode(row), EEditMode.emCopy);
			form.ShowDialog();
			gridController.RefreshData();
		}

		public bool IsEnabled(IGridController grid, System.Data.DataRow row)
		{
			return grid != null && row != null && row.GetDate("DATE_DELETED") == System.DateTime.MinValue;
		}
	}

	public class ActionUserDelete : IPluginGridAction
	{
		private GridController gridController;

		public void Execute(IGridController grid, System.Data.DataRow row)
		{
			gridController = (GridController)grid;
			// ItemArray index 1, the row's second column, is the text the prompt shows.
			string msg = string.Format("Удалить пользователя [{0}]?", row.ItemArray[1].ToString());
			DialogResult dr = MessageBox.Show(msg, "Удаление", MessageBoxButtons.YesNo);
			if(dr == DialogResult.Yes)
			{
				// Only a Yes answer deletes and refreshes the grid.
				SecurityContextEx.Context.SecurityProvider.UserDelete(grid.RowCode(row));
				gridController.RefreshData();
			}
		}

		public bool IsEnabled(IGridController grid, System.Data.DataRow row)
		{
			return row != null && row.GetDate("DATE_DELETED") == System.DateTime.MinValue;
		}
	}

	public class ActionUserChangePassword : IPluginGridAction
	{
		public void Execute(IGridController grid, System.Data.DataRow row)
		{
			// Unlike the other row actions, the grid is not refreshed afterwards.
			SecurityContextEx.Context.ChangePassword(grid.RowCode(row));
		}

		public bool IsEnabled(IGridController grid, System.Data.DataRow row)
		{
			return row != null && row.GetDate("DATE_DELETED") == System.DateTime.MinValue;
		}
	}

	public class ActionUserPrintBadge : IPluginGridAction
	{
		/// <summary>
		/// The provider is read once when the action is constructed, so this instance keeps using
		/// that provider even if SecurityContextEx.Context later changes.
		/// </summary>
		private ISecurityProvider securityProvider = SecurityContextEx.Context.SecurityProvider;

		public void Execute(IGridController grid, System.Data.DataRow row)
		{
			// The row code is resolved to a user so its Id_user_global can be passed on, because
			// Print selects users by global id.
			var user = securityProvider.UserLoad(grid.RowCode(row));
			// Constructing the helper may silently delete an outdated stored badge template before
			// printing.
			var printHelper = new BadgePrintHelper();
			printHelper.Print(new System.Collections.Generic.List<Guid> { user.Id_user_global });
		}

		public bool IsEnabled(IGridController grid, System.Data.DataRow row)
		{
			return row != null && row.GetDate("DATE_DELETED") == System.DateTime.MinValue;
		}
	}
}
