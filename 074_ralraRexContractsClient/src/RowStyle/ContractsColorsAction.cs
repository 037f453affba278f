/*
 * Grid action that opens RowStyleForm on the current colour settings. On OK it stores the edited
 * settings through ContractsColors.Info, which saves them, and refreshes the form so the rows
 * repaint.
 */
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.RowStyle
{
	/// <summary>
	/// Действие устанавливает окраску для строк
	/// </summary>
	public class ContractsColorsAction : IPluginGridAction
	{
		public virtual void Execute(IGridController gridController, DataRow row)
		{
			using (RowStyleForm frm = new RowStyleForm())
			{
				frm.Info = ContractsColors.Info;

				if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					ContractsColors.Info = frm.Info;
					gridController.PluginForm.RefreshForm();
				}
			}
		}

		public virtual bool IsEnabled(IGridController gridController, DataRow row)
		{
			return true;
		}
	}
}
