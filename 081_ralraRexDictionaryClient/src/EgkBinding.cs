/*
 * Opens the goods-to-code binding dialog from a plugin grid action. The action is always enabled.
 * It takes the goods name from the plugin form's first grid and shows the dialog modally,
 * disposing it on close.
 */
using System.Collections.Generic;
using System.Data;
using ralraRex.MetaData.Core;
using System.Windows.Forms;
using ralraRex.Dictionary.Client.Actions.ATS_Classifier;

namespace ralraRex.Dictionary.Client {
	public class EgkBinding: BaseAction, IPluginGridAction {
        public override bool IsEnabled(IGridController gridController, DataRow oDataRow) {
            return true;
        }

        public override void Execute(IGridController gridController, DataRow oDataRow) {
            IGridController grid = gridController.PluginForm.Grid(0);
            // Taken from grid 0 rather than the grid passed in, so the dialog's goods filter
            // starts from that grid's current row.
            string goodsName = grid.RowText();
            using (EgkBindingForm form = new EgkBindingForm(gridController.PluginForm, goodsName)) {
                form.ShowDialog();
            }
        }
    }
}
