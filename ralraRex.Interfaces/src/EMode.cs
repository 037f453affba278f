namespace ralraRex.Interfaces
{
	/// <summary>
	/// How a dictionary's business logic lists, loads or saves an item.
	/// </summary>
	public enum EMode
	{
		None = 0,
		Insert = 1,
		Update = 2
	}
}
