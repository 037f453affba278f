/*
 * Shows the LOT_MOVEMENT plugin view as a modal dialog for the selected document, enabled only for
 * rows whose DOCUMENT_STATE is PROC.
 */
using System.Text;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.GoodsDefect.Client
{
    //Движение товара
    public class StoreMovementAction : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            PluginFormView pluginView = AppManager.GetPluginView("LOT_MOVEMENT");
            // Both parameters go to the view's first grid before ShowDialog: the table id is fixed
            // at 13 and the document is passed as the row's GUID.
            pluginView.Grid(0).SetParameterValue("@ID_TABLE", 13);
            pluginView.Grid(0).SetParameterValue("@ID_DOCUMENT", gridController.RowGuid(row));
            pluginView.SelectMode = ESelectMode.Programm;
            pluginView.ShowDialog();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return (row != null) && (Utils.GetString(row, "DOCUMENT_STATE") == "PROC");
        }

        #endregion
    }
}
