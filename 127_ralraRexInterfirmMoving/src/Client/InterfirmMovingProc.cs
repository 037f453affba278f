using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.InterfirmMoving.Client
{
    public class InterfirmMovingProc : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            new InterfirmMovingController(gridController).Proc(new DataRowItem(gridController, row));
        }

        /// <summary>
        /// Posts a saved (SAVE) movement, the state in which it is still edited.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null && Utils.GetString(row, "DOCUMENT_STATE") == "SAVE";
        }
    }
}
