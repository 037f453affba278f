/*
 * Shared grid action that opens an InventorySvedForm in the edit mode fixed at construction. In
 * Edit mode, Execute first looks for an already open form bound to the selected row's document and
 * brings it to the front. Otherwise it builds a new form, sets the grid to refresh when the form
 * closes with OK, initializes the form with the mode, the row id and the grid controller,
 * registers it with AppManager and shows it without blocking.
 */
using System;
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Inventory.Client.InventorySved.Actions
{
	public class InventorySvedBase : IPluginGridAction
	{
		readonly EEditMode _mode;

		public InventorySvedBase(EEditMode editMode)
		{
			_mode = editMode;
		}

		/// <summary>
		/// Returns null unless the mode is Edit and the row id is non-empty, so Add and Copy always
		/// get a new form. It matches an open form by the global document id of the object it
		/// edits.
		/// </summary>
		private InventorySvedForm FindForm(Guid rowGuid)
		{
			if (_mode != EEditMode.Edit)
				return null;

			if (rowGuid == Guid.Empty)
				return null;

			return (InventorySvedForm)AppManager.FindChildForm(f =>
				                                 {
					                                 if (f.GetType() != typeof (InventorySvedForm))
						                                 return false;
					                                 var inventorySvedForm = (InventorySvedForm) f;
					                                 if (!Guid.Equals(inventorySvedForm.EditObject.ID_DOCUMENT_GLOBAL, rowGuid))
						                                 return false;
					                                 return true;
				                                 });
		}

		public void Execute(IGridController grid, DataRow row)
		{
			GridController gridController = (GridController) grid;

			InventorySvedForm form = FindForm(grid.RowGuid());
			if (form != null)
			{
				form.Activate();
				return;
			}

			form = new InventorySvedForm();
			//при закрытии формы обновляем грид
			form.FormClosed += (s, e) =>
			                   	{
									// Only an OK result reloads the grid; closing with any other
									// result leaves the grid as it was.
									if (form.DialogResult == System.Windows.Forms.DialogResult.OK)
			                   		gridController.RefreshData();
			                   	};
			form.Initialize(_mode, grid.RowGuid(), gridController);
			AppManager.RegisterForm(form);
			form.Show();
		}

		public bool IsEnabled(IGridController grid, DataRow row)
		{
			// Add needs no selected row; Edit and Copy need both a grid and a row.
			if (_mode == EEditMode.Add)
				return true;

			return grid != null && row != null;
		}
	}
}
