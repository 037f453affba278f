namespace ralraRex.Interfaces
{
	/// <summary>
	/// A goods recommendation shown to the cashier: the goods code, its best lot price and the
	/// quantity in stock, why it is recommended and, for goods bought together, the code of the
	/// goods that brought it up.
	/// </summary>
	public interface IRecommendation
	{
		string Code { get; }

		decimal Price { get; }

		decimal Quantity { get; }

		RecommendationType RecommendationType { get; }

		/// <summary>The name of the recommendation's group as shown (e.g. "Персональная").</summary>
		string RecommendationTypeString { get; }

		string CodeTo { get; }

		bool Show { get; }
	}
}
