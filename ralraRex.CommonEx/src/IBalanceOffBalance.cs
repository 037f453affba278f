namespace ralraRex.CommonEx
{
	/// <summary>
	/// A document row whose goods are kept on the balance or off it.
	/// </summary>
	public interface IBalanceOffBalance
	{
		bool OFF_BALANCE { get; }
	}
}
