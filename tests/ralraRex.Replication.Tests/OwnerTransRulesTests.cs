/*
 * Builds a typed OtrDataSet holding one rule, its table link and a contractor link, then deletes
 * the rule. It checks that GetChanges then gives typed deleted rows for every table involved.
 */
using System;
using System.Data;
using ralraRex.MetaData.Core;
using ReplicationLib.OwnerTransRules;
using Xunit;

namespace ralraRex.Replication.Tests
{
	/// <summary>
	/// 255's owner transfer rule actions and the rule data set they save (252).
	/// </summary>
	public class OwnerTransRulesTests
	{
		[Fact]
		public void DeletedRuleReachesTheAdaptersAsTypedChangeSets()
		{
			var ds = new OtrDataSet();
			var rule = ds.OWNER_TRANS_RULE.AddOWNER_TRANS_RULERow(Guid.NewGuid(), "Свои склады", "TOBJ.ID_STORE = 1", null);
			ds.OWNER_TRANS_RULE_TABLE.AddOWNER_TRANS_RULE_TABLERow(rule, 5);
			var mode = ds.OWNER_TRANS_RULE_2_CONTRACTOR.AddOWNER_TRANS_RULE_2_CONTRACTORRow(Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), 5, true, false);
			ds.OWNER_TRANS_RULE_2_CONTRACTOR_EXT.AddOWNER_TRANS_RULE_2_CONTRACTOR_EXTRow(mode, rule);
			// Marks every row Unchanged, so the later GetChanges calls see only what the deletions
			// did.
			ds.AcceptChanges();

			// The link row is found by the composite key of the contractor-mode id and the rule
			// id.
			Assert.NotNull(ds.OWNER_TRANS_RULE_2_CONTRACTOR_EXT.FindByID_OWNER_TRANS_RULE_2_CONTRACTORID_OWNER_TRANS_RULE(mode.ID_OWNER_TRANS_RULE_2_CONTRACTOR, rule.ID_OWNER_TRANS_RULE));
			Assert.Single(mode.GetOWNER_TRANS_RULE_2_CONTRACTOR_EXTRows());
			// The link rows and table rows are deleted before the rule itself, and each table is
			// then expected to hold exactly one deleted row.
			foreach (var r in rule.GetOWNER_TRANS_RULE_2_CONTRACTOR_EXTRows()) r.Delete();
			foreach (var r in rule.GetOWNER_TRANS_RULE_TABLERows()) r.Delete();
			rule.Delete();

			var deleted = ds.GetChanges(DataRowState.Deleted) as OtrDataSet;
			Assert.NotNull(deleted);
			Assert.Equal(DataRowState.Deleted, deleted.OWNER_TRANS_RULE[0].RowState);
			Assert.Single(deleted.OWNER_TRANS_RULE_TABLE.Rows);
			Assert.Single(deleted.OWNER_TRANS_RULE_2_CONTRACTOR_EXT.Rows);
			// Nothing has been added since AcceptChanges, so GetChanges(Added) yields null rather
			// than an empty set.
			Assert.Null(ds.GetChanges(DataRowState.Added));
		}
	}
}
