using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.InterfirmMoving.Client
{
    public class AcceptanceActAdd : IPluginGridAction
    {
        /// <summary>
        /// Opens a new acceptance act of the selected movement (the row of the movement list).
        /// </summary>
        public void Execute(IGridController gridController, DataRow row)
        {
            new AcceptanceActController(gridController).Edit(new DataRowItem(gridController, row), EEditMode.Add);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
}
