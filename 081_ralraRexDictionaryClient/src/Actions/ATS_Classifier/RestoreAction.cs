/*
 * Restores a deleted ATS classifier group by its id, blocking rows with an ID_ES_ATC_GLOBAL value,
 * then refreshes the current tree node and the grid.
 */
using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Actions.ATS_Classifier
{
    public class RestoreAction : BaseAction
    {
        public override void Execute(IGridController gridController, System.Data.DataRow row)
        {
            if (row != null)
            {
                string idEsAtc = row["ID_ES_ATC_GLOBAL"].ToString();
                if (!string.IsNullOrEmpty(idEsAtc))
                {
                    MessageBox.Show("Строка на основе ЕС, модификация запрещена.", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                long id = gridController.RowId(row);

                // Unlike DeleteAction, this calls Restore directly on ATS_CLASSIFIER_BL, with no
                // cast.
                BusinessLogicInterface.Restore(id);
                GetTreeComponent(gridController.PluginForm).RefreshNode(gridController.PluginForm.CatalogId);
                gridController.RefreshData();
            }
        }

        public override bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            if (row != null)
            {
                string state = (string)row["STATE"];
                // Only STATE "deleted" enables restore, and a missing row disables it;
                // DeleteAction enables the opposite set of rows.
                if (state == "deleted")
                    return true;
            }
            return false;
        }
    }
}
