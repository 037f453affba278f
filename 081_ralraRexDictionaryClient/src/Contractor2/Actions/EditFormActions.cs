/*
 * Grid actions for the contractor dictionary: one form-based action parameterised by edit mode,
 * its add, copy and edit subclasses, and delete and restore actions. Every action is disabled
 * while the plugin form's CatalogId is -1. Otherwise, availability depends on whether the row's
 * DATE_DELETED is empty. Each Execute catches any exception and passes it to Logger.Exception
 * instead of letting it reach the grid.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.Dictionary.Client.Tools;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Contractor2.Actions
{
	internal class EditFormAction : PluginAction
    {
		/// <summary>
		/// Set by the subclass constructor. It decides both how the form is initialised and which
		/// IsEnabled branch applies.
		/// </summary>
		private ralraRex.Interfaces.EEditMode editMode;

		public EditFormAction(ralraRex.Interfaces.EEditMode editMode)
		{
			this.editMode = editMode;
		}

		public override void Execute(IGridController gridController, DataRow row)
		{
			try
			{
				using (ContractorForm frm = new ContractorForm())
				{
					frm.InitForm(new IDocumentsFormToMetaPluginAdapter(gridController), editMode);
					// The dialog is owned by the plugin form. The grid reloads only when the
					// dialog ends with OK, so cancelling leaves the grid untouched.
					frm.ShowDialog((Form)gridController.PluginForm);
					if (frm.DialogResult == DialogResult.OK)
					{
						gridController.RefreshData();
					}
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

			switch (editMode)
			{
				case Interfaces.EEditMode.ADD:
					return true;

				case Interfaces.EEditMode.EDIT:
				case Interfaces.EEditMode.COPY:
					if (row == null)
						return false;

					// Edit and copy need a selected row whose DATE_DELETED reads as
					// DateTime.MinValue through Utils.GetDate.
					return Utils.GetDate(row, "DATE_DELETED") == DateTime.MinValue;
					
				case Interfaces.EEditMode.VIEW:
					return true;

				default:
					// Any mode without a branch throws here, and the exception goes to whoever
					// called IsEnabled.
					throw new Exception(String.Format("Метод IsEnabled() не определён для режима {0}!", editMode.ToString()));
			}
		}
	}

	internal class AddAction : EditFormAction
	{
		public AddAction() : base(Interfaces.EEditMode.ADD) { }
	}

	internal class CopyAction : EditFormAction
	{
		public CopyAction() : base(Interfaces.EEditMode.COPY) { }
	}

	internal class EditAction : EditFormAction
	{
		public EditAction() : base(Interfaces.EEditMode.EDIT) { }
	}

	internal class DeleteAction : PluginAction
	{

		public override void Execute(IGridController gridController, DataRow row)
		{
			try
			{
				if (row != null && Logger.Ask("Вы действительно хотите удалить текущего контрагента?") == DialogResult.Yes)
				{
					var id = gridController.RowId(row);
					CONTRACTOR_BL bl = (CONTRACTOR_BL)Common.BLProvider.Instance.GetBL(typeof(CONTRACTOR_BL));
					if (bl != null)
					{
						// The second argument true deletes; RestoreAction calls the same method
						// with false. Only the affected row is refreshed, not the whole grid, and
						// nothing happens if the provider returns no business logic.
						bl.Delete(id, true);
						gridController.RefreshRow(id);
					}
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

            return row != null && Utils.GetDate(row, "DATE_DELETED") == DateTime.MinValue;
		}
	}

	internal class RestoreAction : PluginAction
	{

		public override void Execute(IGridController gridController, DataRow row)
		{
			try
			{
				if (row != null && Logger.Ask("Вы действительно хотите восстановить текущего контрагента?") == DialogResult.Yes)
				{
					var id = gridController.RowId(row);
					CONTRACTOR_BL bl = (CONTRACTOR_BL)Common.BLProvider.Instance.GetBL(typeof(CONTRACTOR_BL));
					if (bl != null)
					{
						bl.Delete(id, false);
						gridController.RefreshRow(id);
					}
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

            return row != null && Utils.GetDate(row, "DATE_DELETED") != DateTime.MinValue;
        }
	}
}
