using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.InterfirmMoving.Client
{
    public class InterfirmMovingDelete : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            new InterfirmMovingController(gridController).Del(new DataRowItem(gridController, row));
        }

        /// <summary>
        /// Only a saved (SAVE) movement is deleted; a deleted one (DEL) is restored.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null && Utils.GetString(row, "DOCUMENT_STATE") == "SAVE";
        }
    }
}
