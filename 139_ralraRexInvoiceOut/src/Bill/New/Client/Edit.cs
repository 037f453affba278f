/*
 * Grid command that opens the given row's bill in the editor: it wraps the row in a DataRowItem
 * and calls BillController.Edit in UPDATE mode, and is enabled only when a row is given.
 */
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;
using ralraRex.MetaData.Client;

namespace ralraRex.InvoiceOut.Bill.New.Client
{
    public class Edit : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            BillController billController = new BillController(gridController); 
            billController.Edit(new DataRowItem(gridController, row), EEditMode.UPDATE);
        }

        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return (row != null);
        }
    }
}
