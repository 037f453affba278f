using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.InterfirmMoving.Client
{
    public class AcceptanceActEdit : IPluginGridAction
    {
        /// <summary>
        /// Opens the selected acceptance act (the row of the act list).
        /// </summary>
        public void Execute(IGridController gridController, DataRow row)
        {
            new AcceptanceActController(gridController).Edit(new DataRowItem(gridController, row), EEditMode.Edit);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
}
