/*
 * Grid action that opens the summary request editor in edit mode for the clicked row through
 * RequestSummaryObjectController. It is enabled only when a row is present.
 */
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.Request.Summary.Client
{
    public class EditSummaryRequestAction : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            RequestSummaryObjectController obj_controller = new RequestSummaryObjectController(gridController);
            obj_controller.Edit(new DataRowItem(gridController, row), EEditMode.Edit);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // A null row would leave the editor nothing to load, so the action is disabled without
            // one.
            return row != null;
        }

        #endregion

    }
}
