/*
 * Grid action that opens the Goods2ATSFormDict dialog in the edit mode given at construction, and
 * reloads the grid after OK. IsEnabled first requires a catalog id other than -1. For a grid in
 * the left position, it also requires the goods edit action to be enabled for the selected row of
 * grid 0. After that it always allows ADD and DELETE, allows EDIT and COPY only when a row is
 * given, and throws for any other mode.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ralraRex.Interfaces;
using ralraRex.Dictionary.Client.Actions.Goods;
using ralraRex.Dictionary.Server;
using ralraRex.Common;
using ralraRex.Dictionary.Client.Tools;
using ralraRex.MetaData.Core;
using EEditMode = ralraRex.Interfaces.EEditMode;

namespace ralraRex.Dictionary.Client.Goods2ATS
{
	public class EditFormAction : PluginAction
	{
		private EEditMode editMode;

		public EditFormAction(EEditMode editMode)
		{
			this.editMode = editMode;
		}

		public override void Execute(IGridController gridController, DataRow row)
		{
			// Получение результата редактирования
			try
			{
				using (Goods2ATSFormDict goodsDlg = new Goods2ATSFormDict())
				{
					goodsDlg.InitForm(gridController, editMode);
					goodsDlg.ShowDialog((Form)gridController.PluginForm);
					if (goodsDlg.DialogResult == DialogResult.OK)
						gridController.RefreshData();
				}
			}
			catch (Exception ex)
			{
				// Any error from the dialog or the refresh is logged and not rethrown.
				MetaData.Core.Logger.Exception(ex);
			}
		}

		public override bool IsEnabled(IGridController gridController, DataRow row)
		{
			if (gridController.PluginForm.CatalogId == -1)
				return false;
			switch (gridController.MetaGrid.GridPosition)
			{
				case MetaData.Core.Enums.EGridPosition.LEFT:
					IGridController gc = gridController.PluginForm.Grid(0);
					GoodsFormEditAction act = new GoodsFormEditAction(EEditMode.EDIT);
					if (!act.IsEnabled(gc, gc.SelectedRow()))
						return false;
					break;
			}
			switch (editMode)
			{
				case EEditMode.ADD:
					return true;
				case EEditMode.EDIT:
				case EEditMode.COPY:
					if (row == null) return false;
					return true;
				case EEditMode.DELETE:
					return true;
				default:
					throw new Exception(String.Format("Метод IsEnabled() не определён для режима {0}!", editMode.ToString()));
			}
		}
	}
}
