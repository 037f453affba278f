/*
 * Plugin module that opens the work-period security controller's edit dialog in edit mode, passing
 * a null row cast to DataRowItem to pick that overload.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Client.WorkPeriod
{
    public class WorkPeriodSecurityModule : IPluginModule
    {

        #region IPluginModule Members

        public void Execute()
        {
            WorkPeriodSecurityController controller = new WorkPeriodSecurityController();
            controller.EditDialog((DataRowItem)null, EEditMode.dmEdit);
        }

        #endregion
    }
}
