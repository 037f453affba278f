/*
 * Edits the selected ATS classifier group in place through ATSClassifierController.Edit. Rows with
 * an ID_ES_ATC_GLOBAL value are blocked; otherwise the current tree node and the grid are
 * refreshed afterwards.
 */
using System.Windows.Forms;
using ralraRex.Dictionary.Client.ATS_Classifier;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.Dictionary.Client.Actions.ATS_Classifier
{
    internal class EditAction : BaseAction
    {
        public override void Execute(IGridController gridController, DataRow row)
        {
            if (row != null)
            {
                string idEsAtc = row["ID_ES_ATC_GLOBAL"].ToString();
                if (!string.IsNullOrEmpty(idEsAtc))
                {
                    MessageBox.Show("Строка на основе ЕС, модификация запрещена.", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Loaded again by the row id. Edit writes the form values into this same instance
                // and saves it only when OK is pressed.
                ATS_CLASSIFIER group = BusinessLogicInterface.Load(gridController.RowId(row));
                ATSClassifierController controller = new ATSClassifierController(BusinessLogicInterface);
                group = controller.Edit(group);

                GetTreeComponent(gridController.PluginForm).RefreshNode(gridController.PluginForm.CatalogId);
                gridController.RefreshData();
            }
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Same rule as CopyAction: any row except STATE "path" is allowed, deleted rows
            // included.
            if (row != null && (string)row["STATE"] != "path")
                return true;
            return false;
        }
    }
}
