/*
 * Grid action that opens the calculation card editor in copy mode for the selected row, and is
 * enabled only when a row is selected.
 */
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.Pricing.Compilation;

namespace ralraRex.Production.Client
{
    public class CalculationCardCopy : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
             // EEditMode.Copy is the only thing that sets this apart from the edit action, which
             // opens the same dialog.
             new CalculationCardController(gridController).EditDialog(new DataRowItem(gridController, row), EEditMode.Copy);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {    
            return row != null;
        }
        #endregion
    }
}
