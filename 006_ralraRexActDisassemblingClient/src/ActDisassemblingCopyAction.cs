/*
 * Grid action that opens a new controller's editor in Copy mode for the selected row, so Load
 * reads that row's act with the copy flag set. It is enabled whenever a row is selected.
 */
namespace ralraRex.ActDisassembling.Client
{
    using ralraRex.CommonEx.Base.ObjectController;
    using ralraRex.CommonEx.Base.Validation;
    using ralraRex.Gardelia;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;
    using System.Data;
    using System.Runtime.CompilerServices;

    internal class ActDisassemblingCopyAction : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            new ActDisassemblingController(gridController).Edit(gridController, row, EEditMode.Copy);
        }

        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return (row != null);
        }
    }
}
