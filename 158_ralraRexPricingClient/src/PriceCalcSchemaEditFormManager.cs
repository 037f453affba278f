/*
 * Opens the schema edit form modally in add, edit or copy mode, and refreshes the grid only when
 * the user confirms with OK.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Windows.Forms;

namespace ralraRex.Pricing.Client
{
    public class PriceCalcSchemaEditFormManager
    {
        public static void Edit(IGridController gridController, EEditMode editMode)
        {
            long rowid;
            // Edit and copy use this grid's selected row id, while add reads the row id from the
            // grid of the controller's plugin form.
            if (editMode == EEditMode.Edit || editMode == EEditMode.Copy)
            {
                rowid = gridController.RowId();
            }
            else //EEditMode.Add 
            {
                rowid = gridController.PluginForm.Grid().RowId();
            }

            PriceCalcSchemaForm priceCalcSchemaForm = new PriceCalcSchemaForm();
            priceCalcSchemaForm.Initialize(rowid, editMode);
            priceCalcSchemaForm.ShowInTaskbar = false;
            DialogResult dialogResult = priceCalcSchemaForm.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                gridController.RefreshData();
            }
        }
    }
}
