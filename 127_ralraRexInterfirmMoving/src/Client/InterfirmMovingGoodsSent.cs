/*
 * A grid action that wraps the clicked row and passes it to a new controller built on the grid's
 * controller, which marks the goods sent.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.InterfirmMoving.Client
{
    public class InterfirmMovingGoodsSent : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            new InterfirmMovingController(gridController).GoodsSent(new DataRowItem(gridController, row));
        }

        /// <summary>
        /// Marks the goods of the movement sent, once.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // The action is disabled when there is no row and once GOODS_SENT is set.
            return row != null && !Utils.GetBool(row, "GOODS_SENT");
        }
    }
}
