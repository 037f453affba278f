/*
 * Grid action that starts KIZ resending for a cheque. IsEnabled and Execute both require a grid, a
 * row and a true CAN_KIZ_RESENDING flag, and Execute passes a new form and the row's
 * ID_CHEQUE_GLOBAL to a presenter's Run.
 */
using ralraRex.MetaData.Core;
using System.Windows.Forms;
using System.Data;

namespace ralraRex.Cheque.Client.Actions
{
    public class RecipeKizResending : IPluginGridAction
    {
        public bool IsEnabled(IGridController grid, DataRow row)
        {
            return grid != null && row != null && Utils.GetBool(row, "CAN_KIZ_RESENDING");
        }

        public void Execute(IGridController grid, DataRow row)
        {
            if (grid == null || row == null || !Utils.GetBool(row, "CAN_KIZ_RESENDING"))
            {
                return;
            }

            var presenter = new RecipeKizResendingPresenter();
            presenter.Run(new FrmRecipeKizResending(), Utils.GetGuid(row, "ID_CHEQUE_GLOBAL"));
        }
    }
}
