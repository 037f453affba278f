/*
 * Provides grid plugin actions for active substances. Add, Copy and Edit open SubstanceFormDict in
 * the matching mode and refresh the grid on OK. Delete and Restore confirm with the user, then
 * call SUBSTANCE_BL.Delete with true or false. After a delete, the grid either drops the row or
 * refreshes it, depending on SubstanceFilterComponent. Every IsEnabled returns false when
 * CatalogId is -1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ralraRex.Common;
using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.Client.Tools;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Client.Substance.Documents;
using EEditMode = ralraRex.Interfaces.EEditMode;
using Logger = ralraRex.MetaData.Core.Logger;

namespace ralraRex.Dictionary.Client.Substance
{
    /// <summary>
    /// Shared base for Add, Copy and Edit; the subclasses only fix editMode.
    /// </summary>
    public class EditFormAction : PluginAction
    {
        private EEditMode editMode;

        public EditFormAction(EEditMode editMode)
            : base()
        {
            this.editMode = editMode;
        }

        /// <summary>
        /// The form is disposed after the modal dialog closes, and the grid is reloaded only when
        /// the dialog returns OK. Exceptions are logged, not rethrown.
        /// </summary>
        public override void Execute(IGridController gridController, DataRow row)
        {
            try
            {
                using (SubstanceFormDict f = new SubstanceFormDict())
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

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            if (gridController.PluginForm.CatalogId == -1) //Роль ПЭП являющиеся всего лишь фильтрами
                return false;

            // Add and Details are always enabled; Edit and Copy need a row whose DATE_DELETED
            // reads as DateTime.MinValue through Utils.GetDate.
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

                // A mode without a case here throws, so new EEditMode values need a branch.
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
    /// Calls Delete with true for the row's id; RestoreAction calls the same method with false.
    /// </summary>
    public class DeleteAction : PluginAction
    {
        public override void Execute(IGridController gridController, DataRow row)
        {
            try
            {
                // A null row skips the confirmation question entirely.
                if ((row != null) && (Logger.Ask("Вы действительно хотите удалить текущее действующее вещество?") == System.Windows.Forms.DialogResult.Yes))
                {
                    long id = gridController.RowId(row);
                    var bl = (SUBSTANCE_BL)BLProvider.Instance.GetBL(typeof(SUBSTANCE_BL));
                    bl.Delete(id, true);

                    // Finds the first plugin component on the form whose control is a
                    // SubstanceFilterComponent.
                    IPluginComponent filter = gridController.PluginForm.ComponentList.
                        Where(pc => pc.Control.GetType().Equals(typeof(SubstanceFilterComponent))).
                        FirstOrDefault();
                    // When that filter exists and isChecked() returns false, the row is removed
                    // from the grid by id. With no filter, or a checked one, the row is refreshed
                    // in place.
                    if ((filter != null) && !((SubstanceFilterComponent)filter).isChecked())
                        gridController.DeleteRow(id);
                    else
                        gridController.RefreshRow(id);
                }
            }
            catch (Exception err)
            {
                Logger.Exception(err);
            }
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            if (gridController.PluginForm.CatalogId == -1) //Роль ПЭП являющиеся всего лишь фильтрами
                return false;

            // Reads the column by name, so rows must have DATE_DELETED; DataRow's indexer throws
            // for an unknown column. Only rows holding DBNull there can be deleted.
            return ((row != null) && (row["DATE_DELETED"] is DBNull));
        }
    }

    public class RestoreAction : PluginAction
    {
        public override void Execute(IGridController gridController, DataRow row)
        {
            try
            {
                if ((row != null) && (Logger.Ask("Вы действительно хотите восстановить текущее действующее вещество?") == System.Windows.Forms.DialogResult.Yes))
                {
                    long id = gridController.RowId(row);
                    var bl = (SUBSTANCE_BL)BLProvider.Instance.GetBL(typeof(SUBSTANCE_BL));
                    bl.Delete(id, false);
                    // Restore always refreshes the row in place rather than consulting the filter.
                    gridController.RefreshRow(id);
                }
            }
            catch (Exception err)
            {
                Logger.Exception(err);
            }
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            if (gridController.PluginForm.CatalogId == -1) //Роль ПЭП являющиеся всего лишь фильтрами
                return false;

            // The inverse of DeleteAction: enabled only when DATE_DELETED holds a value.
            return ((row != null) && !(row["DATE_DELETED"] is DBNull));
        }
    }
}
