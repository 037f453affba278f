/*
 * Grid action that deletes the selected calculation card through its controller. It is offered
 * only for a row that exists and has no DATE_EXCLUDED value.
 */
using System;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.Pricing.Compilation;

namespace ralraRex.Production.Client
{
    public class CalculationCardDelete : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {                                                              
            new CalculationCardController(gridController).Delete(new DataRowItem(gridController, row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            DateTime dateExcluded = Utils.GetDate(row, "DATE_EXCLUDED");
            // DateTime.MinValue here means the card is not excluded. The restore action enables on
            // the opposite test, so a card can be either deleted or restored but not both.
            return row != null && dateExcluded == DateTime.MinValue;
        }
        #endregion
    }
}
