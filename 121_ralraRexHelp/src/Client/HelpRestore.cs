/*
 * Grid action that restores the selected rows marked deleted, mirroring the delete action with the
 * DATE_DELETED test inverted.
 */
using System;
using System.Data;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;


namespace ralraRex.Help.Client
{
	public class HelpRestore:IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
			HelpController controller=new HelpController(gridController);
			foreach (DataRow currRow in gridController.SelectedRows())
			{
				if (IsEnabled(currRow))
				{
					controller.Restore(new DataRowItem(gridController,currRow));
				}
			}
		}


		private bool IsEnabled(DataRow row)
		{
			// A row counts as restorable only when DATE_DELETED holds a value other than
			// DateTime.MinValue.
			return row!=null && Utils.GetDate(row,"DATE_DELETED")!=DateTime.MinValue;
		}

		/// <summary>
		/// Enabled when at least one selected row is deleted.
		/// </summary>
		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			foreach (DataRow currRow in gridController.SelectedRows())
			{
				if (IsEnabled(currRow))
				{
					return true;
				}
			}
			return false;
		}

		#endregion
	}
}
