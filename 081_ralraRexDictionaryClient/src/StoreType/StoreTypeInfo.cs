/*
 * Grid actions for store types: add and edit through a modal StoreTypeForm, and delete through
 * STORE_TYPE_BL. Unlike the store actions, these have no catalog or grid-position gate;
 * availability depends only on the mode and on whether the row's DATE_DELETED reads as
 * DateTime.MinValue. Rows are identified by a Guid taken from the grid controller.
 */
namespace ralraRex.Dictionary.Client.StoreType
{
    using ralraRex.Dictionary.Client.Tools;
    using ralraRex.Dictionary.Server;
    using ralraRex.Interfaces;
    using ralraRex.MetaData.Core;
    using System;
    using System.Data;
    using System.Windows.Forms;
    using EEditMode = ralraRex.Interfaces.EEditMode;
    using Utils = ralraRex.MetaData.Core.Utils;

    public class EditFormAction : PluginAction
    {
        private EEditMode editMode;
        public EditFormAction(EEditMode editMode)
        {
            this.editMode = editMode;
        }

        /// <summary>
        /// Opens the dialog owned by the plugin form; the grid is reloaded only when the dialog
        /// closes with OK, and any exception is logged rather than thrown.
        /// </summary>
        public override void Execute(IGridController gridController, DataRow row)
        {
            try
            {
                using (StoreTypeForm form = new StoreTypeForm())
                {
                    form.InitForm(gridController, this.editMode);
                    form.ShowDialog((Form) gridController.PluginForm);
                    if (form.DialogResult == DialogResult.OK)
                    {
                        gridController.RefreshData();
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
            // Add and View are always enabled; Edit and Copy need a row whose DATE_DELETED gives
            // DateTime.MinValue; any other mode throws.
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
                    return (Utils.GetDate(row, "DATE_DELETED") == DateTime.MinValue);

                case EEditMode.View:
                    return true;
            }
            throw new Exception(string.Format("Метод IsEnabled() не определён для режима {0}!", this.editMode.ToString()));
        }
    }

    public class AddAction : EditFormAction
    {
        public AddAction() : base(EEditMode.Add)
        {
        }
    }

    public class EditAction : EditFormAction
    {
        public EditAction() : base(EEditMode.Edit)
        {
        }
    }

    public class DeleteAction : PluginAction
    {
        public override void Execute(IGridController gridController, DataRow row)
        {
            try
            {
                if ((row != null) && (Logger.Ask("Вы действительно хотите удалить текущий тип склада?") == DialogResult.Yes))
                {
                    // Store types are keyed by a Guid from the grid controller, whereas stores use
                    // a long id.
                    Guid id = gridController.RowGuid(row);
                    // A new STORE_TYPE_BL is created on each call, and its Delete takes only the
                    // id, with no flag for delete or restore.
                    new STORE_TYPE_BL().Delete(id);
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
            // Enabled only for a present row that is not yet deleted.
            return ((row != null) && (Utils.GetDate(row, "DATE_DELETED") == DateTime.MinValue));
        }
    }
}
