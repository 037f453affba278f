/*
 * Grid action that deletes every selected row not yet marked deleted; the current row argument is
 * ignored.
 */
using System;
using System.Data;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;


namespace ralraRex.Help.Client
{
	public class HelpDelete:IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
			HelpController controller=new HelpController(gridController);
			foreach (DataRow currRow in gridController.SelectedRows())
			{
				// Rows that are already deleted are skipped, so a mixed selection deletes only the
				// live rows.
				if (IsEnabled(currRow))
				{
					controller.Delete(new DataRowItem(gridController,currRow));
				}
			}
		}

		private bool IsEnabled(DataRow row)
		{
			return row!=null && Utils.GetDate(row,"DATE_DELETED")==DateTime.MinValue;
		}

		/// <summary>
		/// Enabled when at least one selected row is live, even if others are already deleted.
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
