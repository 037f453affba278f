using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.InterfirmMoving.Client
{
    public class InterfirmMovingEdit : IPluginGridAction
    {
        /// <summary>
        /// Opens the selected movement; one not in state SAVE opens read-only.
        /// </summary>
        public void Execute(IGridController gridController, DataRow row)
        {
            new InterfirmMovingController(gridController).Edit(new DataRowItem(gridController, row), EEditMode.Edit);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
}
