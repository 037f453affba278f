/*
 * Carries three decimal bonus figures, filled from the columns BONUS_PLAN, BONUS_FACT and
 * BONUS_PROG through their DataProperty attributes.
 */
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.MarketContract.Plan
{
	public class MarketContractBonusStats
	{
		[DataProperty("BONUS_PLAN")]
		public decimal BonusPlan { get; set; }
		[DataProperty("BONUS_FACT")]
		public decimal BonusFact { get; set; }
		[DataProperty("BONUS_PROG")]
		public decimal BonusProg { get; set; }
	}
}
