/*
 * Opens the attribute values dialog for the clicked row's code and text. It also passes the Guids
 * of all selected grid rows, the plugin mnemocode and the grid position, and reloads the grid when
 * the dialog returns OK. Unlike the other attribute actions it runs no MDI window check.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Attribute
{
	/// <summary>
	/// Редактировать значение.
	/// </summary>
	public class EditValueAction : IPluginGridAction
	{
		/// <summary>
		/// Выполнить действие.
		/// </summary>
		public void Execute(IGridController gridController, DataRow row)
		{
            // Both values come from the clicked row, read through two separate wrappers.
            string code = new DataRowItem(gridController, row).Code;
            string text = new DataRowItem(gridController, row).Text;

            string pluginCode = gridController.PluginForm.MetaPlugin.Mnemocode;

			List<System.Guid> selectedGuidList = new List<System.Guid>();

			// The selection is gathered on its own, so the clicked row may or may not be among
			// these Guids.
			foreach (DataRow dataRow in gridController.SelectedRows())
			{
				selectedGuidList.Add(new DataRowItem(gridController, dataRow).Guid);
			}

			// The using block disposes the form after the modal dialog closes.
			using (AttributeValuesForm frm = new AttributeValuesForm(code, text, selectedGuidList, pluginCode, gridController.MetaGrid.GridPosition))
			{
				DialogResult dr = frm.ShowDialog();
				if (dr == DialogResult.OK)
				{
					// Any result other than OK leaves the grid unchanged.
					gridController.RefreshData();
				}
			}
		}

		/// <summary>
		/// Действие доступно для текущего датасета?
		/// </summary>
		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return (row != null);
		}
	}
}
