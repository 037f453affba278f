/*
 * Grid action that opens the store movement form for the selected invoice; it is offered only for
 * rows whose STATE is "PROC".
 */
using System;
using System.Text;
using ralraRex.BusinessObjects;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Core;
using ralraRex.Contracts.Server;
using ralraRex.MetaData.Client;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.CommonEx;
using ralraRex.Dictionary.Client;
using ralraRex.Client.Core;
using ralraRex.MetaData;
using System.Data;

namespace ralraRex.InvoiceOut
{
    public class InvoiceOutStoreMovement : IPluginGridAction
    {
        public void Execute(IGridController grid, DataRow row)
        {
            // Nothing is locked or changed here; the form receives only the row's GUID.
            Guid guid = grid.RowGuid(row);
            StoreMovementForm storeMovementForm = new StoreMovementForm();
            storeMovementForm.ShowDocument(21, guid);
        }
        public bool IsEnabled(IGridController grid, DataRow row)
        {
            // A missing grid or row disables the action instead of throwing when the state is
            // read.
            if (grid == null || row == null)
            {
                return false;
            }
            var state = row.GetString("STATE");
            return state == "PROC";
        }
    }
}
