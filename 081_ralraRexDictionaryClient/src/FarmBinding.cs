/*
 * Grid action that is always enabled. When run, it reads the current row text of the plugin form's
 * first grid and passes it as the item code to a FarmBindingForm, which is shown modally and
 * disposed when it closes.
 */
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Extensions;
using ralraRex.Dictionary.Client.Actions.ATS_Classifier;
using System.Data;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using ralraRex.CommonEx.Controls;
using NPOI.HSSF.UserModel;

namespace ralraRex.Dictionary.Client
{
    public class FarmBinding : BaseAction, IPluginGridAction
    {
        public override bool IsEnabled(IGridController grid, DataRow row)
        {
            return true;
        }

        public override void Execute(IGridController grid, DataRow row)
        {
            var masterGrid = grid.PluginForm.Grid(0);

            // The item code comes from grid 0 of the plugin form, not from the grid or row passed
            // in.
            var itemCode = masterGrid.RowText();

            using (var dialog = new FarmBindingForm(grid.PluginForm, itemCode))
            {
                dialog.ShowDialog();
            }
        }
    }
}
