/*
 * Base grid action that edits owner-transfer rules through FormEditOwnerTransRule and writes the
 * result back. Execute calls InitEditFormData to fill the form, then UserWannaSave to decide
 * whether to save. Subclasses override these two hooks and IsEnabled. Saved changes are split by
 * row state and sent through three table adapters that share one connection, and then the grid
 * reloads.
 */
using ralraRex.MetaData.Core;
using System.Data;
using System.Data.SqlClient;
using ReplicationLib.OwnerTransRules;

namespace ReplicationUI.OwnerTransRules.Actions
{
    public class BasicEditAction : IPluginGridAction
    {
        protected virtual void InitEditFormData(FormEditOwnerTransRule feotr, IGridController gridController, DataRow row)
        { 
        
        }


        /// <summary>
        /// Default save decision: the form is shown modally, and only OK lets Execute continue.
        /// </summary>
        protected virtual bool UserWannaSave(FormEditOwnerTransRule feotr)
        {
            return feotr.ShowDialog() == System.Windows.Forms.DialogResult.OK;
        }

        public void Execute(IGridController gridController, DataRow row)
        {
            SqlConnection conn = new SqlConnection(gridController.DataService.ConnectionString);

            FormEditOwnerTransRule feotr = new FormEditOwnerTransRule();
            feotr.Connection = conn;

            InitEditFormData(feotr, gridController, row);

            if (!UserWannaSave(feotr))
                return;

            // GetChanges returns null when nothing changed. In that case nothing is written and
            // the grid is not refreshed.
            OtrDataSet data_set_orig = feotr.otrDataSet.GetChanges() as OtrDataSet;

            if (data_set_orig == null)
                return;

            OtrDataSet deleted = data_set_orig.GetChanges(DataRowState.Deleted) as OtrDataSet;
            OtrDataSet modified = data_set_orig.GetChanges(DataRowState.Modified) as OtrDataSet;
            OtrDataSet added = data_set_orig.GetChanges(DataRowState.Added) as OtrDataSet;

            var rule_ta = new ReplicationLib.OwnerTransRules.OtrDataSetTableAdapters.OWNER_TRANS_RULE_TABLETableAdapter();
            rule_ta.Connection = conn;

            var rule_cnt_ta = new ReplicationLib.OwnerTransRules.OtrDataSetTableAdapters.OWNER_TRANS_RULE_2_CONTRACTOR_EXTTableAdapter();
            rule_cnt_ta.Connection = conn;

            var rule_head_ta = new ReplicationLib.OwnerTransRules.OtrDataSetTableAdapters.OWNER_TRANS_RULETableAdapter();
            rule_head_ta.Connection = conn;

            // Order of writes: child-table deletes come first, then the header adapter over all
            // changes, then child updates and child inserts. As a result, child rows are removed
            // before their header rows and added after them.
            if (deleted != null)
            {
                rule_ta.Update(deleted);
                rule_cnt_ta.Update(deleted);
            }
            rule_head_ta.Update(data_set_orig); // тут без проверки, т.к. у всех есть заголовок 

            if (modified != null)
            {
                rule_ta.Update(modified);
                rule_cnt_ta.Update(modified);
            }

            if (added != null)
            {
                rule_ta.Update(added);
                rule_cnt_ta.Update(added);
            }

            gridController.RefreshData();
        }

        public virtual bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
