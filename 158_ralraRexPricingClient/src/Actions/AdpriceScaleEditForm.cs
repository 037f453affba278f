/*
 * Edits the scale in the clicked row. The scale and its conditions are loaded fresh and opened in
 * the scale form, and on OK the grid reloads and reselects the same scale.
 */
namespace ralraRex.Pricing.Client.Actions
{
    using ralraRex.MetaData.Core;
    using ralraRex.Pricing.BusinessObjects;
    using ralraRex.Pricing.Client.AdpriceScale;
    using ralraRex.Pricing.Server;
    using System.Data;
    using System.Windows.Forms;

    public class AdpriceScaleEditForm : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            using (AdpriceScaleForm form = new AdpriceScaleForm { 
                ShowInTaskbar = false
            })
            {
                // The row id is captured before RefreshData, because after the reload the DataRow
                // no longer identifies the selection.
                long rowId = gridController.RowId(row);
                PRICING_ADPRICE_SCALE_BL bl = new PRICING_ADPRICE_SCALE_BL();
                // Loading by row["Id"] needs that column to unbox as a long.
                PRICING_ADPRICE_SCALE objInstance = (PRICING_ADPRICE_SCALE)bl.GetObject((long)row["Id"]);
                form.Initialize(objInstance, bl.LoadPricingConditions(objInstance.ID_PRICING_ADPRICE_SCALE), gridController.PluginForm.Grid(0).RowText());
                if (form.ShowDialog() == DialogResult.OK)
                {
                    gridController.RefreshData();
                    // Selecting by id keeps the focus on the edited scale even if the reload moves
                    // it to another position.
                    gridController.SelectRowById(rowId);
                }
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return (row != null);
        }
    }
}
