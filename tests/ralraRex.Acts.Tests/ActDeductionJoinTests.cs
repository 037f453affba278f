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
