/*
 * Grid command that opens the bill editor to create a bill: it calls BillController.Edit with no
 * row item in INSERT mode and is always enabled.
 */
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;

namespace ralraRex.InvoiceOut.Bill.New.Client
{
    public class Add : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            BillController billController = new BillController(gridController); 
            billController.Edit(null, EEditMode.INSERT);
        }

        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
