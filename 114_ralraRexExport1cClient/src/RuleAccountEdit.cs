/*
 * Grid action that opens RuleAccountForm in edit mode on the current row's id and reloads the grid
 * only when the dialog returns OK; it is enabled whenever both a grid and a row are given.
 */
using System.Data;

using ralraRex.MetaData.Core;

namespace ralraRex.Export1c.Client
{
	/// <summary>
	/// Summary description for RuleAccountEdit.
	/// </summary>
	public class RuleAccountEdit : IPluginGridAction
	{
		public void Execute(IGridController grid, DataRow row)
		{
			long itemId = grid.RowId();
			Export1c.Client.RuleAccountForm RuleAccountForm= new Export1c.Client.RuleAccountForm();
			RuleAccountForm.InitForm(itemId , EEditMode.emEdit);
			if (RuleAccountForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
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
