/*
 * Acts as a grid action that is always enabled. It ignores the clicked row and opens the
 * calculation card edit dialog in add mode with no existing item.
 */
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Production.Client
{
    public class CalculationCardAdd : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new CalculationCardController(gridController);
            controller.EditDialog((DataRowItem)null, EEditMode.Add);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
