namespace ralraRex.Interfaces
{
	/// <summary>
	/// Why a goods item is recommended at the cash register.
	/// </summary>
	public enum RecommendationType
	{
		/// <summary>The best offer among goods of the same kind.</summary>
		BestGoodsRecially,

		/// <summary>Goods often bought together with a goods item already in the cheque.</summary>
		TogetherGoodsRecially
	}
}
