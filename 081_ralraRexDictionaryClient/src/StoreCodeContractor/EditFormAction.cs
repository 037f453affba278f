/*
 * Provides grid plugin actions for links between stores and external codes. Add, Copy and Edit
 * open StoreCodeContractorFormDict in the matching mode and refresh the grid when it closes with
 * OK. Delete and Restore ask for confirmation and then call STORE_CODE_CONTRACTOR_BL.Delete with
 * true or false. Every IsEnabled returns false when the plugin form's CatalogId is -1. On the
 * upper grid, each IsEnabled also requires the contractor Edit action to be enabled for that
 * grid's selected row. The remaining checks use DATE_DELETED through Utils.GetDate.
 */
using System;
using ralraRex.Common;
using ralraRex.MetaData.Core;
using ralraRex.Interfaces;
using System.Data;
using ralraRex.Dictionary.Client.Contractor.Actions;
using ralraRex.MetaData.Core.Enums;
using EEditMode = ralraRex.Interfaces.EEditMode;
using Logger = ralraRex.MetaData.Core.Logger;

namespace ralraRex.Dictionary.Client.StoreCodeContractor
{
    /// <summary>
    /// Shared base for Add, Copy and Edit; the subclasses below only fix editMode.
    /// </summary>
    public class EditFormAction : Dictionary.Client.Tools.PluginAction
    {
        private ralraRex.Interfaces.EEditMode editMode;

        public EditFormAction(EEditMode editMode)
        {
            this.editMode = editMode;
        }

        /// <summary>
        /// The using block disposes the form after the modal dialog closes. A cancelled dialog
        /// leaves the grid as it is, and any exception is logged rather than rethrown.
        /// </summary>
        public override void Execute(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            try
            {
                using (StoreCodeContractorFormDict f = new StoreCodeContractorFormDict())
                {
                    f.InitForm(gridController, editMode);
                    f.ShowDialog(gridController.PluginForm);

                    //обновляем    
                    if (f.DialogResult == System.Windows.Forms.DialogResult.OK)
                        gridController.RefreshData();
                }
            }
            catch (Exception err)
            {
                Logger.Exception(err);
            }
        }
        public override bool IsEnabled(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            if (gridController.PluginForm.CatalogId == -1) //Роль ПЭП являющиеся всего лишь фильтрами
                return false;

            // On the upper grid, this action follows the contractor Edit action for the upper
            // grid's selected row. Other grid positions skip this check.
            switch (gridController.MetaGrid.GridPosition)
            {
                case EGridPosition.Upper:
                    {
                        IGridController gbUpper = gridController.PluginForm.Grid(EGridPosition.Upper);
                        {
                            ralraRex.Dictionary.Client.Contractor.Actions.EditFormAction editForm = new ralraRex.Dictionary.Client.Contractor.Actions.EditFormAction(EEditMode.Edit);
                            if (!editForm.IsEnabled(gbUpper, gbUpper.SelectedRow()))
                                return false;
                        }
                        break;
                    }
            }

            // Add and Details are always enabled. Edit and Copy need a row whose DATE_DELETED
            // reads back from Utils.GetDate as DateTime.MinValue.
            switch (this.editMode)
            {
                case EEditMode.Add:
                    {
                        return true;
                    }

                case EEditMode.Edit:
                case EEditMode.Copy:
                    {
                        if (row == null) return false;
                        return (ralraRex.MetaData.Core.Utils.GetDate(row, "DATE_DELETED") == DateTime.MinValue);
                    }

                case EEditMode.Details:
                    {
                        return true;
                    }

                // Any mode without a case here throws, so a new EEditMode value needs its own
                // branch.
                default:
                    throw new Exception(String.Format("Метод IsEnabled() не определён для режима {0}!", this.editMode.ToString()));
            }
        }
    }

    public class AddAction : EditFormAction
    {
        public AddAction() : base(EEditMode.Add) { }
    }

    public class CopyAction : EditFormAction
    {
        public CopyAction() : base(EEditMode.Copy) { }
    }

    public class EditAction : EditFormAction
    {
        public EditAction() : base(EEditMode.Edit) { }
    }

    /// <summary>
    /// Calls Delete with flag true on the row's id; RestoreAction calls the same method with false.
    /// </summary>
    public class DeleteAction : Dictionary.Client.Tools.PluginAction
    {
        public override void Execute(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            try
            {
                // A null row returns before the confirmation question is shown.
                if ((row != null) && (Logger.Ask("Вы действительно хотите удалить текущую связку складов с внешними кодвами?") == System.Windows.Forms.DialogResult.Yes))
                {
                    long id = gridController.RowId(row);
                    var bl = (Server.STORE_CODE_CONTRACTOR_BL)BLProvider.Instance.GetBL(typeof(Server.STORE_CODE_CONTRACTOR_BL));
                    // If GetBL yields null, nothing is sent and the grid is not refreshed.
                    if (bl != null)
                    {
                        bl.Delete(id, true);
                        gridController.RefreshData();
                    }
                }
            }
            catch (Exception err)
            {
                Logger.Exception(err);
            }
        }

        /// <summary>
        /// Uses the same gating as Edit, so rows whose DATE_DELETED is not MinValue cannot be
        /// deleted again.
        /// </summary>
        public override bool IsEnabled(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            if (gridController.PluginForm.CatalogId == -1) //Роль ПЭП являющиеся всего лишь фильтрами
                return false;

            switch (gridController.MetaGrid.GridPosition)
            {
                case EGridPosition.Upper:
                    {
                        IGridController gbUpper = gridController.PluginForm.Grid(EGridPosition.Upper);
                        {
                            ralraRex.Dictionary.Client.Contractor.Actions.EditFormAction editForm = new ralraRex.Dictionary.Client.Contractor.Actions.EditFormAction(EEditMode.Edit);
                            if (!editForm.IsEnabled(gbUpper, gbUpper.SelectedRow()))
                                return false;
                        }
                        break;
                    }
            }

            if (row == null) return false;
            return (ralraRex.MetaData.Core.Utils.GetDate(row, "DATE_DELETED") == DateTime.MinValue);
        }
    }

    /// <summary>
    /// Mirror of DeleteAction; it passes false to Delete and then refreshes the grid.
    /// </summary>
    public class RestoreAction : Dictionary.Client.Tools.PluginAction
    {
        public override void Execute(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            try
            {
                if ((row != null) && (Logger.Ask("Вы действительно хотите восстановить текущую связку складов с внешними кодвами?") == System.Windows.Forms.DialogResult.Yes))
                {
                    long id = gridController.RowId(row);
                    var bl = (Server.STORE_CODE_CONTRACTOR_BL)BLProvider.Instance.GetBL(typeof(Server.STORE_CODE_CONTRACTOR_BL));
                    if (bl != null)
                    {
                        bl.Delete(id, false);
                        gridController.RefreshData();
                    }
                }
            }
            catch (Exception err)
            {
                Logger.Exception(err);
            }
        }

        /// <summary>
        /// Gated like DeleteAction up to the final check, which is inverted.
        /// </summary>
        public override bool IsEnabled(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            if (gridController.PluginForm.CatalogId == -1) //Роль ПЭП являющиеся всего лишь фильтрами
                return false;

            switch (gridController.MetaGrid.GridPosition)
            {
                case EGridPosition.Upper:
                    {
                        IGridController gbUpper = gridController.PluginForm.Grid(EGridPosition.Upper);
                        {
                            ralraRex.Dictionary.Client.Contractor.Actions.EditFormAction editForm = new ralraRex.Dictionary.Client.Contractor.Actions.EditFormAction(EEditMode.Edit);
                            if (!editForm.IsEnabled(gbUpper, gbUpper.SelectedRow()))
                                return false;
                        }
                        break;
                    }
            }

            if (row == null) return false;
            // Enabled only when DATE_DELETED reads as something other than DateTime.MinValue, the
            // exact opposite of DeleteAction.
            return (ralraRex.MetaData.Core.Utils.GetDate(row, "DATE_DELETED") != DateTime.MinValue);
        }
    }

}
