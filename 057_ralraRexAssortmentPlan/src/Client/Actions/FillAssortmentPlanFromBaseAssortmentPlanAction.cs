/*
 * Grid action that, after a confirmation, replaces the prices in one contractor's plan, the one
 * named in the message text, with base plan prices, then reloads the grid.
 */
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.AssortmentPlan.BusinessObjects;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.AssortmentPlan.Server;

namespace ralraRex.AssortmentPlan.Client.Actions
{
    /// <summary>
    /// Заполнить АП данными из базового ассортиментного плана
    /// </summary>
    public class FillAssortmentPlanFromBaseAssortmentPlanAction : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            // Only a Yes answer continues; No leaves both the data and the grid unchanged.
            if (System.Windows.Forms.MessageBox.Show("Цены в АП контрагента \"Мы\" будут заменены на цены из базового АП, продолжить?", "Внимание", System.Windows.Forms.MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }
            ASSORTMENT_PLAN_BL bl = new ASSORTMENT_PLAN_BL();

            bl.FillAssortmentPlanFromBaseAssortmentPlan();
            gridController.RefreshData();
        }

        /// <summary>
        /// Always enabled; it ignores both USE_MUAP_ONLY and the current row.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }

        #endregion
    }
}
