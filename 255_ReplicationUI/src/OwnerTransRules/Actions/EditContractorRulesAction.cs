/*
 * Edits a replication node's contractor rules in FormEditContractorRules and saves them. Execute
 * builds descriptions of both the selected node and the local node, taking the local one from
 * REPL_CONFIG_SELF. It opens the form read-only when the selected node is the center. On OK it
 * writes the form's DataSetFrom and then its DataSetTo, and afterwards refreshes the grid.
 * IsEnabled limits the action to replication setups where one side is the center.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Core;
using ReplicationLib.OwnerTransRules;
using ralraRex.Replication;

namespace ReplicationUI.OwnerTransRules.Actions
{
    public class EditContractorRulesAction : IPluginGridAction
    {
        // Click - редактируем правила узла
        public void Execute(IGridController gridController, DataRow row)
        {
            SqlConnection conn = new SqlConnection(gridController.DataService.ConnectionString);

            ReplicationNodeDescription rnd = new ReplicationNodeDescription(row);
            ReplicationNodeDescription rndSelf = getRndSelf(conn);

            FormEditContractorRules formEditContractorRules = new FormEditContractorRules();

            formEditContractorRules.Connection = conn;
            formEditContractorRules.InitEditors(rndSelf, rnd);
            formEditContractorRules.ReadOnly = rnd.IsCenter;

            if (formEditContractorRules.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                saveChanges(formEditContractorRules.DataSetFrom, conn);
                saveChanges(formEditContractorRules.DataSetTo, conn);

                gridController.RefreshData();
            }
        }

        /// <summary>
        /// Uses the same write order as BasicEditAction: contractor detail deletes, then the header
        /// adapter over all changes, then detail updates and inserts. A null GetChanges result
        /// means this dataset has nothing to save.
        /// </summary>
        private void saveChanges(OtrDataSet otrDataSet, SqlConnection conn)
        {
            var data_set_orig = otrDataSet.GetChanges() as OtrDataSet;

            if (data_set_orig == null)
                return;

            OtrDataSet deleted = data_set_orig.GetChanges(DataRowState.Deleted) as OtrDataSet;
            OtrDataSet modified = data_set_orig.GetChanges(DataRowState.Modified) as OtrDataSet;
            OtrDataSet added = data_set_orig.GetChanges(DataRowState.Added) as OtrDataSet;

            var ta_head_contractor = new ReplicationLib.OwnerTransRules.OtrDataSetTableAdapters.OWNER_TRANS_RULE_2_CONTRACTORTableAdapter();
            ta_head_contractor.Connection = conn;

            var ta_contractor = new ReplicationLib.OwnerTransRules.OtrDataSetTableAdapters.OWNER_TRANS_RULE_2_CONTRACTOR_EXTTableAdapter();
            ta_contractor.Connection = conn;

            if (deleted != null)
            {
                ta_contractor.Update(deleted);
            }
            ta_head_contractor.Update(data_set_orig);

            if (modified != null)
            {
                ta_contractor.Update(modified);
            }

            if (added != null)
            {
                ta_contractor.Update(added);
            }
        }

        private ReplicationNodeDescription getRndSelf(SqlConnection conn)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter da = new SqlDataAdapter("EXEC REPL_CONFIG_SELF", conn);
            da.Fill(dt);
            // The procedure must return exactly one row describing this node. Zero rows or several
            // rows raise an exception instead of one being picked.
            if (dt.Rows.Count != 1)
                throw new Exception("Database corrupted, EXEC REPL_CONFIG_SELF returns not a single row.");
            return new ReplicationNodeDescription(dt.Rows[0]);
        }

        // Доступ только центру репликации или к узлу-центру
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            if (!Replication_BL.HasReplication())
                return false;

            // The node's own row is never editable here.
            if (Utils.GetBool(row, "IS_SELF"))
                return false;

            ReplicationNodeDescription rnd = new ReplicationNodeDescription(row);

            // Examples: on a center node, any other node's row is enabled. On a non-center node
            // only the center's row is enabled, and Execute then opens it read-only. A non-center
            // row seen from a non-center node is disabled.
            if (!Replication_BL.ReplConfigSelfIsCenter() && !rnd.IsCenter)
                return false;

            return true;
        }
    }
}
