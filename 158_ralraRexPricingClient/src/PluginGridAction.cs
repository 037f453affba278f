/*
 * Grid actions for round schemas. Delete passes the grid controller and the table name to a shared
 * delete wrapper. Add, edit and copy all open the same modal form through
 * RoundSchemaEditFormManager.Edit, differing only by edit mode. Delete, edit and copy are enabled
 * only when a row is given, while add is always enabled.
 */
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.Pricing.Client
{
    public class RoundSchemaDeleteItem : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            // The row argument is not used; the wrapper works from the controller and the table
            // name.
            PricingDeleteItemActionWrapper.Delete(gridController, "PRICING_ROUND_SCHEMA");
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }     
    }

    public class RoundSchemaAddForm : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            RoundSchemaEditFormManager.Edit(gridController, EEditMode.Add);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Adding needs no existing row, so it stays enabled even on an empty grid.
            return true;
        }
    }

    public class RoundSchemaEditForm : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            RoundSchemaEditFormManager.Edit(gridController, EEditMode.Edit);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }

    public class RoundSchemaCopyForm : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            RoundSchemaEditFormManager.Edit(gridController, EEditMode.Copy);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }

    public class RoundSchemaEditFormManager
    {
        public static void Edit(IGridController gridController, EEditMode editMode)
        {
            // The id is read from the grid's current row even in Add mode, and the form decides
            // how to use it.
            long id = gridController.RowId();

            RoundSchemaForm form = new RoundSchemaForm();
            // Initialize must run before ShowDialog so the form opens with this id and mode.
            form.Initialize(id, editMode);

            form.ShowInTaskbar = false;

            System.Windows.Forms.DialogResult dlgResult = form.ShowDialog();
            if (dlgResult == System.Windows.Forms.DialogResult.OK)
            {
                // The grid reloads only on OK, so a cancelled dialog leaves the displayed data
                // unchanged.
                gridController.RefreshData();
            }
        }
    }
}
