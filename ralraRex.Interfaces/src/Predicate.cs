namespace ralraRex.Interfaces
{
	/// <summary>
	/// Comparison of a filter condition. The order is the one SqlPredicateConverter maps to SQL
	/// operators (=, &lt;&gt;, &gt;, &lt;, &gt;=, &lt;=, then four LIKE forms).
	/// </summary>
	public enum Predicate
	{
		Equal = 0,
		NotEqual = 1,
		GREATER = 2,
		LESS = 3,
		MoreOrEqual = 4,
		LessOrEqual = 5,
		/// <summary>value%</summary>
		Like = 6,
		/// <summary>%value%</summary>
		ContainLike = 7,
		/// <summary>%value</summary>
		ContainLikeEnd = 8,
		/// <summary>the column is a prefix of the value</summary>
		LikeConverted = 9
	}
}
