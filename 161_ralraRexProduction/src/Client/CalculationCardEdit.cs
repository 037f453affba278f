/*
 * Grid action that opens the calculation card editor in update mode for the selected row, and is
 * enabled only when a row is selected.
 */
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.Pricing.Compilation;

namespace ralraRex.Production.Client
{
    public class CalculationCardEdit : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {                                                              
            // The row is wrapped with its grid controller so the dialog can work on it, and
            // EEditMode.Update edits the existing card in place.
            new CalculationCardController(gridController).EditDialog(new DataRowItem(gridController, row),EEditMode.Update);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {    
            return row != null;
        }
        #endregion
    }
}
