/*
 * Opens the scale form with an id and an edit mode, and on OK reloads the grid. Edit and Copy use
 * the grid's own row id, while every other mode uses the selected row id of the plugin form's
 * first grid.
 */
namespace ralraRex.Pricing.Client
{
    using ralraRex.MetaData.Core;
    using ralraRex.Pricing.Client.AdpriceScale;
    using System.Windows.Forms;

    public class AdpriceScaleEditFormManager
    {
        public static void Edit(IGridController gridController, EEditMode editMode)
        {
            long itemId;
            // Edit and Copy work on an existing scale, so they need its row id.
            if ((editMode == EEditMode.Edit) || (editMode == EEditMode.Copy))
            {
                itemId = gridController.RowId();
            }
            else
            {
                // In Add mode the id comes from the plugin form's first grid, so the form receives
                // that id, not a scale id.
                itemId = gridController.PluginForm.Grid(0).RowId();
            }
            using (AdpriceScaleForm form = new AdpriceScaleForm { 
                ShowInTaskbar = false
            })
            {
                form.Initialize(itemId, editMode);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    gridController.RefreshData();
                }
            }
        }
    }
}
