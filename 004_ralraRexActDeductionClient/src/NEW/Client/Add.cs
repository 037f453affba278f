/*
 * Starts a new deduction act by opening ActDeductionController's editor in New mode with no source
 * item.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.ActDeduction.Client.NEW.Client;
using ralraRex.Gardelia;

namespace ralraRex.ActDeduction.Client.NEW.Client
{
    public class Add : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            var controller = new ActDeductionController(gridController);
            controller.Edit(null, EEditMode.New);

        }

        /// <summary>
        /// Enabled with or without a selected row; unlike ActReturnToCirculationAdd, editor
        /// exceptions are not caught here.
        /// </summary>
        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
