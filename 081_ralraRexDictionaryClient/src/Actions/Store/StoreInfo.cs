/*
 * Grid actions for the store catalog: add, copy and edit through a modal StoreFormDict dialog, and
 * soft delete or restore through STORE_BL. Every IsEnabled here first applies the same gate:
 * nothing is enabled when the plugin form's CatalogId is -1, and in the left grid the action also
 * needs grid 0's selected row to pass the contractor EditFormAction's Edit check. After that gate,
 * DATE_DELETED decides: Edit, Copy and Delete need GetDate to return DateTime.MinValue for it, and
 * Restore needs any other value. Each Execute logs and swallows its exceptions and refreshes the
 * grid only after a change.
 */
namespace ralraRex.Dictionary.Client.Actions.Store
{
    using ralraRex.Common;
    using ralraRex.Dictionary.Client;
    using ralraRex.Dictionary.Client.Contractor.Actions;
    using ralraRex.Dictionary.Client.Store;
    using ralraRex.Dictionary.Client.Tools;
    using ralraRex.Dictionary.Server;
    using ralraRex.Interfaces;
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Core.Enums;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;
    using EEditMode = ralraRex.Interfaces.EEditMode;
    using Logger = ralraRex.MetaData.Core.Logger;
    using Utils = ralraRex.MetaData.Core.Utils;

    /// <summary>
    /// Base for the dialog actions; the subclasses below only fix the mode, and the mode decides
    /// both how the form opens and when the action is enabled.
    /// </summary>
    public class EditFormAction : PluginAction
    {
        private EEditMode editMode;

        public EditFormAction(EEditMode editMode)
        {
            this.editMode = editMode;
        }

        /// <summary>
        /// The row argument is not passed on; the dialog takes its context from gridController. A
        /// DialogResult other than OK, such as closing the dialog, leaves the grid unrefreshed, and
        /// the using block disposes the form either way.
        /// </summary>
        public override void Execute(IGridController gridController, DataRow row)
        {
            try
            {
                using (StoreFormDict dict = new StoreFormDict())
                {
                    dict.InitForm(gridController, this.editMode);
                    dict.ShowDialog((Form) gridController.PluginForm);
                    if (dict.DialogResult == DialogResult.OK)
                    {
                        gridController.RefreshData();
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors are logged and swallowed, so a failure in the form never reaches the
                // caller.
                Logger.Exception(exception);
            }
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            // A CatalogId of -1 disables the action before any row is inspected.
            switch (gridController.PluginForm.CatalogId)
            {
                case -1L:
                    return false;
            }
            switch (gridController.MetaGrid.GridPosition)
            {
                case EGridPosition.Left:
                {
                    // In the left grid, availability depends on grid 0's selected row: if the
                    // contractor action would not allow editing that row, this action is off too.
                    IGridController controller = gridController.PluginForm.Grid(0);
                    if (!new Dictionary.Client.Contractor.Actions.EditFormAction(EEditMode.Edit).IsEnabled(controller, controller.SelectedRow()))
                    {
                        return false;
                    }
                    break;
                }
            }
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
                    // A row counts as live only when GetDate yields DateTime.MinValue for
                    // DATE_DELETED; any other date marks it deleted, so Edit and Copy are refused.
                    return (Utils.GetDate(row, "DATE_DELETED") == DateTime.MinValue);

                case EEditMode.View:
                    return true;
            }
            // Any EEditMode value outside the four handled cases reaches this throw.
            throw new Exception(string.Format("Метод IsEnabled() не определён для режима {0}!", this.editMode.ToString()));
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

    /// <summary>
    /// Soft-deletes the current store through STORE_BL.Delete with true as the second argument;
    /// RestoreAction calls the same method with false.
    /// </summary>
    public class DeleteAction : PluginAction
    {
        public override void Execute(IGridController gridController, DataRow row)
        {
            try
            {
                // Nothing happens without a row or when the user answers anything but Yes to the
                // confirmation prompt.
                if ((row != null) && (Logger.Ask("Вы действительно хотите удалить текущий склад?") == DialogResult.Yes))
                {
                    // The id comes from the grid controller rather than from a column of the row.
                    long id = gridController.RowId(row);
                    var bl = (STORE_BL) BLProvider.Instance.GetBL(typeof(STORE_BL));
                    bl.Delete(id, true);
                    gridController.RefreshData();
                }
            }
            catch (Exception exception)
            {
                Logger.Exception(exception);
            }
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            switch (gridController.PluginForm.CatalogId)
            {
                case -1L:
                    return false;
            }
            switch (gridController.MetaGrid.GridPosition)
            {
                case EGridPosition.Left:
                {
                    IGridController controller = gridController.PluginForm.Grid(0);
                    if (!new Dictionary.Client.Contractor.Actions.EditFormAction(EEditMode.Edit).IsEnabled(controller, controller.SelectedRow()))
                    {
                        return false;
                    }
                    break;
                }
            }
            // Same gate as EditFormAction, then the opposite date test to RestoreAction, so for a
            // given row at most one of Delete and Restore is enabled.
            return ((row != null) && (Utils.GetDate(row, "DATE_DELETED") == DateTime.MinValue));
        }
    }

    public class RestoreAction : PluginAction
    {
        public override void Execute(IGridController gridController, DataRow row)
        {
            try
            {
                if ((row != null) && (Logger.Ask("Вы действительно хотите восстановить текущий склад?") == DialogResult.Yes))
                {
                    long id = gridController.RowId(row);
                    var bl = (STORE_BL) BLProvider.Instance.GetBL(typeof(STORE_BL));
                    // Restoring reuses Delete with false as the second argument.
                    bl.Delete(id, false);
                    gridController.RefreshData();
                }
            }
            catch (Exception exception)
            {
                Logger.Exception(exception);
            }
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            switch (gridController.PluginForm.CatalogId)
            {
                case -1L:
                    return false;
            }
            switch (gridController.MetaGrid.GridPosition)
            {
                case EGridPosition.Left:
                {
                    IGridController controller = gridController.PluginForm.Grid(0);
                    if (!new Dictionary.Client.Contractor.Actions.EditFormAction(EEditMode.Edit).IsEnabled(controller, controller.SelectedRow()))
                    {
                        return false;
                    }
                    break;
                }
            }
            // Enabled only for rows whose DATE_DELETED is not DateTime.MinValue, that is, rows
            // already deleted.
            return ((row != null) && (Utils.GetDate(row, "DATE_DELETED") != DateTime.MinValue));
        }
    }
}
