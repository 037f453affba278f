using System;
using System.Data;
using System.Windows.Forms;

using ralraRex.Common;
using ralraRex.Dictionary.Client.Contractor.Actions;
using ralraRex.Dictionary.Client.Tools;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using EEditMode = ralraRex.Interfaces.EEditMode;
using Logger = ralraRex.MetaData.Core.Logger;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.Client.ContractorCode
{
	public class EditFormAction : PluginAction
	{
		ralraRex.Interfaces.EEditMode editMode;

		public EditFormAction(EEditMode editMode)
		{
			this.editMode = editMode;
		}

		public override void Execute (IGridController gridController, DataRow row)
		{
			try
			{
				using (ContractorCodeFormDict formContractorCodeDict = new ContractorCodeFormDict())
				{
					formContractorCodeDict.InitForm(gridController, this.editMode);
					
					formContractorCodeDict.ShowDialog((Form)gridController.PluginForm);

					// The grid is reloaded only when the dialog was confirmed; a cancelled dialog
					// leaves the data as it was.
					if (formContractorCodeDict.DialogResult == DialogResult.OK)
					{
						gridController.RefreshData();
					}
				}
			}
			catch (Exception Exc)
			{
				Logger.Exception(Exc);
			}
		}

		public override bool IsEnabled (IGridController gridController, DataRow row)
		{
			// если в данный момент не открыт определённый контрагент,
			//   то добавлять понятия не имеем, что туда добавляем
			if (gridController.PluginForm.CatalogId == -1)
			{
				return false;
			}

			switch (gridController.MetaGrid.GridPosition)
			{
			case EGridPosition.Down:

				IGridController controller = gridController.PluginForm.Grid(EGridPosition.Up);
				// A code row in the lower grid is only editable when the contractor selected in
				// the upper grid could itself be edited, so the contractor's own Edit rule is
				// reused here.
				ralraRex.Dictionary.Client.Contractor.Actions.EditFormAction action = new ralraRex.Dictionary.Client.Contractor.Actions.EditFormAction(EEditMode.Edit);
				if (!action.IsEnabled(controller, controller.SelectedRow()))
				{
					return false;
				}

				// After the contractor check passes, the same per-mode rules as for the upper
				// grids apply.
				goto default;

			case EGridPosition.UpLeft:
			case EGridPosition.Up:
			default:

				switch (this.editMode)
				{
				case EEditMode.Add:
					return true;

				case EEditMode.Edit:
				case EEditMode.Copy:
					if (row == null)
					{
						return false;
					}

					// запись должна быть не удалена
					return Utils.GetDate(row, ContractorCodeMetaData.DATE_DELETED) == DateTime.MinValue;

				case EEditMode.Delete:
					// Delete is allowed even without a selected row.
					return true;

				default:
					// Any mode outside Add, Edit, Copy and Delete throws instead of quietly
					// disabling the action.
					throw new Exception(string.Format("Метод IsEnabled() не определён для режима {0}!", this.editMode.ToString()));
				}
			}
		}
	}

	public class AddAction : EditFormAction
	{
		public AddAction() : base(EEditMode.Add)
		{
		}
	}

	public class CopyAction : EditFormAction
	{
		public CopyAction() : base(EEditMode.Copy)
		{
		}
	}

	public class EditAction : EditFormAction
	{
		public EditAction() : base(EEditMode.Edit)
		{
		}
	}

	public class DeleteAction : Tools.PluginAction
	{
		public override void Execute(IGridController gridController, DataRow row)
		{
			try
			{
				if (row != null && Logger.Ask("Вы действительно хотите удалить текущий код контрагента?") == DialogResult.Yes)
				{
					long rowId = gridController.RowId(row);

					CONTRACTOR_CODE_BL contractorCodeBL = BLProvider.Instance.GetBL(typeof(CONTRACTOR_CODE_BL)) as CONTRACTOR_CODE_BL;
					// If no business layer of this type is registered, nothing happens and the
					// user gets no message.
					if (contractorCodeBL != null)
					{
						// Delete with true marks the code deleted; RestoreAction calls the same
						// method with false to clear the mark.
						contractorCodeBL.Delete(rowId, true);
						// обновим данные строки в таблице для корректного отображения строки на экране
						gridController.RefreshRow(rowId);
					}
				}
			}
			catch (Exception exception)
			{
				Logger.Exception(exception);
			}
		}

		public override bool IsEnabled(IGridController gridController, DataRow row)
		{
			// если в данный момент не открыт определённый контрагент,
			//   то добавлять понятия не имеем, что туда добавляем
			if (gridController.PluginForm.CatalogId == -1)
			{
				return false;
			}

			switch (gridController.MetaGrid.GridPosition)
			{
			case EGridPosition.Down:

				IGridController controller = gridController.PluginForm.Grid(EGridPosition.Up);
				ralraRex.Dictionary.Client.Contractor.Actions.EditFormAction action = new ralraRex.Dictionary.Client.Contractor.Actions.EditFormAction(EEditMode.Edit);
				if (!action.IsEnabled(controller, controller.SelectedRow()))
				{
					return false;
				}

				goto default;

			case EGridPosition.UpLeft:
			case EGridPosition.Up:
			default:
				// если в данный момент нет выделенной строки
				//   то нечего и делать
				// если в данный момент выделенная строка уже удалена,
				//   то её уже и не удалишь)
				return row != null && Utils.GetDate(row, ContractorCodeMetaData.DATE_DELETED) == DateTime.MinValue;
			}
		}
	}

	public class RestoreAction : Tools.PluginAction
	{
		public override void Execute(IGridController gridController, DataRow row)
		{
			try
			{
				if (row != null && Logger.Ask("Вы действительно хотите восстановить текущий код контрагента?") == DialogResult.Yes)
				{
					long rowId = gridController.RowId(row);

					CONTRACTOR_CODE_BL contractorCodeBL = BLProvider.Instance.GetBL(typeof(CONTRACTOR_CODE_BL)) as CONTRACTOR_CODE_BL;
					if (contractorCodeBL != null)
					{
						// Restore is the same Delete call with false, which clears the deletion
						// mark rather than creating a new record.
						contractorCodeBL.Delete(rowId, false);
						// обновим данные строки в таблице для корректного отображения строки на экране
						gridController.RefreshRow(rowId);
					}
				}
			}
			catch (Exception exception)
			{
				Logger.Exception(exception);
			}
		}

		public override bool IsEnabled(IGridController gridController, DataRow row)
		{
			// если в данный момент не открыт определённый контрагент,
			//   то добавлять понятия не имеем, что туда добавляем
			if (gridController.PluginForm.CatalogId == -1)
			{
				return false;
			}

			switch (gridController.MetaGrid.GridPosition)
			{
			case EGridPosition.Down:

				IGridController controller = gridController.PluginForm.Grid(EGridPosition.Up);
				ralraRex.Dictionary.Client.Contractor.Actions.EditFormAction action = new ralraRex.Dictionary.Client.Contractor.Actions.EditFormAction(EEditMode.Edit);
				if (!action.IsEnabled(controller, controller.SelectedRow()))
				{
					return false;
				}

				goto default;

			case EGridPosition.UpLeft:
			case EGridPosition.Up:
			default:
				// если в данный момент нет выделенной строки
				//   то нечего и делать
				// если в данный момент выделенная строка не удалена,
				//   то её не от куда и восстанавливать)
				return row != null && Utils.GetDate(row, ContractorCodeMetaData.DATE_DELETED) != DateTime.MinValue;
			}
		}
	}
}
