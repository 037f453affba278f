/*
 * Grid action that restores an excluded calculation card through its controller. It is enabled
 * only for rows whose DATE_EXCLUDED is set.
 */
using System;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.Pricing.Compilation;

namespace ralraRex.Production.Client
{
    public class CalculationCardRestore : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {                                                              
            new CalculationCardController(gridController).Restore(new DataRowItem(gridController, row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            DateTime dateExcluded = Utils.GetDate(row, "DATE_EXCLUDED");
            // This is the exact inverse of the delete action's date test. For any non-null row,
            // exactly one of delete and restore is enabled.
            return dateExcluded != DateTime.MinValue;
        }
        #endregion
    }
}
