using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Client.Tools;
using EEditMode = ralraRex.Interfaces.EEditMode;

namespace ralraRex.Dictionary.Client.Goods2ATS
{
	/// <summary>
	/// Процедура add записи в таблице GOODS
	/// </summary>
	public class AddAction : EditFormAction
	{
		/// <summary>
		/// Процедура add записи в таблице GOODS
		/// </summary>
		public AddAction() : base(EEditMode.ADD)
		{
		}
	}
	/// <summary>
	/// Процедура copy записи в таблице GOODS
	/// </summary>
	public class CopyAction : EditFormAction
	{
		/// <summary>
		/// Процедура copy записи в таблице GOODS
		/// </summary>
		public CopyAction() : base(EEditMode.COPY)
		{
		}
	}
	/// <summary>
	/// Процедура edit записи в таблице GOODS
	/// </summary>
	public class EditAction : EditFormAction
	{
		/// <summary>
		/// Процедура edit записи в таблице GOODS
		/// </summary>
		public EditAction() : base(EEditMode.EDIT)
		{
		}
	}
	/// <summary>
	/// Процедура delete записи в таблице GOODS
	/// </summary>
	public class DeleteAction : PluginAction
	{
		/// <summary>
		/// Deletes the ATS classifier link for the row after the user confirms, then reloads the
		/// grid. Does nothing when no row is selected.
		/// </summary>
		public override void Execute(IGridController gridController, DataRow row)
		{
			try
			{
				if (row != null && 
					MetaData.Core.Logger.Ask("Вы действительно хотите удалить текущую запись?")
					== System.Windows.Forms.DialogResult.Yes)
				{
					long ID = gridController.RowId(row);
					// Выполнение запроса на удаление
					Common.BusinessLogicBase bl = (Server.ATS_CLASSIFIER_2_GOODS_BL)Common.BLProvider.Instance.GetBL(typeof(Server.ATS_CLASSIFIER_2_GOODS_BL));
					bl.Delete(ID);		
					gridController.RefreshData();
				}
			}
			catch (Exception ex)
			{
				MetaData.Core.Logger.Exception(ex);
			}
		}

		/// <summary>
		/// Uses the same catalogue and left-grid checks as EditFormAction, and also needs a
		/// selected row.
		/// </summary>
		public override bool IsEnabled(IGridController gridController, DataRow row)
		{
			if (gridController.PluginForm.CatalogId == -1) return false;
			switch (gridController.MetaGrid.GridPosition)
			{
				case MetaData.Core.Enums.EGridPosition.LEFT:
					IGridController gc = gridController.PluginForm.Grid(0);
					Actions.Goods.GoodsFormEditAction act = new Actions.Goods.GoodsFormEditAction(EEditMode.EDIT);
					if (!act.IsEnabled(gc, gc.SelectedRow()))
						return false;
					break;
			}
			return (row != null);
		}
	}
}
