/*
 * Opens the add dialog for a new ATS classifier group under the catalog node currently open in the
 * plugin form, then refreshes that tree node and the grid so the new group appears.
 */
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Client.ATS_Classifier;

namespace ralraRex.Dictionary.Client.Actions.ATS_Classifier
{
    internal class AddAction : BaseAction
    {
        public override void Execute(IGridController gridController, System.Data.DataRow row)
        {
            ATSClassifierController controller = new ATSClassifierController(BusinessLogicInterface);
            ATS_CLASSIFIER newGroup = controller.AddNew(gridController.PluginForm.CatalogId);

            GetTreeComponent(gridController.PluginForm).RefreshNode(gridController.PluginForm.CatalogId);
            gridController.RefreshData();
        }

        public override bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            return true;
        }
    }
}
