/*
 * Immutable holder for three flags, concur, hasAdprice and hasPrice. The constructor sets them
 * once, and read-only properties expose them; nothing here acts on them.
 */
namespace ralraRex.Production.Client
{
	public class CalculateItemArgs
	{
		private readonly bool _concur;
		private readonly bool _hasAdprice;
		private readonly bool _hasPrice;
		public bool Concur
		{
			get
			{
				return this._concur;
			}
		}
		public bool HasAdprice
		{
			get
			{
				return this._hasAdprice;
			}
		}
		public bool HasPrice
		{
			get
			{
				return this._hasPrice;
			}
		}
		public CalculateItemArgs(bool concur, bool hasAdprice, bool hasPrice)
		{
			this._concur = concur;
			this._hasAdprice = hasAdprice;
			this._hasPrice = hasPrice;
		}
	}
}
