/*
 * Grid action that runs the supplier auto-revaluation data checks, then refreshes the grid.
 */
using ralraRex.MetaData.Core;
using System;
using System.Data;

namespace ralraRex.ActRevaluation2.Automation.Actions
{
    public class AutoRevaluationAction : IPluginGridAction    {
        public void Execute(IGridController gridController, DataRow row)
        {
            try
            {
                new AutoRevaluationBySupplierDataChecks().Check();
            }
            catch (Exception ex)
            {
                // Only exceptions with this message prefix are shown as info and allow the
                // refresh; any other is rethrown, skipping the refresh.
                if (ex.Message.StartsWith("Для корректной работы"))
                    MessageBoxEx.ShowInfo(ex.Message);
                else
                    throw;
            }
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled for any grid and row.
            return true;
        }
    }
}
