/*
 * Grid action that opens SubcontoForm in copy mode, where the current row's record is loaded and
 * given a fresh ID_SUBCONTO_GLOBAL, and reloads the grid only on OK.
 */
using System.Data;

using ralraRex.MetaData.Core;

namespace ralraRex.Export1c.Client
{
	/// <summary>
	/// Summary description for SubcontoCopy.
	/// </summary>
	public class SubcontoCopy : IPluginGridAction
	{
		public void Execute(IGridController grid, DataRow row)
		{
			long itemId = grid.RowId();
			Export1c.Client.SubcontoForm subcontoForm = new Export1c.Client.SubcontoForm();
			subcontoForm.InitForm(itemId , EEditMode.emCopy);
			if (subcontoForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				grid.RefreshData();
			}
		}
		public bool IsEnabled(IGridController grid, DataRow row)
		{
			return grid != null && row != null;
		}
	}
}
