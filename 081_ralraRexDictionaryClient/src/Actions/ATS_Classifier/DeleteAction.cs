/*
 * Deletes the selected ATS classifier group by its id, using the same ID_ES_ATC_GLOBAL check as
 * copy and edit, then refreshes the tree node and the grid.
 */
using System.Windows.Forms;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Actions.ATS_Classifier
{
    internal class DeleteAction : BaseAction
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

                // Delete is called through a cast to BusinessLogicBase. As in the other classifier
                // actions, the tree is refreshed before the grid.
                long id = gridController.RowId(row);

                ((BusinessLogicBase)BusinessLogicInterface).Delete(id);
                GetTreeComponent(gridController.PluginForm).RefreshNode(gridController.PluginForm.CatalogId);
                gridController.RefreshData();
            }
        }

        public override bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            if (row != null)
            {
                // Enabled only for rows whose STATE is neither "path" nor "deleted"; RestoreAction
                // handles the deleted ones.
                string state = (string)row["STATE"];
                if (state != "path" && state != "deleted")
                    return true;
            }
            return false;
        }
    }
}
