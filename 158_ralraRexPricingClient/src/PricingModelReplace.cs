/*
 * Reads the model id from the row, lets the user choose replacing models in a management form, and
 * passes the id with that choice to the business layer's replace call before refreshing the grid.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ralraRex.Pricing.Server;
using ralraRex.Pricing.BusinessObjects;

namespace ralraRex.Pricing.Client
{
    public class PricingModelReplace : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            PRICING_PRICING_MODEL_BL bl = new PRICING_PRICING_MODEL_BL();
            // The id comes from the row's ID_PRICING_PRICING_MODEL column, not from the grid
            // controller.
            long pricingModelId = row.GetLong("ID_PRICING_PRICING_MODEL");
            List<PricingModelDescription> replacingModels = new List<PricingModelDescription>();
            using(PricingModelManagementForm managementForm = new PricingModelManagementForm())
            {
                managementForm.Init(pricingModelId);
                if (managementForm.ShowDialog() == DialogResult.OK)
                {
                    // If the dialog is not confirmed, the list stays empty and the replace call
                    // still runs with it.
                    replacingModels = managementForm.SelectedModels; 
                }
            }
            bl.PricingModelReplace(pricingModelId, replacingModels);
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }

        #endregion
    }
}
