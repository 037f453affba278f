/*
 * Grid action that opens the selected row's act in Edit mode; after the form closes, the
 * controller refreshes only that row rather than the whole grid. It is enabled whenever a row is
 * selected.
 */
namespace ralraRex.ActDisassembling.Client
{
    using ralraRex.Gardelia;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;
    using System.Data;
    using System.Runtime.CompilerServices;

    internal class ActDisassemblingEditAction : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            new ActDisassemblingController(gridController).Edit(gridController, row, EEditMode.Edit);
        }

        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return (row != null);
        }
    }
}
