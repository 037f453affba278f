/*
 * Deletes an owner-transfer rule through the BasicEditAction flow without showing the edit form.
 * InitEditFormData loads the rule's header row and remembers its name. UserWannaSave asks for
 * confirmation and, on yes, marks the rule and its child rows as deleted, so the base Execute
 * writes them through its deleted and header updates.
 */
using ralraRex.MetaData.Core;
using ReplicationLib.OwnerTransRules;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;

namespace ReplicationUI.OwnerTransRules.Actions
{
    public class DeleteRuleAction : BasicEditAction
    {
        /// <summary>
        /// Set in InitEditFormData and read by UserWannaSave for both confirmation messages. It
        /// stays "" until InitEditFormData runs.
        /// </summary>
        string fRuleName = "";

        protected override void InitEditFormData(FormEditOwnerTransRule feotr, IGridController gridController, System.Data.DataRow row)
        {
            fRuleName = Utils.GetString(row, "NAME");

            SqlConnection conn = new SqlConnection(gridController.DataService.ConnectionString);
            Guid rule_id = Utils.GetGuid(row, "ID_OWNER_TRANS_RULE");

            feotr.FillUsages = true;
            using (SqlDataAdapter sda = new SqlDataAdapter(@"SELECT * FROM OWNER_TRANS_RULE WHERE ID_OWNER_TRANS_RULE = @ID_OWNER_TRANS_RULE", conn))
            {
                sda.SelectCommand.Parameters.AddWithValue("@ID_OWNER_TRANS_RULE", rule_id);
                // Filled rows arrive Unchanged, so the later Delete calls mark them Deleted and
                // GetChanges picks them up.
                sda.Fill(feotr.otrDataSet.OWNER_TRANS_RULE);
            }

            feotr.BindingContext[feotr.otrDataSet, "OWNER_TRANS_RULE"].Position = 0;
        }

        protected override bool UserWannaSave(FormEditOwnerTransRule feotr)
        {
            // Выдать подтверждение
            if (MessageBox.Show(String.Format("Вы действительно хотите удалить условие \"{0}\"?", fRuleName),
                "Подтвердите удаление", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                return false;

            // Спросить, если есть участник, использующий условие
            int conractor_usegs = feotr.CurrentRow.GetOWNER_TRANS_RULE_2_CONTRACTOR_EXTRows().Length;

            // The second question appears only when the dataset holds contractor-link rows for
            // this rule. For example, with 3 such rows the message names 3 rules. Both dialogs
            // default to No.
            if (conractor_usegs > 0)
                if (MessageBox.Show(String.Format("Условие \"{0}\" используется в {1} правилах по участникам репликации. На самом деле удалить?", fRuleName, conractor_usegs),
                    "Подтвердите удаление", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                    return false;

            var rows_cntr = new System.Collections.Generic.List<OtrDataSet.OWNER_TRANS_RULE_2_CONTRACTOR_EXTRow>(feotr.CurrentRow.GetOWNER_TRANS_RULE_2_CONTRACTOR_EXTRows());

            // Операции над таблицами глубже не проводятся, 
            // вместо этого мы помечаем на удаление только элементы верхнего уровня
            foreach (var r in rows_cntr)
            {
                r.Delete();
            }

            var rows = new System.Collections.Generic.List<OtrDataSet.OWNER_TRANS_RULE_TABLERow>(feotr.CurrentRow.GetOWNER_TRANS_RULE_TABLERows());

            foreach (var r in rows)
            {
                r.Delete();
            }

            // The header row is deleted last, after its contractor-link and table child rows.
            // Returning true makes Execute write these deletions.
            feotr.CurrentRow.Delete();

            return true;

        }

        /// <summary>
        /// Deleting needs a selected row, because InitEditFormData reads NAME and
        /// ID_OWNER_TRANS_RULE from it.
        /// </summary>
        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
}
