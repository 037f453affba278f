/*
 * Plugin module entry point that opens the work-period controller's edit dialog in edit mode, with
 * no source row.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Client.WorkPeriod
{
    public class WorkPeriodCloseModule: IPluginModule
    {

        #region IPluginModule Members

        public void Execute()
        {
            WorkPeriodController controller = new WorkPeriodController();
            // The null is cast to DataRowItem to pick that EditDialog overload.
            controller.EditDialog((DataRowItem)null, EEditMode.dmEdit);
        }

        #endregion
    }
}
