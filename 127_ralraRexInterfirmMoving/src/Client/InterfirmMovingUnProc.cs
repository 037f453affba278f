/*
 * Grid action that takes an interfirm moving document out of processing through
 * InterfirmMovingController. It is enabled only on a row whose DOCUMENT_STATE is PROC, and a null
 * row disables it.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.InterfirmMoving.Client
{
    public class InterfirmMovingUnProc : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            new InterfirmMovingController(gridController).UnProc(new DataRowItem(gridController, row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null && Utils.GetString(row, "DOCUMENT_STATE") == "PROC";
        }
    }
}
