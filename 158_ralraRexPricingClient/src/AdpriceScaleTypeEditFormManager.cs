/*
 * Opens a modal AdpriceScaleTypeForm for the grid's current row id and edit mode, and refreshes
 * the grid only on OK.
 */
namespace ralraRex.Pricing.Client
{
    using ralraRex.MetaData.Core;
    using System.Windows.Forms;

    public class AdpriceScaleTypeEditFormManager
    {
        public static void Edit(IGridController gridController, EEditMode editMode)
        {
            // The row id is read even in add mode.
            long rowID = gridController.RowId();
            AdpriceScaleTypeForm form = new AdpriceScaleTypeForm();
            form.Initialize(rowID, editMode);
            form.ShowInTaskbar = false;
            // Any other result leaves the grid as it was.
            if (form.ShowDialog() == DialogResult.OK)
            {
                gridController.RefreshData();
            }
        }
    }
}
