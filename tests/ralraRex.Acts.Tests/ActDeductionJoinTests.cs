using System.Data;
using ralraRex.ActDeduction.Client.DeductionReason.BusinessObject;
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.ActDeduction.Client.NEW.Client;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.Acts.Tests
{
	/// <summary>
	/// Part 004: the write-off act's grid actions, created as the client's grid creates them, and the
	/// controller's rule on partly used packs.
	/// </summary>
	public class ActDeductionJoinTests
	{
		private static IPluginGridAction Create(string className)
		{
			return (IPluginGridAction)MetaNetType.CreateInstance(new MetaNetType
			{
				AssemblyName = "ralraRex.ActDeduction.Client",
				TypeName = "ralraRex.ActDeduction.Client.NEW.Client." + className
			});
		}

		// A saved act not tied to an external store is posted; a posted one is unposted.
		[Fact]
		public void WriteOffActionsFollowTheActState()
		{
			var table = new DataTable();
			table.Columns.Add("DOCUMENT_STATE", typeof(string));
			table.Columns.Add("EXTERNAL_STORE", typeof(string));

			Assert.True(Create("Add").IsEnabled(null, null));
			Assert.True(Create("Proc").IsEnabled(null, table.Rows.Add("SAVE", null)));
			Assert.False(Create("Proc").IsEnabled(null, table.Rows.Add("SAVE", "ROBOT")));
			Assert.False(Create("Proc").IsEnabled(null, table.Rows.Add("PROC", null)));
		}

		// A marked line with part of a pack (3 of 10) may be written off only for the reason
		// "disassembled consumer pack" (code 16).
		[Fact]
		public void PartOfAPackIsWrittenOffOnlyAsADisassembledPack()
		{
			var act = new ACT_DEDUCTION();
			var item = new ACT_DEDUCTION_ITEM { IS_KIZ = true };
			item.Kiz.Add(new KizItem { NUMERATOR = 3, DENOMINATOR = 10 });
			act.Items.Add(item);

			Assert.False(ActDeductionController.DisassemblingReason(act, new DeductionReason { Code = 6 }));
			Assert.True(ActDeductionController.DisassemblingReason(act, new DeductionReason { Code = 16 }));
			item.Kiz[0].NUMERATOR = 10;
			Assert.True(ActDeductionController.DisassemblingReason(act, new DeductionReason { Code = 6 }));
		}
	}
}
