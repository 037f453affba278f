/*
 * Prepares the shared edit form for an existing rule. It loads the rule's header row through
 * PL_OWNER_TRANS_RULE, binds the form to it and titles the form with the rule's name.
 * BasicEditAction then shows the form and saves the changes.
 */
using System;
using ralraRex.MetaData.Core;
using System.Data;
using System.Data.SqlClient;
using ReplicationLib.OwnerTransRules;

namespace ReplicationUI.OwnerTransRules.Actions
{
    public class EditRuleAction : BasicEditAction
    {

        protected override void InitEditFormData(FormEditOwnerTransRule feotr, IGridController gridController, System.Data.DataRow row)
        {
            SqlConnection conn = new SqlConnection(gridController.DataService.ConnectionString);
            Guid rule_id = Utils.GetGuid(row, "ID_OWNER_TRANS_RULE");

            // The procedure takes the rule id and a NULL second argument, and its result set fills
            // the form's OWNER_TRANS_RULE table.
            using (SqlDataAdapter sda = new SqlDataAdapter(@"EXEC PL_OWNER_TRANS_RULE @ID_OWNER_TRANS_RULE, NULL", conn))
            {
                sda.SelectCommand.Parameters.AddWithValue("@ID_OWNER_TRANS_RULE", rule_id);
                sda.Fill(feotr.otrDataSet.OWNER_TRANS_RULE);
            }

            feotr.BindingContext[feotr.otrDataSet, "OWNER_TRANS_RULE"].Position = 0;

            feotr.Text = "Редактирование: " + feotr.CurrentRow.NAME;

        }

        /// <summary>
        /// Editing needs a selected row, because the rule id is read from it.
        /// </summary>
        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }

    }
}
