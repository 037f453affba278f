/*
 * Prepares the shared edit form for creating a rule. It adds a grid row with a fresh GUID and a
 * blank header row to the form's dataset.
 */
using ralraRex.MetaData.Core;
using ReplicationLib.OwnerTransRules;
using System;
using System.Data;

namespace ReplicationUI.OwnerTransRules.Actions
{
    public class AddRuleAction : BasicEditAction
    {
        protected override void InitEditFormData(FormEditOwnerTransRule feotr, IGridController gridController, System.Data.DataRow row)
        {
            DataRow new_row = gridController.DataSource.NewRow();
            new_row["ID_OWNER_TRANS_RULE"] = Guid.NewGuid();
            gridController.DataSource.Rows.Add(new_row);

            // The dataset is cleared first, so the form holds only the new header row, which gets
            // its own fresh GUID, an empty string and two nulls. Position 0 binds the form to that
            // row.
            feotr.otrDataSet.Clear();
            feotr.otrDataSet.OWNER_TRANS_RULE.AddOWNER_TRANS_RULERow(Guid.NewGuid(), "", null, null);
            feotr.BindingContext[feotr.otrDataSet, "OWNER_TRANS_RULE"].Position = 0;

            feotr.Text = "Новое условие передачи прав владельца";
        }
    }
}
