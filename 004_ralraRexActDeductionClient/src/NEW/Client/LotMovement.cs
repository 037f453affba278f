/*
 * Shows the LOT_MOVEMENT plugin view as a no-selection dialog filtered to the selected deduction
 * act.
 */
using System.Text;
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.MetaData.Client;

namespace ralraRex.ActDeduction.Client.NEW.Client
{
    public class LotMovement : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            
            var lmView = AppManager.GetPluginView("LOT_MOVEMENT");
            // The table parameter is fixed at 20 here, while ActReturnToCirculationLotMovement
            // passes 277.
            lmView.Grid(0).SetParameterValue("@ID_TABLE", 20);
            lmView.Grid(0).SetParameterValue("@ID_DOCUMENT", gridController.RowGuid(row));
            lmView.SelectMode = ESelectMode.NoSelection;
            lmView.ShowDialog();
        }

        /// <summary>
        /// Available only once the act is in PROC state.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return Utils.GetString(row, "DOCUMENT_STATE") == "PROC";
        }
    }
}
