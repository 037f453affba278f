/*
 * Provides grid actions for barcode rows: opening the barcode form in add, copy or edit mode, two
 * kinds of deletion, and restoring a deleted row. Every IsEnabled first applies the same gate: the
 * plugin form's CatalogId must not be -1. When the barcode grid sits at the TOP position, the row
 * selected in Grid(0) must also pass GoodsFormEditAction's EDIT check. A row whose DATE_DELETED
 * reads as DateTime.MinValue counts as not deleted, and this decides which deletion or restore
 * action is offered. Each Execute catches and logs its own exceptions, so a failed action never
 * propagates to the grid.
 */
using ralraRex.Dictionary.Client.Actions.Goods;
using ralraRex.Dictionary.Client.Tools;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Server;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using EEditMode = ralraRex.Interfaces.EEditMode;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.Client.Barcode
{
	/// <summary>
	/// Each instance is tied to one mode. That mode is passed to InitForm and picks the branch used
	/// in IsEnabled.
	/// </summary>
	public class EditFormAction : PluginAction
	{
		private EEditMode editMode;

		public EditFormAction(EEditMode editMode)
		{
			this.editMode = editMode;
		}

		public override void Execute(IGridController gridController, DataRow row)
		{
			try
			{
				// InitForm must run before ShowDialog because it hands the form the grid
				// controller and mode. The using block disposes the form once the dialog closes.
				using (BarcodeFormDict frmBarcodeDict = new BarcodeFormDict())
				{
					frmBarcodeDict.InitForm(gridController, editMode);
					frmBarcodeDict.ShowDialog((Form)gridController.PluginForm);
					// The grid is reloaded only when the dialog closes with OK; a cancelled dialog
					// leaves the grid as it was.
					if (frmBarcodeDict.DialogResult == DialogResult.OK)
					{
						gridController.RefreshData();
					}
				}
			}
			catch (Exception ex)
			{
				// Exceptions are logged here and not rethrown.
				Logger.Exception(ex);
			}
		}

		public override bool IsEnabled(IGridController gridController, DataRow row)
		{
			if (gridController.PluginForm.CatalogId == -1)
				return false;

			// Here the barcode grid's availability follows the goods grid. If the selected goods
			// row may not be edited, no barcode action is enabled.
			if (gridController.MetaGrid.GridPosition == EGridPosition.TOP)
			{
				IGridController goodsGrid = gridController.PluginForm.Grid(0);
				if (!(new GoodsFormEditAction(EEditMode.EDIT)).IsEnabled(goodsGrid, goodsGrid.SelectedRow()))
					return false;
			}

			switch (editMode)
			{
				case EEditMode.ADD:
					return true;
				case EEditMode.EDIT:
				case EEditMode.COPY:
					// Edit and copy need a current row, and they are refused on rows already
					// marked deleted.
					if (row == null)
						return false;
					return Utils.GetDate(row, "DATE_DELETED") == DateTime.MinValue;
				// View has no row check, so it stays enabled even with no row selected, as long as
				// the gates above pass.
				case EEditMode.VIEW:
					return true;
				default:
					// A mode not listed here throws instead of returning false, so callers of
					// IsEnabled see the exception.
					throw new Exception(String.Format("Метод IsEnabled() не определён для режима {0}!", editMode.ToString()));
			}
		}
	}

	/// <summary>
	/// This class and the two after it only fix the mode passed to EditFormAction.
	/// </summary>
	public class AddAction : EditFormAction
	{
		public AddAction() : base(EEditMode.ADD) { }
	}

	public class CopyAction : EditFormAction
	{
		public CopyAction() : base(EEditMode.COPY) { }
	}

	public class EditAction : EditFormAction
	{
		public EditAction() : base(EEditMode.EDIT) { }
	}

	/// <summary>
	/// Offered only for rows already marked deleted. It calls the one-argument Delete and then
	/// reloads the whole grid, whereas DeleteAction and RestoreAction refresh a single row.
	/// </summary>
	public class DeleteTotalAction : PluginAction
	{
		public override void Execute(IGridController gridController, DataRow row)
		{
			try
			{
				// If the row is null or the user does not answer Yes, nothing happens.
				if (row != null && Logger.Ask("Вы действительно хотите удалить текущий штрих-код?") == DialogResult.Yes)
				{
					// The id is read from the grid before the business layer is looked up by type
					// and cast to BAR_CODE_BL.
					long idBarcode = gridController.RowId(row);
					((BAR_CODE_BL)ralraRex.Common.BLProvider.Instance.GetBL(typeof(BAR_CODE_BL))).Delete(idBarcode);
					gridController.RefreshData();
				}
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
		}

		public override bool IsEnabled(IGridController gridController, DataRow row)
		{
			if (gridController.PluginForm.CatalogId == -1)
				return false;

			if (gridController.MetaGrid.GridPosition == EGridPosition.TOP)
			{
				IGridController goodsGrid = gridController.PluginForm.Grid(0);
				if (!(new GoodsFormEditAction(EEditMode.EDIT)).IsEnabled(goodsGrid, goodsGrid.SelectedRow()))
					return false;
			}

			return row != null && Utils.GetDate(row, "DATE_DELETED") != DateTime.MinValue;
		}
	}

	/// <summary>
	/// Offered only for rows not yet marked deleted. It passes true to Delete and refreshes just
	/// that row by id.
	/// </summary>
	public class DeleteAction : PluginAction
	{
		public override void Execute(IGridController gridController, DataRow row)
		{
			try
			{
				if (row != null && Logger.Ask("Вы действительно хотите удалить текущий штрих-код?") == DialogResult.Yes)
				{
					long idBarcode = gridController.RowId(row);
					((BAR_CODE_BL)ralraRex.Common.BLProvider.Instance.GetBL(typeof(BAR_CODE_BL))).Delete(idBarcode, true);
					gridController.RefreshRow(idBarcode);
				}
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
		}

		public override bool IsEnabled(IGridController gridController, DataRow row)
		{
			if (gridController.PluginForm.CatalogId == -1)
				return false;

			if (gridController.MetaGrid.GridPosition == EGridPosition.TOP)
			{
				IGridController goodsGrid = gridController.PluginForm.Grid(0);
				if (!(new GoodsFormEditAction(EEditMode.EDIT)).IsEnabled(goodsGrid, goodsGrid.SelectedRow()))
					return false;
			}

			return row != null && Utils.GetDate(row, "DATE_DELETED") == DateTime.MinValue;
		}

	}

	/// <summary>
	/// Offered only for rows marked deleted. It passes false to the same Delete call as
	/// DeleteAction and refreshes that row.
	/// </summary>
	public class RestoreAction : PluginAction
	{
		public override void Execute(IGridController gridController, DataRow row)
		{
			try
			{
				if (row != null && Logger.Ask("Вы действительно хотите восстановить текущий штрих-код?") == DialogResult.Yes)
				{
					long idBarcode = gridController.RowId(row);
					((BAR_CODE_BL)ralraRex.Common.BLProvider.Instance.GetBL(typeof(BAR_CODE_BL))).Delete(idBarcode, false);
					gridController.RefreshRow(idBarcode);
				}
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
		}

		public override bool IsEnabled(IGridController gridController, DataRow row)
		{
			if (gridController.PluginForm.CatalogId == -1)
				return false;

			if (gridController.MetaGrid.GridPosition == EGridPosition.TOP)
			{
				IGridController goodsGrid = gridController.PluginForm.Grid(0);
				if (!(new GoodsFormEditAction(EEditMode.EDIT)).IsEnabled(goodsGrid, goodsGrid.SelectedRow()))
					return false;
			}

			return row != null && Utils.GetDate(row, "DATE_DELETED") != DateTime.MinValue;
		}

	}


}
