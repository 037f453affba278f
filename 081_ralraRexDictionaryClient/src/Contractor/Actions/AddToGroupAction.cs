/*
 * Links the selected contractors to one contractor group picked from a catalog dialog. Execute
 * gathers the grid's selected rows and fills the dialog from the group table. On OK it saves one
 * contractor-to-group relation per row and refreshes that row. IsEnabled applies the same
 * selection requirement plus a permission check.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.Tools;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Contractor.Actions
{
    class AddToGroupAction : PluginAction
    {
        public override void Execute(IGridController gridController, DataRow row)
        {
            List<DataRow> rows = gridController.SelectedRows();
            if (rows.Count == 0) 
                return;
            DataTable dt = ContractorSecurity.ContractorGroupTable(gridController, 0);

            using (var catalog = new SelectCatalog())
            {
                catalog.Text = "Группы контрагентов";
                catalog.ucButtonsPanel.ButtonOk.Text = "OK";
                catalog.Initialize(dt);
                catalog.ShowDialog();
                // Cancelling or closing the dialog leaves everything unsaved.
                if (catalog.DialogResult != DialogResult.OK)
                    return;
                
                long group = catalog.CatalogItem.Id;
                // One relation per selected row: with three rows selected, three records are saved
                // and three grid rows refreshed.
                foreach (DataRow r in rows)
                {
                    long id = gridController.RowId(r);
                    CONTRACTOR_2_CONTRACTOR_GROUP_BL bl = BLProvider.Instance.GetBL<CONTRACTOR_2_CONTRACTOR_GROUP_BL>();
                    CONTRACTOR_2_CONTRACTOR_GROUP relation = new CONTRACTOR_2_CONTRACTOR_GROUP();
                    // Each relation is a new object with its own id set to 0, and every relation
                    // shares the chosen group id.
                    relation.ID_CONTRACTOR_2_CONTRACTOR_GROUP = 0;
                    relation.ID_CONTRACTOR = id;
                    relation.ID_CONTRACTOR_GROUP = group;
                    bl.Save(relation);
                    gridController.RefreshRow(id);
                } 
            }
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled only with at least one selected row and group-add permission.
            return gridController.SelectedRows().Count > 0 && ContractorSecurity.CanAddToGroup(gridController);
           
        }
    }
}
