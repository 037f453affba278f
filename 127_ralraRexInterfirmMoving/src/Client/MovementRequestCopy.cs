/*
 * Grid action that opens the editor in EEditMode.ДобавлениеПутемКопирования, wrapping the selected
 * row in a DataRowItem as the source. IsEnabled only requires a selected row; the row's DOC_STATE
 * is not checked.
 */
using System.Data;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.InterfirmMoving.Client
{
    public class MovementRequestCopy : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var gObject = new MovementRequestController(gridController);
            gObject.Edit(new DataRowItem(gridController, row), EEditMode.ДобавлениеПутемКопирования);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
}
