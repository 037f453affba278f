/*
 * Opens a price history window as an MDI child of the first open form. If the DETAIL grid's panel
 * has focus, it shows history for the lot selected there; otherwise it shows history for the goods
 * row of the invoking grid.
 */
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.PList.Views;

namespace ralraRex.PList.Actions
{
	public class PriceHistoryAction : IPluginGridAction
	{
		public void Execute(IGridController gridController, System.Data.DataRow row)
		{
			var historyForm = new HistoryForm();
			historyForm.MdiParent = Application.OpenForms[0];

			var form = gridController.PluginForm as Form;

			var detailGridController = gridController.PluginForm.Grid("DETAIL") as GridController;
			if (IsFocused(form, detailGridController.GridControlPanel))
			{
				historyForm.InitByIdLot(detailGridController.RowId());
			}
			else
			{
				historyForm.InitByIdGoods(gridController.RowId());
			}

			historyForm.Show();
		}

		public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
		{
			return row != null;
		}

		/// <summary>
		/// Walks down the ActiveControl chain through nested containers. It returns true once the
		/// target control is reached, and false when the chain ends or reaches a control that is
		/// not a ContainerControl.
		/// </summary>
		private bool IsFocused(ContainerControl container, Control control)
		{
			if (container == null || container.ActiveControl == null)
			{
				return false;
			}

			if (container.ActiveControl == control)
			{
				return true;
			}

			return IsFocused(container.ActiveControl as ContainerControl, control);
		}
	}
}
