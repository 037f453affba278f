/*
 * Grid action that opens SubcontoForm in edit mode on the current row's record and reloads the
 * grid only when the dialog returns OK; it is enabled whenever a grid and row are given.
 */
using System.Data;

using ralraRex.MetaData.Core;

namespace ralraRex.Export1c.Client
{
	/// <summary>
	/// Summary description for SubcontoEdit.
	/// </summary>
	public class SubcontoEdit : IPluginGridAction
	{
		public void Execute(IGridController grid, DataRow row)
		{
			long itemId = grid.RowId();
			Export1c.Client.SubcontoForm subcontoForm = new Export1c.Client.SubcontoForm();
			subcontoForm.InitForm(itemId , EEditMode.emEdit);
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
