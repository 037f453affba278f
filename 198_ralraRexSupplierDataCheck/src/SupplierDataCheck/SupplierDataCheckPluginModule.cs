/*
 * Opens the supplier data check editor through a new controller, with an empty data row, in browse
 * mode.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck {
    public class SupplierDataCheckPluginModule : IPluginModule {

        public void Execute() {
            var controller = new SupplierDataCheckController();
            controller.EditDialog(new DataRowItem(), EEditMode.BROWSE);
        }
    }
}
