/*
 * Copies the selected ATS classifier group through the edit dialog. Rows with an ID_ES_ATC_GLOBAL
 * value are refused; otherwise the tree node and the grid are refreshed afterwards.
 */
using System.Windows.Forms;
using ralraRex.Dictionary.Client.ATS_Classifier;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Actions.ATS_Classifier
{
    internal class CopyAction : BaseAction
    {
        public override void Execute(IGridController gridController, System.Data.DataRow row)
        {
            if (row != null)
            {
                // DBNull.ToString() gives an empty string, so only rows with a real value in this
                // column are blocked and show the warning.
                string idEsAtc = row["ID_ES_ATC_GLOBAL"].ToString();
                if (!string.IsNullOrEmpty(idEsAtc))
                {
                    MessageBox.Show("Строка на основе ЕС, модификация запрещена.", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The group is loaded again by its id rather than read from the row, so the dialog
                // starts from the stored record.
                ATS_CLASSIFIER group = BusinessLogicInterface.Load(gridController.RowId(row));
                ATSClassifierController controller = new ATSClassifierController(BusinessLogicInterface);
                group = controller.Copy(group);

                GetTreeComponent(gridController.PluginForm).RefreshNode(gridController.PluginForm.CatalogId);
                gridController.RefreshData();
            }
        }

        public override bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            // Rows whose STATE is "path" cannot be copied; the cast expects STATE to hold a
            // string.
            if (row != null && (string)row["STATE"] != "path")
                return true;
            return false;
        }
    }
}
