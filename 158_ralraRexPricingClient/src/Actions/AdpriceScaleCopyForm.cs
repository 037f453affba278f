/*
 * Opens the scale form with a copy of the scale in the clicked row, prefilled with that scale's
 * conditions. The copy gets a priority one above the highest in the grid. Its own identity is
 * cleared: ids are set to 0 and it gets new global Guids, on the scale, its conditions and their
 * Ids entries. On OK, the grid reloads and moves to the last row.
 */
namespace ralraRex.Pricing.Client.Actions
{
    using ralraRex.MetaData.Core;
    using ralraRex.Pricing.BusinessObjects;
    using ralraRex.Pricing.Client.AdpriceScale;
    using ralraRex.Pricing.Server;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;

    public class AdpriceScaleCopyForm : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            using (AdpriceScaleForm form = new AdpriceScaleForm { 
                ShowInTaskbar = false
            })
            {
                PRICING_ADPRICE_SCALE_BL bl = new PRICING_ADPRICE_SCALE_BL();
                // The scale is loaded fresh by the row's "Id" value, which must unbox as a long.
                PRICING_ADPRICE_SCALE global = (PRICING_ADPRICE_SCALE) bl.GetObject((long) row["Id"]);
                // Appending -1 makes an empty grid yield priority 0, and priorities 2 and 7 yield
                // 8.
                long num = gridController.DataSource.Rows.Cast<DataRow>().Select<DataRow, long>(r => r.GetInt("Priority")).Concat<long>(new long[] { -1 }).Max() + 1L;
                global.PRIORITY = (int) num;
                // The conditions are loaded while ID_PRICING_ADPRICE_SCALE still holds the source
                // id, because the next line sets it to 0.
                List<PRICING_CONDITION> source = bl.LoadPricingConditions(global.ID_PRICING_ADPRICE_SCALE).ToList<PRICING_CONDITION>();
                global.ID_PRICING_ADPRICE_SCALE = 0L;
                global.ID_PRICING_ADPRICE_SCALE_GLOBAL = Guid.NewGuid();
                foreach (PRICING_CONDITION pRICING_CONDITION in source)
                {
                    // Zeroed ids and fresh global Guids turn each loaded condition into a new
                    // record instead of a link to the source scale.
                    pRICING_CONDITION.ID_PRICING_ADPRICE_SCALE = 0L;
                    pRICING_CONDITION.ID_PRICING_CONDITION = 0L;
                    pRICING_CONDITION.ID_PRICING_CONDITION_GLOBAL = Guid.NewGuid();
                    // Each Ids entry is pointed at its condition's new values: id 0 and the Guid
                    // just generated.
                    foreach (PRICING_CONDITION_IDS pRICING_CONDITION_IDS in pRICING_CONDITION.Ids)
                    {
                        pRICING_CONDITION_IDS.ID_PRICING_CONDITION = pRICING_CONDITION.ID_PRICING_CONDITION;
                        pRICING_CONDITION_IDS.ID_PRICING_CONDITION_GLOBAL = pRICING_CONDITION.ID_PRICING_CONDITION_GLOBAL;
                    }
                }
                form.Initialize(global, source, gridController.PluginForm.Grid(0).RowText());
                if (form.ShowDialog() == DialogResult.OK)
                {
                    gridController.RefreshData();
                    gridController.SelectLastRow();
                }
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Copying needs a selected row, because Execute reads row["Id"].
            return (row != null);
        }
    }
}
