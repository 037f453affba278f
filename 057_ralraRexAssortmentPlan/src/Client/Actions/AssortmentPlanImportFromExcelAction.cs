/*
 * Grid action that opens the Excel import form as a modal dialog and reloads the grid only when
 * the form closes with OK; it is always enabled, whatever the row or system options.
 */
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.AssortmentPlan.BusinessObjects;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.AssortmentPlan.Server;
using ralraRex.AssortmentPlan.Client.Actions;
using ralraRex.Controls;

namespace ralraRex.AssortmentPlan.Client.Actions
{
    public class AssortmentPlanImportFromExcelAction : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            // The using block disposes the form after the dialog closes, whether or not it
            // returned OK.
            using (AssortmentPlanImportFromExcelForm frm = new AssortmentPlanImportFromExcelForm())
            {
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    gridController.RefreshData();                    
                }
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }

        #endregion   
    }
}
