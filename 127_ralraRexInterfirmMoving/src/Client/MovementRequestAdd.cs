/*
 * Grid action that opens the movement request editor in add mode with no source item, using a new
 * MovementRequestController built on the grid. It is always enabled, so it works even when no row
 * is selected.
 */
using System.Data;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.InterfirmMoving.Client
{
    public class MovementRequestAdd : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var gObject = new MovementRequestController(gridController);
            gObject.Edit(null, EEditMode.Добавление);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
