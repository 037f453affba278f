/*
 * Grid action that opens the summary request editor in insert mode, passing the grid and its row
 * to RequestSummaryObjectController. It is always enabled.
 */
using System.Windows.Forms;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.Request.Summary.Client
{
    public class AddSummaryRequestAction : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            RequestSummaryObjectController obj_controller = new RequestSummaryObjectController(gridController);
            obj_controller.Edit(new DataRowItem(gridController, row), EEditMode.Insert);
        }

        public bool IsEnabled(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            // Returns true even when row is null, unlike the edit action, which requires a row.
            return true;
        }

        #endregion
    }
}
