/*
 * Grid action that opens the selected row in the editor in EEditMode.Редактирование, through a new
 * MovementRequestController. IsEnabled only checks that a row is selected, so rows in any
 * DOC_STATE can be opened.
 */
using System.Data;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.InterfirmMoving.Client
{
    public class MovementRequestEdit : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var gObject = new MovementRequestController(gridController);
            gObject.Edit(new DataRowItem(gridController, row), EEditMode.Редактирование);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
}
