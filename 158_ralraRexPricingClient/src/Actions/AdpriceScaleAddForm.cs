/*
 * Creates a new adprice scale from the grid. It sets the new scale's priority one above the
 * highest priority in the grid and takes its type id from the row selected in the plugin form's
 * first grid, then opens the scale form for it. On OK, the grid reloads and moves to the last row.
 */
namespace ralraRex.Pricing.Client.Actions
{
    using ralraRex.MetaData.Core;
    using ralraRex.Pricing.BusinessObjects;
    using ralraRex.Pricing.Client.AdpriceScale;
    using System;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;

    public class AdpriceScaleAddForm : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            // Appending -1 keeps Max() from throwing on an empty grid. For priorities 3 and 5 the
            // new scale gets 6, and for an empty grid it gets 0.
            long num = gridController.DataSource.Rows.Cast<DataRow>().Select<DataRow, long>(r => r.GetInt("Priority")).Concat<long>(new long[] { -1 }).Max();
            using (AdpriceScaleForm form = new AdpriceScaleForm { 
                ShowInTaskbar = false
            })
            {
                PRICING_ADPRICE_SCALE pRICING_ADPRICE_SCALE = new PRICING_ADPRICE_SCALE();
                pRICING_ADPRICE_SCALE.ID_PRICING_ADPRICE_SCALE_GLOBAL = Guid.NewGuid();
                pRICING_ADPRICE_SCALE.ID_PRICING_ADPRICE_SCALE_TYPE = gridController.PluginForm.Grid(0).RowId();
                // The long is narrowed to int here because PRIORITY is an int.
                pRICING_ADPRICE_SCALE.PRIORITY = (int) (num += 1L);
                form.Initialize(pRICING_ADPRICE_SCALE, Enumerable.Empty<PRICING_CONDITION>(), gridController.PluginForm.Grid(0).RowText());
                if (form.ShowDialog() == DialogResult.OK)
                {
                    gridController.RefreshData();
                    gridController.SelectLastRow();
                }
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
