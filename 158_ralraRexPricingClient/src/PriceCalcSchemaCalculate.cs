/*
 * A grid action that opens a modal test form for the selected price calculation schema row, and is
 * enabled whenever a row is present.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;
using System.Windows.Forms;

namespace ralraRex.Pricing.Client
{
    public class PriceCalcSchemaCalculate : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            long priceCalcSchemaID = gridController.RowId(row);
            // An id of zero means there is no saved schema, so no form opens.
            if (priceCalcSchemaID == 0)
                return;

            TestCalcSchemaForm testCalcSchemaForm = new TestCalcSchemaForm();
            testCalcSchemaForm.Init(priceCalcSchemaID);
            testCalcSchemaForm.ShowInTaskbar = false;
            testCalcSchemaForm.ShowDialog();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }

        #endregion
    }
}
