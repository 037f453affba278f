/*
 * Grid action that opens SubcontoForm in add mode, where the form starts from a new empty
 * SUBCONTO, and reloads the grid only on OK; it is always enabled, even with no row.
 */
using System.Data;

using ralraRex.MetaData.Core;

namespace ralraRex.Export1c.Client
{
	/// <summary>
	/// Summary description for SubcontoAdd.
	/// </summary>
	public class SubcontoAdd : IPluginGridAction
	{
		public void Execute(IGridController grid, DataRow row)
		{
			long itemId = grid.RowId();
			Export1c.Client.SubcontoForm subcontoForm = new Export1c.Client.SubcontoForm();
			subcontoForm.InitForm(itemId , EEditMode.emAdd);
			if (subcontoForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				grid.RefreshData();
			}
		}
		public bool IsEnabled(IGridController grid, DataRow row)
		{
			return true;
		}
		
	}
}
