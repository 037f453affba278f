/*
 * Grid action that opens the edit dialog for the clicked row in Edit mode through a new controller
 * bound to the grid. Unlike Copy, it stays enabled for deleted rows, which the controller's
 * CanModifyObject then reports as not modifiable.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.InternetOrder.InternetOrderMetro.Client
{
    public class InternetOrderMetroEdit : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            InternetOrderMetroController controller = new InternetOrderMetroController(gridController);
			controller.EditDialog(new DataRowItem(gridController, row), ralraRex.MetaData.Core.EEditMode.Edit);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }

        #endregion
    }
}
