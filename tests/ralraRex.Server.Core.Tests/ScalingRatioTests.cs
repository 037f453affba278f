/*
 * Checks the static SCALING_RATIO_UTILS helpers on a pack, a blister and a tablet: sorting,
 * finding the base unit and the next smaller one, listing units not smaller than a given one,
 * converting a quantity, and counting the packs to open. Each assert builds a fresh ArrayList, so
 * the input order differs between calls.
 */
using System.Collections;
using System.Linq;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Server.Core.ScalingRatio;
using Xunit;

namespace ralraRex.Server.Core.Tests
{
	public class ScalingRatioTests
	{
		private static SCALING_RATIO Ratio(long id, int numerator, int denominator)
		{
			return new SCALING_RATIO { ID_SCALING_RATIO = id, NUMERATOR = numerator, DENOMINATOR = denominator };
		}

		[Fact]
		public void UnitsOfAGoodsAreOrderedConvertedAndDisassembled()
		{
			// Numerator over denominator gives 1, 0.5 and 0.1, which matches the expected sorted
			// order. Pack to tablet is a factor of 10, so 3 gives 30, and 25 tablets is 2.5 packs,
			// rounded up to 3.
			SCALING_RATIO pack = Ratio(1, 1, 1), blister = Ratio(2, 1, 2), tablet = Ratio(3, 1, 10);

			Assert.Equal(new[] { tablet, blister, pack },
				SCALING_RATIO_UTILS.SortScalingRatiosAscending(new ArrayList { pack, tablet, blister }).Cast<SCALING_RATIO>());
			Assert.Same(pack, SCALING_RATIO_UTILS.GetBaseScalingRatio(new ArrayList { tablet, pack }));
			Assert.Same(blister, SCALING_RATIO_UTILS.GetDerivedScalingRatioLocally(new ArrayList { pack, tablet, blister }, pack));
			Assert.Equal(new[] { blister, pack },
				SCALING_RATIO_UTILS.GetGreaterScalingRatios(new ArrayList { tablet, blister, pack }, blister).Cast<SCALING_RATIO>());
			Assert.Equal(30, SCALING_RATIO_UTILS.ConvertToAnotherScalingRatio(tablet, pack, 3));
			// 25 tablets need 3 packs opened; a "greater" unit smaller than the other needs none.
			Assert.Equal(3, SCALING_RATIO_UTILS.CalculateRequirementForDisassembling(pack, tablet, 25));
			Assert.Equal(0, SCALING_RATIO_UTILS.CalculateRequirementForDisassembling(tablet, pack, 25));
		}
	}
}
