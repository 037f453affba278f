/*
 * Opens the min adprice schema form modally in the given edit mode, and refreshes the calling grid
 * only when the dialog closes with OK.
 */
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.Pricing.Client
{
	public class MinAdpriceSchemaEditFormManager
	{
		/// <summary>Редактировать Минимальную цена по адресной цене.</summary>
		/// <param name="gridController">Грид контроллер.</param>
		/// <param name="editMode">Режим редактирования.</param>
		public static void Edit(IGridController gridController, EEditMode editMode)
		{
			long recordId;
			if ((editMode == EEditMode.Update) || (editMode == EEditMode.Copy))
			{
				recordId = gridController.RowId();
			}
			else
			{
				// For insert, the id comes from the plugin form's first grid rather than from the
				// calling grid, so the form receives the row selected there.
				recordId = gridController.PluginForm.Grid(0).RowId();
			}

			var minAdpriceSchemaForm = new MinAdpriceSchemaForm();
			minAdpriceSchemaForm.Initialize(recordId, editMode);
			minAdpriceSchemaForm.ShowInTaskbar = false;
			DialogResult dialogResult = minAdpriceSchemaForm.ShowDialog();

			if (dialogResult == DialogResult.OK)
			{
				gridController.RefreshData();
			}
		}
	}
}
