/*
 * Grid action that opens the selected act return in Edit mode through ActionManager, which
 * activates an open form for the same id instead of creating a second one.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;

namespace ralraRex.ActReturn.Client
{
    public class Edit : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            try
            {
                // No log context is passed here, unlike Add and Copy.
                new ActionManager().Edit(gridController, EEditMode.Edit, null, row);
            }
            catch (System.OperationCanceledException)
            {
            }
        }

        protected override Boolean InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
}
