/*
 * Grid action that opens the disassembling editor in Insert mode with no source row, running under
 * the InventorySessionLock base. It is enabled only when the grid's plugin form has a CatalogId
 * other than -1.
 */
namespace ralraRex.ActDisassembling.Client
{
    using ralraRex.Gardelia;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;
    using System.Data;
    using System.Runtime.CompilerServices;

    internal class ActDisassemblingAddAction : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            new ActDisassemblingController(gridController).Edit(gridController, null, EEditMode.Insert);
        }

        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return (gridController.PluginForm.CatalogId != -1L);
        }
    }
}
