using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.InterfirmMoving.Client
{
    public class InterfirmMovingAdd : IPluginGridAction
    {
        /// <summary>
        /// Opens a new movement; the selected row plays no part.
        /// </summary>
        public void Execute(IGridController gridController, DataRow row)
        {
            new InterfirmMovingController(gridController).Edit(null, EEditMode.Add);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
