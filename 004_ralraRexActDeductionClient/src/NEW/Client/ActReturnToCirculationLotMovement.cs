/*
 * Shows the LOT_MOVEMENT plugin view as a no-selection dialog filtered to the selected
 * return-to-circulation document.
 */
using System.Text;
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.MetaData.Client;

namespace ralraRex.ActDeduction.Client.NEW.Client
{
    public class ActReturnToCirculationLotMovement : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            
            var lmView = AppManager.GetPluginView("LOT_MOVEMENT");
            // The table parameter is fixed at 277 here, whereas LotMovement passes 20 for its
            // documents.
            lmView.Grid(0).SetParameterValue("@ID_TABLE", 277);
            lmView.Grid(0).SetParameterValue("@ID_DOCUMENT", gridController.RowGuid(row));
            lmView.SelectMode = ESelectMode.NoSelection;
            lmView.ShowDialog();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Offered only for PROC documents.
            return Utils.GetString(row, "DOCUMENT_STATE") == "PROC";
        }
    }
}
